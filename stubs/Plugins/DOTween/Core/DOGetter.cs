// Stand-in for the DOTween plugin (DG.Tweening.Core): reads the value DOTween.To animates.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
