/*
 * Makes a button pulse while the pointer is over it: entering starts an endless yoyo tween to
 * scale 1.2 over 0.5 seconds, and leaving resets the scale to one and kills the transform's
 * tweens.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace ColorFul
{
	public class HelpPanelButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{

		public HelpPanelButtonAnimation(){
			
		}

		public void OnPointerEnter(PointerEventData eventData){
			transform.DOScale (1.2f, 0.5f).SetLoops (-1, LoopType.Yoyo);
		}
		public void OnPointerExit(PointerEventData eventData){
			transform.localScale = Vector3.one;
			transform.DOKill ();
		}

		private void Start(){
			
		}

		private void Update(){
			
		}
	}
}
