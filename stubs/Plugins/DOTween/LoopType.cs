// Stand-in for the DOTween plugin (DG.Tweening): how a looping tween starts its next loop.
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }
}
