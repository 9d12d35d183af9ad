// Stand-in for the Unity engine: AssetBundleRequest, done on the frame after it was made.
namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        readonly Object loaded;

        internal AssetBundleRequest(Object asset) { loaded = asset; }

        public Object asset { get { return done ? loaded : null; } }
    }
}
