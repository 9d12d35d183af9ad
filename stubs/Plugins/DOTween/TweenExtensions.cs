// Stand-in for the DOTween plugin (DG.Tweening): controls and queries on a made tween.
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = t.active;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            t.isBackwards = false;
            t.isPlaying = t.active;
        }

        public static void PlayBackwards(this Tween t)
        {
            t.isBackwards = true;
            t.isPlaying = t.active;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (!t.active)
            {
                return;
            }
            t.isBackwards = false;
            t.DoRewind(includeDelay);
            t.isPlaying = true;
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t.active)
            {
                t.DoRewind(includeDelay);
            }
        }

        public static void Complete(this Tween t)
        {
            if (!t.active || t.loops < 0)
            {
                return;
            }
            t.delayComplete = true;
            // In Update mode this also fires the callbacks that a sequence's time line passes on
            // the way to its end; DOTween's Complete leaves those internal callbacks out unless
            // withCallbacks is true.
            t.Goto(t.FullDuration, UpdateMode.Update);
            t.isPlaying = false;
            if (t.autoKill)
            {
                DOTween.KillTween(t, false);
            }
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            DOTween.KillTween(t, complete);
        }

        public static bool IsActive(this Tween t)
        {
            return t.active;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.isPlaying;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.FullDuration : t.duration;
        }

        /// <summary>
        /// For a coroutine: goes on once the tween completes or is killed.
        /// </summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return DOTween.Driver().StartCoroutine(DOTween.Driver().WaitForCompletion(t));
        }
    }
}
