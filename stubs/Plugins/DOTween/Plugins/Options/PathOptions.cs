// Stand-in for the DOTween plugin (DG.Tweening.Plugins.Options): how a path tween walks its path.
namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        public PathMode mode;
        public bool useLocalPosition;
        public bool orientToPath;
    }
}
