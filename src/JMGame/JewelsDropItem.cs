/*
 * Animates a jewel falling: Drop tweens only the world Y toward endPos.y with a fast-start,
 * slow-finish ease, optionally after a delay, and on arrival calls ShakePosY to bounce it.
 * ShakeScaleX and ShakeScaleY are separate squash pulses that scale one axis to 1.1 or 0.9 and
 * back.
 */
using UnityEngine;
using DG.Tweening;
using Tools;

namespace JMGame
{
    public class JewelsDropItem : MonoBehaviour
    {
        public void Drop(Vector3 endPos, float Time)
        {
            this.transform.DOMoveY(endPos.y,Time).SetEase(Ease.OutQuint).OnComplete(()=> 
            {
                ShakePosY();
            });
        }

        public void Drop(Vector3 endPos, float Time,float delay)
        {
            this.transform.DOMoveY(endPos.y, Time).SetEase(Ease.OutQuint).SetDelay(delay).OnComplete(()=>
            {
                ShakePosY();
            });
        }

        public void ShakeScaleX()
        {
            this.transform.DOScaleX(1.1f,0.2f).SetLoops(2, LoopType.Yoyo);
        }
        public void ShakeScaleY()
        {
            this.transform.DOScaleY(0.9f, 0.2f).SetLoops(2,LoopType.Yoyo);
        }
        /// <summary>
        /// Four 0.1-second yoyo steps move the jewel one local unit up, down, up and down, so it
        /// ends where it started.
        /// </summary>
        public void ShakePosY()
        {
            float Y = this.transform.localPosition.y+1;
            this.transform.DOLocalMoveY(Y,0.1f).SetLoops(4, LoopType.Yoyo).OnStepComplete(()=> 
            {
                Y -= 0.5f;
            });
        }
    }
}
