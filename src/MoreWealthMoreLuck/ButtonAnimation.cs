/*
 * Fades this object's Image to full opacity over 0.2 seconds when it is clicked, and back to half
 * opacity when the pointer leaves, using DOTween's DOFade.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG;
using DG.Tweening;

namespace MoreWealthMoreLuck
{
    public class ButtonAnimation : MonoBehaviour, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The Image must sit on the same GameObject. It is looked up again on every event, and
            // there is no fade on pointer enter.
            transform.GetComponent<Image>().DOFade(1, 0.2f);

        }

        public void OnPointerExit(PointerEventData eventData)
        {
            transform.GetComponent<Image>().DOFade(0.5f, 0.2f);
        }

    }
}
