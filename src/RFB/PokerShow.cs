/*
 * Handles one card in the RFB game: deal, flip and final reveal. SetTransform records the start
 * position and resets scale and rotation, MovePos deals the card with a tween, and RotateCG flips
 * it 180 degrees. Update turns on the card's face once the flip passes 90 degrees. Cards marked by
 * SetRotate also get the enlarge-flip-shrink sequence in ShowEndCG.
 */
using DG.Tweening;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class PokerShow : MonoBehaviour
    {
        public Transform bg;
        public Image point;
        Vector3 startPos;
        bool showFront = false;
        bool needRotate = false;
        private Vector3 normalScale = new Vector3(0.74f, 0.74f, 1);
        private Vector3 bigScale = Vector3.one;
        private Vector3 rotateAngle = new Vector3(0, 180, 0);
        private float downLocalPosY = 422;
        private float upLocalPosY = 449;

        public void SetTransform(Vector3 startPos)
        {
            this.startPos = startPos;
            transform.localPosition = startPos;
            transform.localScale = normalScale;
            transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Only positions 2 and 5 play the ShowEndCG reveal; every other index turns it off.
        /// </summary>
        public void SetRotate(int i)
        {
            if (i == 2 || i == 5)
            {
                needRotate = true;
            }
            else {
                needRotate = false;
            }
        }

        public void MovePos(Vector3 end)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            transform.DOLocalMove(end, 0.3f);
        }

        /// <summary>
        /// The sprite is taken from the cache by the name "newPoker" plus the value; if it is
        /// missing, the previous face sprite stays.
        /// </summary>
        public void SetPoint(byte point)
        {
            if (null == this.point)
            {
                return;
            }
            Sprite pointSprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("newPoker" + point);
            if (null == pointSprite)
            {
                return;
            }
            this.point.sprite = pointSprite;
        }

        /// <summary>
        /// Puts the card back at the recorded start position, hides the face and deactivates it,
        /// ready for the next deal.
        /// </summary>
        public void Reset()
        {
            SetTransform(startPos);
            if (null != point)
            {
                point.gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }

        public void RotateCG()
        {
            // Rotates to Y 180 over 0.8 seconds; showFront makes Update show the face partway
            // through the turn.
            transform.DORotate(rotateAngle, 0.8f, RotateMode.Fast);
            AudioPlayer.PlaySound("flip_card");
            showFront = true;
        }

        //最后一张牌进入该方法
        public void ShowEndCG()
        {
            if (!needRotate)
            {
                return;
            }
            // The sequence runs for 2 seconds: it grows to full scale while moving to Y 422,
            // rotates for 0.5 s, holds for 0.5 s, then shrinks to 0.74 while moving to Y 449.
            showFront = true;
            Sequence seq = DOTween.Sequence();
            seq.Append(transform.DOScale(bigScale, 0.5f));
            seq.Join(transform.DOLocalMoveY(downLocalPosY, 0.5f, false));
            seq.Append(transform.DORotate(rotateAngle, 0.5f));
            seq.AppendInterval(0.5f);
            seq.Append(transform.DOScale(normalScale, 0.5f));
            seq.Join(transform.DOLocalMoveY(upLocalPosY, 0.5f, false));
        }

        void Update()
        {
            if (showFront)
            {
                // At 90 degrees the card is edge-on, so the face appears while it can't be seen.
                // point is not null-checked here, so any card that flips needs it assigned.
                if (transform.localRotation.eulerAngles.y >= 90)
                {
                    point.gameObject.SetActive(true);
                    showFront = false;
                }
            }
        }
    }
}
