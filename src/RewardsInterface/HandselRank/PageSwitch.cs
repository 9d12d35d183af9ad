/*
 * Two-tab slider for the handsel rank window. SwitchPage tweens the slide handle along x to the
 * chosen tab's label over dura seconds, linearly, keeping its y. When the tween completes, it
 * swaps which labels and buttons are visible and calls _SwitchListener with the page, so the owner
 * learns of the change only after the animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RewardsInterface.HandselRank
{
    public class PageSwitch : MonoBehaviour
    {
        public Button _BtnCurWeek;
        public Button _BtnPreWeek;
        public Transform _NormalLabelCW;
        public Transform _NormalLabelPW;
        public Transform _SlideHandler;

        public delegate void SwitchComplateListener(PageType page);

        public SwitchComplateListener _SwitchListener;

        void Start()
        {

        }
        void Update()
        {

        }

        public void SwitchPage(PageType kpage, float dura = 0.2f)
        {
            // Choosing last week hides its own normal label and button and shows this week's, so
            // the visible button is the one leading back; the other branch mirrors this. Any other
            // PageType does nothing and fires no callback.
            if (kpage == PageType.kPagePreWeek)
            {
                float posX = _NormalLabelPW.localPosition.x;
                Vector3 target = new Vector3(posX, _SlideHandler.localPosition.y);
                _SlideHandler.DOLocalMove(target, dura).SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        _NormalLabelCW.gameObject.SetActive(true);
                        _NormalLabelPW.gameObject.SetActive(false);
                        _BtnCurWeek.gameObject.SetActive(true);
                        _BtnPreWeek.gameObject.SetActive(false);

                        if (_SwitchListener != null)
                        {
                            _SwitchListener(kpage);
                        }
                    });
            }
            else if (kpage == PageType.kPageThisWeek)
            {
                float posX = _NormalLabelCW.localPosition.x;
                Vector3 target = new Vector3(posX, _SlideHandler.localPosition.y);
                _SlideHandler.DOLocalMove(target, dura).SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        _NormalLabelCW.gameObject.SetActive(false);
                        _NormalLabelPW.gameObject.SetActive(true);
                        _BtnCurWeek.gameObject.SetActive(false);
                        _BtnPreWeek.gameObject.SetActive(true);
                        if (_SwitchListener != null)
                        {
                            _SwitchListener(kpage);
                        }
                    });
            }
        }
    }
}
