// Stand-in for the DOTween plugin (DG.Tweening): the callback type of OnComplete, OnStart and the rest.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
