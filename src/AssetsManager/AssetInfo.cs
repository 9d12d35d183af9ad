using UnityEngine;

namespace AssetsManager
{
    /// <summary>
    /// 已加载的AssetBundle
    /// One loaded bundle as kept in AssetManager.LoadedAssets, counted by the loads that share it.
    /// </summary>
    public class AssetInfo
    {
        public string AssetBundleName;
        public AssetBundle Bundle;

        private int refCount = 0;

        public AssetInfo(string bundleName)
        {
            AssetBundleName = bundleName;
        }

        public void AddRef()
        {
            refCount++;
        }

        /// <summary>
        /// Unloads the bundle together with the assets loaded from it.
        /// </summary>
        public void UnLoad()
        {
            refCount = 0;
            if (Bundle != null)
            {
                Bundle.Unload(true);
                Bundle = null;
            }
        }

        /// <summary>
        /// Unloads the bundle only; the assets already loaded from it stay in use.
        /// </summary>
        public void UnLoadBundle()
        {
            refCount = 0;
            if (Bundle != null)
            {
                Bundle.Unload(false);
                Bundle = null;
            }
        }
    }
}
