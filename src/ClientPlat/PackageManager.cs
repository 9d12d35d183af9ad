using System.IO;
using UnityEngine;
using Tools;

namespace ClientPlat
{
    /// <summary>
    /// 安装包更新
    /// A forced app update hands the player to the new package's address; an older package left
    /// in the Package folder is removed.
    /// </summary>
    public class PackageManager : HNSingleton<PackageManager>
    {
        public const string kPackagePath = "/Package/";

        public void StartDownload(string url)
        {
            HNLogger.Log("更新安装包:" + url, "PackageManager", "StartDownload");
            Application.OpenURL(url);
        }

        public void DeletePackage()
        {
            string path = Application.persistentDataPath + kPackagePath;
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
