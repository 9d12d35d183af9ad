/*
 * Spawns a spinning coin at a world position and tweens it to its parent's local origin. When the
 * tween finishes, the coin optionally plays the silver-coin sound and destroys itself.
 */
using UnityEngine;
using Tools;

namespace BelveNia
{
    public class Coin : MonoBehaviour
    {
		private bool isSilverAudio = true;

        public static Coin GetInstance(int id, Transform parent, Vector3 pos, bool isAudio, float delay)
        {
            GameObject coinGo = ResourcesLoader.instance.Load("coin_" + id, parent, true);
            coinGo.SetActive(true);
            coinGo.name = "coin_" + id;
            coinGo.transform.position = pos;

            TweenPosition tween = coinGo.GetComponent<TweenPosition>();
            tween.Form = coinGo.transform.localPosition;
            tween.To = new Vector3(0, 0, 0);
            // One second is added to the caller's delay, so a delay of 0.5 starts the flight at
            // 1.5 seconds.
            tween.Delay = delay+1;
            tween.enabled = true;
            coinGo.transform.Find("Image").GetComponent<Animator>().SetBool("rotate", true);

			Coin coin = coinGo.GetComponent<Coin> ();
			coin.isSilverAudio = isAudio;
			// Fishish reads isSilverAudio, which is set just above, when the tween completes.
			tween.AddOnFinished (coin.Fishish);

            return coin;
        }


        private void Fishish()
        {
			if (isSilverAudio) {
				AudioClip SilverCoinAudio = ResourcesLoader.instance.LoadAudioClip ("SilverCoin");
				HNAudioManager.Instance.Play (SilverCoinAudio, false, 0.8f);
			}
            Destroy(gameObject);
        }
    }
}
