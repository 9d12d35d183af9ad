/*
 * Static helpers that tween the alpha of every MaskableGraphic under a Transform with DOTween over
 * the given seconds. DoFadeIn first sets each alpha to 0 and then fades to 1. DoFadeOut fades from
 * the current alpha to 0. A null parent does nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace RFB
{
    public class DoFade : MonoBehaviour
    {

        public static void DoFadeIn(Transform parent, float timer)
        {
            if (parent == null) return;
            MaskableGraphic[] m = parent.GetComponentsInChildren<MaskableGraphic>();
            foreach (var item in m)
            {
                Color tempcalor = item.color;
                item.color = new Color(tempcalor.r, tempcalor.g, tempcalor.b, 0.0f);
                item.DOFade(1.0f, timer);
            }
        }

        public static void DoFadeOut(Transform parent, float timer)
        {
            if (parent == null) return;
            MaskableGraphic[] m = parent.GetComponentsInChildren<MaskableGraphic>();
            foreach (var item in m)
            {
                item.DOFade(0.0f, timer);
            }
        }
    }

}
