// Stand-in for the DOTween plugin (DG.Tweening.Core): writes the value DOTween.To animates.
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
