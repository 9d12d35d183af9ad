// Stand-in for the DOTween plugin (DG.Tweening): straight segments or a curve through the points.
namespace DG.Tweening
{
    public enum PathType
    {
        Linear,
        CatmullRom
    }
}
