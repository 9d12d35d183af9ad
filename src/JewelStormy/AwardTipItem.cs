/*
 * Shows a pooled award popup for one cleared jewel group. InitValue resets the item, fills the
 * count and money texts and picks the jewel sprite. FlyTo then plays a sound and runs a
 * rise-and-shrink tween that despawns the item when it completes. A static counter, shared by
 * every instance, staggers popups that are shown at the same time.
 */
using DG.Tweening;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace JewelStormy
{
    public class AwardTipItem : MonoBehaviour
    {
        public RectTransform rt;
        public Image jewel;
        public Text CountText;
        public Text MoneyText;

        public List<Sprite> JewelSprite = new List<Sprite>();
        /// <summary>
        /// Number of popups in flight across all instances. InitValue increments it, DestroySelf
        /// decrements it, and FlyTo uses it to delay each new popup.
        /// </summary>
        private static int FlyCount = 0;
        public void InitValue(JewelType kind, int count, int money)
        {
            transform.localPosition = Vector3.zero;
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            CountText.text = count.ToString();
            MoneyText.text = money.ToString();
            ChooseJewelImg(kind);
            FlyCount++;
            FlyTo();
        }

        public void ChooseJewelImg(JewelType kind)
        {
            int index = (int)kind;
            // Sprites are indexed by the enum value minus two, so a kind whose value is 2 uses
            // element 0.
            var temp = JewelSprite[index - 2];
            if (temp != null)
            {
                jewel.sprite = temp;
                jewel.SetNativeSize();
            }
            else
            {
                string str = string.Format("no find jewel sprite of type:{0},index:{1}", kind.ToString(), index);
                Debug.LogError(str);
            }
        }

        private void FlyTo()
        {
            GameResource.Instance.Play("INDINAN_AWARD");

            // The count already includes this item's own increment, so a lone popup waits 2 s and
            // a third concurrent one waits 6 s.
            float delay = 2f * FlyCount;
            // The integer overload excludes its upper bound, so the vertical jitter runs from -10
            // to 9.
            int i = UnityEngine.Random.Range(-10, 10);
            Sequence s = DOTween.Sequence();
            s.AppendInterval(delay);
            // Targets are absolute heights taken from the start position now, so the moves end at
            // +50, +100 and +200 plus jitter, each over 2 s, while scale goes to 1, 0.5 and then
            // 0.
            var s1 = rt.DOLocalMoveY(rt.localPosition.y + 50 + i, 2f);
            var s2 = rt.DOLocalMoveY(rt.localPosition.y + 100 + i, 2f);
            var b1 = rt.DOScale(new Vector3(1f, 1f, 1f), 2f);
            var b2 = rt.DOScale(new Vector3(0.5f, 0.5f, 1f), 2f);
            var s3 = rt.DOLocalMoveY(rt.localPosition.y + 200 + i, 2f);
            var b3 = rt.DOScale(Vector3.zero, 2f);
            s.Append(s1);
            s.Join(b1);
            s.AppendInterval(0.1f);
            s.Append(s2);
            s.Join(b2);
            s.Append(s3);
            s.Join(b3);

            s.OnComplete(DestroySelf);
        }

        void DestroySelf()
        {
            FlyCount--;
            HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Despawn(transform);
        }
    }
}
