// Stand-in for the DOTween plugin (DG.Tweening): the space a path is walked in.
namespace DG.Tweening
{
    public enum PathMode
    {
        Full3D
    }
}
