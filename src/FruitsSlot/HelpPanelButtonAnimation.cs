/*
 * Hover effect for a help panel button: entering starts an endless yoyo scale to 1.2 times, with
 * Drection as the x sign, and leaving snaps the scale back and stops the tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class HelpPanelButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Used as the x scale, e.g. -1 mirrors the button horizontally while keeping the same
        /// hover effect.
        /// </summary>
        public int Drection;
        public void OnPointerEnter(PointerEventData eventData)
        {
            transform.DOScale(1.2f * new Vector3(Drection, 1.0f, 1.0f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            // The scale is reset before DOKill(false), which stops the loop without completing it,
            // so the reset value stays.
            transform.localScale = new Vector3(Drection, 1.0f, 1.0f);
            transform.DOKill(false);
        }
        void Start()
        {

        }

        void Update()
        {

        }
    }
}
