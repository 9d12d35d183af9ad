/*
 * Shows the free spin count with two digit images. When first shown, the whole panel fades in from
 * transparent over half a second; while it is already active, Show only updates the digits.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace XSHZ
{
	public class FreeSpinePanel : MonoBehaviour
	{
		public Image num1;
		public Image num2;

		
		void Start()
		{
		}

		void Update()
		{
		}
		
		
		public void Show(int count)
		{	
			if (gameObject.activeSelf)
			{
				SetFreeCount(count);
				return;
			}
			gameObject.SetActive(true);
			var images = transform.GetComponentsInChildren<MaskableGraphic>();
			for (int i = 0; i < images.Length; i++)
			{
				images[i].color = new Color(1, 1, 1, 0);
				images[i].DOFade(1f, 0.5f);
			}
			SetFreeCount(count);
		}

		private void SetFreeCount(int count)
		{
			// Capped at 99 so two images suffice. For example, 27 sets num1 to sprite 2 and num2
			// to sprite 7, while 5 hides num2.
			if (count > 99)
			{
				count = 99;
			}

			if (count < 10)
			{
				num1.gameObject.SetActive(true);
				num2.gameObject.SetActive(false);
				num1.sprite = GameManager.Instance.imageResource.freeSpineNumber[count];
			}
			else
			{
				num1.gameObject.SetActive(true);
				num2.gameObject.SetActive(true);
				num1.sprite = GameManager.Instance.imageResource.freeSpineNumber[count/10];
				num2.sprite = GameManager.Instance.imageResource.freeSpineNumber[count%10];
			}
		}
	}
}
