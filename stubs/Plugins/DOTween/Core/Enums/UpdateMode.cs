// Stand-in for the DOTween plugin (DG.Tweening.Core.Enums): Update runs a tween with its
// callbacks, Goto only shows it at a time (rewinds).
namespace DG.Tweening.Core.Enums
{
    public enum UpdateMode
    {
        Update,
        Goto
    }
}
