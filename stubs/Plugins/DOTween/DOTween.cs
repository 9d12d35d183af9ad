// Stand-in for the DOTween plugin (DG.Tweening): makes tweens and sequences, kills them by target
// or id, and runs all tweens once a frame from DOTweenComponent (made on first use, kept across
// scene loads).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent instance;

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ToFloat(null, () => getter(), x => setter(x), endValue, duration);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float start = 0f;
            return NewTweener(null, duration, () => start = getter().a, e =>
            {
                Color c = getter();
                c.a = e >= 1f ? endValue : start + (endValue - start) * e;
                setter(c);
            });
        }

        /// <summary>
        /// Kills the tweens whose target or id is targetOrId, and answers how many.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && (ReferenceEquals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    KillTween(t, complete);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Restarts the tweens whose target or id is targetOrId, and answers how many.
        /// </summary>
        public static int Restart(object targetOrId, bool includeDelay = true)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && (ReferenceEquals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    t.Restart(includeDelay);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Restarts the tweens with this target and this id, and answers how many.
        /// </summary>
        public static int Restart(object target, object id, bool includeDelay = true)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && ReferenceEquals(t.target, target) && Equals(t.id, id))
                {
                    t.Restart(includeDelay);
                    count++;
                }
            }
            return count;
        }

        internal static Tweener ToFloat(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return ToValue(target, getter, setter, endValue, duration, (a, b) => a + b, (a, b, e) => a + (b - a) * e);
        }

        internal static Tweener ToVector3(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return ToValue(target, getter, setter, endValue, duration, (a, b) => a + b, (a, b, e) => a + (b - a) * e);
        }

        internal static Tweener ToColor(object target, Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            return ToValue(target, getter, setter, endValue, duration, (a, b) => a + b, (a, b, e) => a + (b - a) * e);
        }

        /// <summary>
        /// A tween from the value at its start to endValue (or by endValue with SetRelative),
        /// ending on it exactly.
        /// </summary>
        static Tweener ToValue<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, T> add, Func<T, T, float, T> lerp)
        {
            T start = endValue;
            T end = endValue;
            Tweener t = null;
            t = NewTweener(target, duration, () =>
            {
                start = getter();
                end = t.isRelative ? add(start, endValue) : endValue;
            }, e => setter(e >= 1f ? end : lerp(start, end, e)));
            return t;
        }

        internal static Tweener NewTweener(object target, float duration, Action startup, Action<float> apply)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.duration = duration;
            t.startup = startup;
            t.apply = apply;
            Add(t);
            return t;
        }

        internal static void Add(Tween t)
        {
            Driver();
            tweens.Add(t);
        }

        internal static DOTweenComponent Driver()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            return instance;
        }

        /// <summary>
        /// Takes a tween out of the global list when a sequence nests it.
        /// </summary>
        internal static void Detach(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void KillTween(Tween t, bool complete)
        {
            if (!t.active)
            {
                return;
            }
            if (complete && !t.isComplete && t.loops >= 0)
            {
                t.Goto(t.FullDuration, UpdateMode.Update);
            }
            t.active = false;
            t.isPlaying = false;
            tweens.Remove(t);
            Call(t.onKill, t);
        }

        internal static void Call(TweenCallback callback, Tween t)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                // As DOTween's safe mode: a failing callback is reported and the tweens go on.
                Debug.LogWarning("DOTween: a tween callback failed: " + e);
            }
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                {
                    continue;
                }
                UnityEngine.Object unityTarget = t.target as UnityEngine.Object;
                if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
                {
                    KillTween(t, false);
                    continue;
                }
                t.Update(deltaTime);
            }
        }

        /// <summary>
        /// Drops every tween without callbacks, when the driver goes (Engine.Reset).
        /// </summary>
        internal static void Clear(DOTweenComponent driver)
        {
            if (!ReferenceEquals(instance, driver))
            {
                return;
            }
            foreach (Tween t in tweens)
            {
                t.active = false;
                t.isPlaying = false;
            }
            tweens.Clear();
            instance = null;
        }
    }
}
