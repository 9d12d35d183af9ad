/*
 * Creates a card object, puts the card's sprite on it and animates it. After a per-card delay it
 * plays a deal sound and moves to its slot in wayTime seconds. It then spins three full turns
 * about the Y axis in half a second and settles at -180 degrees. GetInstance builds and starts the
 * card, and Init, the coroutine and the tween callbacks chain the remaining steps.
 */
namespace Baccarat
{
    using Tools;
    using DG.Tweening;
    using System.Collections;
    using UnityEngine;
    using System.Collections.Generic;
    public class Poker : MonoBehaviour
    {

        public float wayTime;//扑克牌移动到庄闲区
        /// <summary>
        /// A type of 0 means no card and returns null; any other type is turned into a string that
        /// names the sprite fetched from the cache.
        /// </summary>
        public static Poker GetInstance(int type, Transform placePos, Transform parent, float times)
        {
            if (type == 0)
            {
                return null;
            }
            Transform aTransform = ResourcesLoader.instance.Load("Poker", parent).transform;
            SpriteRenderer sp = aTransform.transform.Find("pokerfront").GetComponent<SpriteRenderer>();
            Sprite img = HNSingleton<ResourceCacheManager>.Instance.GetSprite(type.ToString(), 0);
            sp.sprite = img;
            if (null == aTransform)
            {
                return null;
            }
            aTransform.gameObject.SetActive(true);
            Poker aPoker = aTransform.GetComponent<Poker>();

            aPoker.Init(placePos, times);

            return aPoker;
        }

        public void Init( Transform placePos, float times)
        {
           
            // Takes the slot's scale at once, before the delayed move begins.
            transform.localScale = placePos.localScale;
            StartCoroutine(MoveToPlacePos(placePos, times));


        }
        IEnumerator MoveToPlacePos(Transform placePos, float s)
        {
            yield return new WaitForSeconds(s);

           AudioClip audioClip2 = ResourcesLoader.instance.LoadAudio("music/Sendcard");
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioClip2, false, 1.8f);
                
                this.transform.DOMove(placePos.position, wayTime).SetEase(Ease.Linear).OnComplete(() =>
                {
                    pokerTurnRecycle();
                });
           
        }

        private void pokerTurnRecycle()
        {
            // Adding -1080 degrees gives three full turns from the current angle.
            this.transform.DOLocalRotate(this.transform.localEulerAngles + new Vector3(0, -1080f, 0), 0.5f).SetEase(Ease.Linear).OnComplete(pokerTurnFront);
        }

        private void pokerTurnFront()
        {
            // Ends at an absolute -180 degrees on Y rather than at an angle relative to the spin.
            this.transform.DOLocalRotate(new Vector3(0, -180, 0), 0.5f).SetEase(Ease.OutCubic);
        }
    }
}
