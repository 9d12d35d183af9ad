/*
 * Shows a win amount as digit images. Show activates the particles and this object, sets a digit
 * sprite on each of Grid's first children, slides Grid to local Y 0 over one second, then fades
 * the digits. Hide, 1.5 seconds later, resets and hides the digits, returns Grid to startPos and
 * deactivates everything.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace XSHZ
{
	public class AnimeWin : MonoBehaviour
	{
		public Transform   startPos;
		public Transform   Grid;
		public long        money;
		public ParticleSystem[] particles ;
		
		public void Show(int money)
		{
			foreach (var item in particles)
			{
				item.gameObject.SetActive(true);
			}
			
			

			transform.gameObject.SetActive(true);
			
			SetImage(money);
			
			
			
			Grid.DOLocalMoveY(0, 1.0f).OnComplete(() => {
				for (int i = 0; i < Grid.childCount; i++)
				{
					Grid.GetChild(i).GetComponent<Image>().DOFade(0f, 0.4f);
				}
			});
			StartCoroutine(Hide());
		}
		
		
		private System.Collections.IEnumerator Hide()
		{
			yield return new WaitForSeconds(1.5f);
			
			for (int i = 0; i < Grid.childCount; i++)
			{
				Grid.GetChild(i).GetComponent<Image>().color = Color.white;
				
				Grid.GetChild(i).gameObject.SetActive(false);
			}
			
			Grid.localPosition =  startPos.localPosition;
			
			foreach (var item in particles)
			{
				item.gameObject.SetActive(false);
			}

			this.transform.gameObject.SetActive(false);
		}
		
		private void SetImage(int value)
		{
			
			// Digits come out least significant first, so 305 gives 5,0,3, which is reversed to
			// 3,0,5 for children 0 to 2; a value of 0 yields no digits.
			var list = new System.Collections.Generic.List<int>();
			while (value != 0)
			{
				list.Add(value % 10);
				value /= 10;
			}
			var count = list.Count;
			
			list.Reverse();
			
			for (int i = 0; i < count; i++)
			{
				var moneyImg = Grid.GetChild(i).GetComponent<Image>();
				moneyImg.sprite = GameManager.Instance.imageResource.Numbers[list[i]];
				Grid.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
}
