using UnityEngine;

namespace AssetsManager
{
    /// <summary>
    /// 平台资源目录
    /// The folder under AssetBundles/ that holds a platform's bundles; the manifest bundle
    /// carries the same name.
    /// </summary>
    public class BaseLoader
    {
        public static string GetPlatformFolderForAssetBundles(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    return "Windows";
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:
                    return "OSX";
                default:
                    return platform.ToString();
            }
        }
    }
}
