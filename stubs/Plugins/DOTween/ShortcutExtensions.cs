// Stand-in for the DOTween plugin (DG.Tweening): the tween shortcuts on Transform and DOKill on
// any component. Each tween's target is the component it was called on.
using DG.Tweening.Core.Utils;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here and in the other shortcuts that take it; DOTween rounds the
        /// tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.ToVector3(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ToAxis(target, () => target.position, v => target.position = v, 0, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ToAxis(target, () => target.position, v => target.position = v, 1, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.ToVector3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ToAxis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ToAxis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration);
        }

        /// <summary>
        /// Moves by byValue, adding to whatever else moves the same object meanwhile.
        /// </summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = Vector3.zero;
            return DOTween.NewTweener(target, duration, null, e =>
            {
                Vector3 now = e >= 1f ? byValue : byValue * e;
                target.localPosition += now - applied;
                applied = now;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.ToVector3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return ToAxis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return ToAxis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);
        }

        /// <summary>
        /// Shakes the scale around its start value, dying out, and ends on the start value.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Vector3 start = Vector3.one;
            Tweener t = DOTween.NewTweener(target, duration, () => start = target.localScale, e =>
            {
                if (e >= 1f)
                {
                    target.localScale = start;
                    return;
                }
                // randomness is ignored and all three axes get the same offset, so the scale
                // swells and shrinks evenly; DOTween shakes in random directions, with randomness
                // setting how much they vary.
                float wave = strength * Mathf.Sin(e * vibrato * 2f * Mathf.PI) * (fadeOut ? 1f - e : 1f);
                target.localScale = start + new Vector3(wave, wave, wave);
            });
            return t.SetEase(Ease.Linear);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion start = Quaternion.identity;
            Quaternion end = Quaternion.identity;
            return DOTween.NewTweener(target, duration, () =>
            {
                start = target.rotation;
                Vector3 dir = towards - target.position;
                end = dir == Vector3.zero ? start : Quaternion.LookRotation(dir);
            }, e => target.rotation = e >= 1f ? end : Quaternion.Lerp(start, end, e));
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return WalkPath(target, new PathOptions { mode = pathMode }, path, duration, pathType, resolution);
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return WalkPath(target, new PathOptions { mode = pathMode, useLocalPosition = true }, path, duration, pathType, resolution);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>
        /// Tweens one axis (0 x, 1 y, 2 z) of a vector, leaving the others as they are then.
        /// </summary>
        static Tweener ToAxis(Transform target, System.Func<Vector3> getter, System.Action<Vector3> setter, int axis, float endValue, float duration)
        {
            return DOTween.ToFloat(target, () => getter()[axis], x =>
            {
                Vector3 v = getter();
                v[axis] = x;
                setter(v);
            }, endValue, duration);
        }

        /// <summary>
        /// Fast turns each axis the short way round to the end angle; FastBeyond360 turns through
        /// the whole difference.
        /// </summary>
        static Tweener Rotate(Transform target, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            Vector3 end = endValue;
            Tweener t = null;
            t = DOTween.NewTweener(target, duration, () =>
            {
                start = getter();
                end = t.isRelative ? start + endValue : endValue;
                change = end - start;
                if (mode == RotateMode.Fast && !t.isRelative)
                {
                    change = new Vector3(AngleUtils.ShortAngle(change.x), AngleUtils.ShortAngle(change.y), AngleUtils.ShortAngle(change.z));
                }
            }, e => setter(e >= 1f ? start + change : start + change * e));
            return t;
        }

        /// <summary>
        /// The way points are taken when the tween is made; the path starts at the target's
        /// position when the tween starts. With SetLookAt the target faces along the path.
        /// </summary>
        static Tweener WalkPath(Transform target, PathOptions options, Vector3[] waypoints, float duration, PathType pathType, int resolution)
        {
            Path path = null;
            Tweener t = null;
            bool local = options.useLocalPosition;
            Vector3[] all = new Vector3[waypoints.Length + 1];
            waypoints.CopyTo(all, 1);
            t = DOTween.NewTweener(target, duration, () =>
            {
                all[0] = local ? target.localPosition : target.position;
                path = new Path(pathType, all, resolution);
            }, e =>
            {
                Vector3 p = path.GetPoint(e);
                if (t.pathOptions.orientToPath)
                {
                    // The look-ahead is fixed at 0.01 of the path, whatever SetLookAt was given;
                    // DOTween looks ahead by the fraction passed to SetLookAt.
                    Vector3 dir = path.GetPoint(Mathf.Min(e + 0.01f, 1f)) - p;
                    if (dir != Vector3.zero)
                    {
                        Quaternion look = Quaternion.LookRotation(local && target.parent != null ? target.parent.TransformDirection(dir) : dir);
                        target.rotation = look;
                    }
                }
                if (local)
                {
                    target.localPosition = p;
                }
                else
                {
                    target.position = p;
                }
            });
            t.pathOptions = options;
            return t;
        }
    }
}
