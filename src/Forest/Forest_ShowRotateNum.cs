/*
 * Shows an "NO" + number sprite that slides across and out with DOTween. Awake records the start
 * position, mirrors its x for the end point and hides the object. ShowNum sets the sprite and runs
 * a 0.5 s ease-out move to MiddlePos, a 1 s pause and a 0.5 s ease-in move to EndPos. Hide then
 * resets the position and deactivates the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Forest
{
	public class Forest_ShowRotateNum : MonoBehaviour
	{
		public static Forest_ShowRotateNum Instance;
		private Image image;
		private Vector3 FirstPos;
		/// <summary>
		/// Never assigned, so it stays 0 and the first leg stops at local x 0.
		/// </summary>
		private float MiddlePos;
		private float EndPos;
		
		void Awake()
		{
			Instance = this;
			FirstPos = transform.localPosition;
			// For example, a start x of -800 gives an end x of 800.
			EndPos = -FirstPos.x;
			image = transform.Find("Image").GetComponent<Image>();
			Hide();
		}

		public void ShowNum(int Num)
		{
			string path = "NO" + Num;
			image.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(path, 0);
			gameObject.SetActive(true);
			DoMove();
		}

		void DoMove()
		{
			Sequence s = DOTween.Sequence();
			Tweener t1 = transform.DOLocalMoveX(MiddlePos, 0.5f);
			t1.SetEase(Ease.OutCubic);
			Tweener t2 = transform.DOLocalMoveX(EndPos, 0.5f);
			t2.SetEase(Ease.InCubic);
			s.Append(t1);
			s.AppendInterval(1f);
			s.Append(t2);
			s.OnComplete(Hide);
		}

		void Hide()
		{
			transform.localPosition = FirstPos;
			gameObject.SetActive(false);
		}
	}
}
