// Stand-in for the DOTween plugin (DG.Tweening.Core.Easing): the ease curves, as the usual
// Penner equations over a time of 0..1. iTween's stand-in uses them too.
using System;

namespace DG.Tweening.Core.Easing
{
    /// <summary>
    /// Turns a 0..1 time into eased progress with fixed curve settings: the Back eases always use
    /// an overshoot of 1.70158, unlike DOTween, where a tween can set its own overshoot.
    /// </summary>
    public static class EaseManager
    {
        const float BackOvershoot = 1.70158f;
        const float HalfPi = (float)(Math.PI / 2);

        /// <summary>
        /// Answers 0 at t 0 and exactly 1 at t 1, whatever the curve does between.
        /// </summary>
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.InQuad:
                    return t * t;
                case Ease.Unset:
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    t -= 1f;
                    return t * t * t + 1f;
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.OutQuart:
                    t -= 1f;
                    return 1f - t * t * t * t;
                case Ease.OutQuint:
                    t -= 1f;
                    return t * t * t * t * t + 1f;
                case Ease.OutExpo:
                    return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc:
                    t -= 1f;
                    return (float)Math.Sqrt(1f - t * t);
                case Ease.OutElastic:
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
                case Ease.InOutElastic:
                    if (t < 0.5f)
                    {
                        return (float)(-0.5 * Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * (2 * Math.PI) / 4.5));
                    }
                    return (float)(Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * (2 * Math.PI) / 4.5) * 0.5 + 1);
                case Ease.InBack:
                    return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
                case Ease.OutBounce:
                    return Bounce(t);
            }
            // Eases without a case here, such as InExpo or InBounce, move linearly in this stub,
            // unlike DOTween, which has a curve for each.
            return t;
        }

        static float Bounce(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
