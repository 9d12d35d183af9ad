// Stand-in for the DOTween plugin (DG.Tweening): the chained settings and callbacks of a tween,
// and the building of sequences.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            t.elapsedDelay = 0f;
            t.delayComplete = delay <= 0f;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // The loop count changes even on a tween that has started or sits in a sequence;
            // DOTween ignores SetLoops once the tween has started.
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return t.SetAutoKill(true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            return t.SetRelative(true);
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (!t.startupDone)
            {
                t.isRelative = isRelative;
            }
            return t;
        }

        /// <summary>
        /// Turns a path tween's target to face along the path.
        /// </summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead)
        {
            t.pathOptions.orientToPath = true;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            // Here and in Join and Insert, nothing stops adding to a sequence that has already
            // started, or adding a tween that is killed or already nested; DOTween refuses these
            // with a warning.
            s.Add(s.duration, t, null);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(s.lastTweenInsertTime, t, null);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t, null);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(s.duration, null, callback);
            return s;
        }
    }
}
