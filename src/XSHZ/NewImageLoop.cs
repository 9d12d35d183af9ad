/*
 * Animates one reel cell with DOTween instead of per-frame moves. StartLoop stores the target
 * sprite index and the number of passes, then after the delay tweens the cell down to lastPosY.
 * Each finished tween calls AutoLoop, which either wraps to startPosY with a random sprite and
 * tweens down again, or, once the passes are used up, wraps with the target sprite and tweens to
 * the cell's home position. posIndex is the sibling index, and its value mod 5 picks the column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace XSHZ
{
    public class NewImageLoop : MonoBehaviour
    {
        private int loopTime;//滚动执行的时间
        private Vector2 localPos;
        private Image image;
        public int selectImageIndex;
        public int posIndex;
        private static int lastPosY = -1122;
        private static int startPosY = 128;
        public float speed = 5000;
        void Awake()
        {
            localPos = transform.localPosition;
            image = GetComponent<Image>();
            for (int i = 0, iMax = transform.parent.childCount; i < iMax; i++)
            {
                if (transform.parent.GetChild(i) == transform)
                {
                    posIndex = i;
                    break;
                }
            }
        }

        public void StartLoop(int loopTime, float delay, int ImageIndex)
        {
            selectImageIndex = ImageIndex;
            this.loopTime = loopTime;
            StartCoroutine(Loop(delay));
        }

        IEnumerator Loop(float delay)
        {
            yield return new WaitForSeconds(delay);
            // Duration equals distance divided by speed, giving a constant speed. A pass from
            // startPosY 128 to lastPosY -1122 covers 1250 units and takes 0.25 s at 5000.
            transform.DOLocalMoveY(lastPosY, (transform.localPosition.y - lastPosY) / speed).SetEase(Ease.Linear).OnComplete(AutoLoop);
        }

        private void AutoLoop()
        {
            // With loopTime n, the cell makes n random-sprite passes before this final pass, which
            // brings it home.
            if (loopTime <= 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, startPosY);
                image.sprite = GameManager.Instance.imageResource.SpriteCollection[selectImageIndex];
                transform.DOLocalMoveY(localPos.y, (transform.localPosition.y - localPos.y) / speed).SetEase(Ease.Linear);
            }
            else
            {
                loopTime--;
                transform.localPosition = new Vector3(transform.localPosition.x, startPosY);
                int randomValue;
                // Since Random.Range excludes the max, columns 0 and 4 never draw the last sprite
                // index, while the middle columns can.
                if (posIndex % 5 == 0 || posIndex % 5 == 4)
                {
                    randomValue = UnityEngine.Random.Range(0, GameManager.Instance.imageResource.spriteCount - 1);
                }
                else
                {
                    randomValue = UnityEngine.Random.Range(0, GameManager.Instance.imageResource.spriteCount);
                }
                image.sprite = GameManager.Instance.imageResource.SpriteCollection[randomValue];
                transform.DOLocalMoveY(lastPosY, (transform.localPosition.y - lastPosY) / speed).SetEase(Ease.Linear).OnComplete(AutoLoop);
            }
        }

        public void Hide()
        {
            if (image.enabled)
            {
                image.enabled = false;
            }
        }

        public void Show()
        {
            if (!image.enabled)
            {
                image.enabled = true;
            }
        }

        public void SetImage(Sprite sprite)
        {
            image.sprite = sprite;
        }

        public void Hide(float time)
        {
            StartCoroutine(StartHide(time));
        }

        IEnumerator StartHide(float time)
        {
            yield return new WaitForSeconds(time);
            image.enabled = false;
        }
    }
}
