/*
 * Shows a floating score. It loads the "Score" prefab under the UI score list, adds one digit
 * image per decimal digit of the value, and destroys the whole popup after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
namespace EastSeaCatching
{
    public class Score : MonoBehaviour {
        public Image num;
        public static Score GetInstance(Vector3 pos,long score){
			GameObject tr = ResourcesLoader.instance.Load ("Score", FishGameUI.instance.ScoreList);
			tr.SetActive (true);
			tr.transform.position = pos;
			tr.transform.localPosition = new Vector3 (tr.transform.localPosition.x,tr.transform.localPosition.y,0);
			Score hitPos = tr.GetComponent<Score> ();
			hitPos.SetScore (score);
			return hitPos;
		}

		IEnumerator Start(){
			 
			yield return new WaitForSeconds (1f);
			GameObject.Destroy (this.gameObject);
		}

		/// <summary>
		/// Each character is parsed as a digit, so the score must be non-negative. For example, 305
		/// gives "3", "0", "5" and adds coins[3], coins[0] and coins[5] in that order.
		/// </summary>
		void SetScore(long score){
			string str = score.ToString();
			for (int i = 0; i < str.Length; i++) {
				string s = str.Substring(i,1);
				int ii = int.Parse (s);
				this.GetCoin (ii);
			}
		}

		/// <summary>
		/// Clones the hidden num template into its own parent, with the sprite taken from
		/// FishGameUI.coins at the digit index.
		/// </summary>
		void GetCoin(long score){		 
			GameObject n = GameObject.Instantiate (this.num.gameObject)as GameObject;
			n.gameObject.SetActive (true);
			n.transform.SetParent (this.num.transform.parent);
			n.transform.localPosition = Vector3.zero;
			n.transform.localScale = Vector3.one;
			n.GetComponent<Image>().overrideSprite = FishGameUI.instance.coins [score];
		}
    }
}
