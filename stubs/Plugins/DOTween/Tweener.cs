// Stand-in for the DOTween plugin (DG.Tweening): a tween of one value. The shortcut that makes it
// hands in how to capture the start value and how to set the value at an eased point 0..1.
using System;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;
        internal PathOptions pathOptions;

        internal override void Startup()
        {
            if (startup != null)
            {
                startup();
            }
        }

        internal override void Render(int loopIndex, float pos)
        {
            float t = duration > 0f ? pos / duration : 1f;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                t = 1f - t;
            }
            float eased = EaseManager.Evaluate(easeType, t);
            try
            {
                apply(eased);
            }
            catch (Exception e)
            {
                // As DOTween's safe mode: a tween whose target is gone is killed, not thrown.
                UnityEngine.Debug.LogWarning("DOTween: a tween's target is missing or failed, the tween is killed: " + e.Message);
                DOTween.KillTween(this, false);
            }
        }
    }
}
