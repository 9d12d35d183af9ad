// Stand-in for the DOTween plugin (DG.Tweening): the ease types the project uses.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        OutQuint,
        OutExpo,
        InCirc,
        OutCirc,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        OutBounce
    }
}
