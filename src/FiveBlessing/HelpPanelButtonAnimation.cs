/*
 * Pulses a help-panel arrow while the pointer is over it and restores its scale on exit. Drection
 * sets the sign of the X scale, so a value of -1 mirrors the arrow.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FiveBlessing
{
    public class HelpPanelButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public int Drection;
        public void OnPointerEnter(PointerEventData eventData)
        {
            transform.DOScale(1.2f * new Vector3(Drection, 1, 1), 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            transform.localScale = new Vector3(Drection, 1, 1);
            DOTween.Kill(transform, false);
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
