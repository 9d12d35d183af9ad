/*
 * Swaps a button's sprite to SelectSprite when the UI selects it; deselection changes nothing, and
 * only Release restores DeslectSprite, which HelpPanelView calls on the other tab button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace JMGame{
	public class HelpPanelButtonAnimation : MonoBehaviour, ISelectHandler,IDeselectHandler {

		public Sprite SelectSprite;
		public Sprite DeslectSprite;
		private Image ButtonImage;

		void Awake() {
			ButtonImage= this.transform.GetComponent<Image> ();
		}
		public void OnSelect(BaseEventData eventData)
		{
			ButtonImage.sprite = SelectSprite;
		}
		public void OnDeselect(BaseEventData eventData)
		{
		}
		public void Release(){
			ButtonImage.sprite = DeslectSprite;
		}
	}
}
