/*
 * Spawns a coin at a world position and, after a delay, flies it spinning to its parent's origin,
 * then plays a coin sound and destroys itself.
 */
using UnityEngine;
using Tools;

namespace WuKongWithSeaEx
{
    public class Coin : MonoBehaviour
    {

        public static Coin GetInstance(int id,Transform parent, Vector3 pos, float delay)
        {
            GameObject coinGo = ResourcesLoader.instance.Load("coin_" + id, parent,true);
            coinGo.SetActive(true);
            coinGo.name = "coin_" + id;
            // The world position is set first so the localPosition read next is the same spot in
            // parent space, which becomes the tween's start.
            coinGo.transform.position = pos;

            TweenPosition tp = coinGo.GetComponent<TweenPosition>();
            tp.Form = coinGo.transform.localPosition;
            tp.To = Vector3.zero;
            // The extra second holds the coin in place before it moves; a delay of 0.2 starts the
            // flight at 1.2 s.
            tp.Delay = delay + 1;
            tp.enabled = true;

            coinGo.transform.Find("Image").GetComponent<Animator>().SetBool("rotate", true);

            Coin c = coinGo.GetComponent<Coin>();

            tp.AddOnFinished(c.Fishish);

            return c;

        }

        private bool isSilverAudio = true;
        /// <summary>
        /// Tween-finished callback registered in GetInstance; it runs once per coin and ends with
        /// the coin destroyed.
        /// </summary>
        void Fishish()
        {
            if (isSilverAudio)
            {
                AudioClip clip = ResourcesLoader.instance.LoadAudioClip("SilverCoin");
                HNAudioManager.Instance.Play(clip,false, 0.8f);
            }
            Destroy(gameObject);
        }


  

    }
}
