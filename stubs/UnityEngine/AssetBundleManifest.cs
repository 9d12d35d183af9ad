// Stand-in for the Unity engine: AssetBundleManifest. The blank manifest names no bundles and no dependencies.
namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
        public string[] GetAllAssetBundles() { return new string[0]; }
        public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
    }
}
