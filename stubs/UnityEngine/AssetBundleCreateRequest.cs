// Stand-in for the Unity engine: AssetBundleCreateRequest, done on the frame after it was made.
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle bundle;

        internal AssetBundleCreateRequest(AssetBundle bundle) { this.bundle = bundle; }

        public AssetBundle assetBundle { get { return done ? bundle : null; } }
    }
}
