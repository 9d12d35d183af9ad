// Stand-in for the DOTween plugin's UI module (DG.Tweening): tween shortcuts on uGUI graphics,
// images, sliders and rect transforms.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tween shortcuts on uGUI parts; DOSizeDelta here ignores snapping, unlike DOTween, which
    /// rounds the size to whole numbers when snapping is true.
    /// </summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.ToFloat(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.ToColor(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.ToFloat(target, () => target.fillAmount, f => target.fillAmount = f, Mathf.Clamp01(endValue), duration);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.ToFloat(target, () => target.value, v => target.value = snapping ? Mathf.Round(v) : v, endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.ToVector3(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
        }
    }
}
