/*
 * Builds card objects from a cached prefab under the pokerlist container, sets each card's face
 * sprite from its byte value, and places it at one of 25 slots in five groups of five. A card's
 * index i in the input array picks group i/5 and slot i%5, so indexes 0–4 go to position0, 5–9 to
 * position1, and so on up to position4. SendCard animates each card from the start position, while
 * SendOldCard places the cards at once. cardList keeps the cards in creation order, and
 * MoveCardByNiuType finds each group's cards by that order. BindObjects must run before any card
 * method, because it looks up the slots, the prefab and the container.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;
using Tools;

namespace RALNEVO
{
    /// <summary>
    /// 发牌界面 
    /// </summary>
    public class CardView : ViewBehaviour
    {

        Transform startPos;
        GameObject cardPrefab;
        Transform pokerlist;
        /// <summary>
        /// Each of the five slot arrays is filled in BindObjects from the children "positionN/0" to
        /// "positionN/4".
        /// </summary>
        Transform[] zhuangPos = new Transform[5];//庄家五张牌的展示位置
        Transform[] eastPos = new Transform[5];
        Transform[] westPos = new Transform[5];
        Transform[] southPos = new Transform[5];
        Transform[] northPos = new Transform[5];

        /// <summary>
        /// Cards are created at 0.6 scale, and SendCard tweens them to full size.
        /// </summary>
        Vector3 startScale = new Vector3(0.6f, 0.6f, 1);//牌的初始大小
        /// <summary>
        /// The list is in creation order. Group g's cards sit at indexes g*5 to g*5+4 only when the
        /// list was empty before the deal, so CleanCards should run before each new deal.
        /// </summary>
        List<GameObject> cardList = new List<GameObject>();//场景中的牌集合

        /// <summary>
        /// 发牌的协程
        /// </summary>
        public IEnumerator SendCard(byte[] cardInfo)
        {
            // Each card starts its tweens and sound, then waits 0.05 s before the next card. With
            // 25 cards, the last one starts about 1.2 s in, and each move takes 0.2 s.
            for (int i = 0; i < cardInfo.Length; i++)
            {
                //创建卡牌
                GameObject go = CreateCards();
                SetCardPoints(cardInfo[i], go);

                //设置发牌的目标位置
                Vector3 endPos = GetEndPos(i);

                //卡牌移动并放大
                go.transform.DOLocalMove(endPos, 0.2f);
                // The move and scale tweens run alongside the next cards, because the loop does
                // not wait for them to finish.
                go.transform.DOScale(Vector3.one, 0.2f);

                //播放发牌音频
                Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "sendcard");
                yield return new WaitForSeconds(0.05f);
            }
        }

        //发手牌
        public void SendOldCard(byte[] cardInfo)
        {
            // This uses the same index-to-slot mapping as SendCard, but with no tween, no delay
            // and no sound.
            for (int i = 0; i < cardInfo.Length; i++)
            {
                GameObject go = CreateCards();
                SetCardPoints(cardInfo[i], go);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = GetEndPos(i);
            }
        }

        //清除卡牌
        public void CleanCards()
        {
            // Enumerating a Transform gives its children. Destroy takes effect at the end of the
            // frame, so removing the children while iterating over them does not disturb the loop.
            foreach (Transform card in pokerlist)
            {
                Destroy(card.gameObject);
            }

            // Clearing the list makes the next deal start again at index 0, which the group lookup
            // in MoveCardByNiuType needs.
            cardList.Clear();
        }

        /// <summary>
        /// 根据牌型挑重要的牌
        /// </summary>
        /// <param name="NiuNum"></param>
        public void MoveCardByNiuType(int[] NiuNum)
        {
            // There must be exactly one value per group. Any other length is ignored.
            if (NiuNum.Length != 5)
            {
                return;
            }

            try
            {
                for (int i = 0; i < NiuNum.Length; i++)
                {
                    // A group whose first card has not been created yet is skipped.
                    if (i * 5 >= cardList.Count)
                    {
                        continue;
                    }
                    // Example: a value of 1012 lifts cards 0–2 of its group. A value of 1013 lifts
                    // cards 0–3. A value of 1015, or any value of 1000 or less, leaves the group
                    // still.
                    if (NiuNum[i] > 1000 && NiuNum[i] != 1013 && NiuNum[i] != 1015)
                    {
                        // All lifted cards move to a single height: the first card's current y
                        // plus 10.
                        float y = cardList[i * 5].transform.localPosition.y + 10;
                        CardMoveY(i * 5, y, 0.5f);
                        CardMoveY(i * 5 + 1, y, 0.5f);
                        CardMoveY(i * 5 + 2, y, 0.5f);
                    }
                    else if (NiuNum[i] == 1013)
                    {
                        float y = cardList[i * 5].transform.localPosition.y + 10;
                        CardMoveY(i * 5, y, 0.5f);
                        CardMoveY(i * 5 + 1, y, 0.5f);
                        CardMoveY(i * 5 + 2, y, 0.5f);
                        CardMoveY(i * 5 + 3, y, 0.5f);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception is logged and stops the loop, so the groups after it are not moved.
                Debug.LogException(e);
            }
        }

        //牌运动
        public void CardMoveY(int index, float y, float duration)
        {
            // An index outside the list is ignored, so a group with fewer than five cards does not
            // throw.
            if (cardList.Count <= index || index < 0)
            {
                return;
            }

            cardList[index].transform.DOLocalMoveY(y, duration);
        }

        //获取终止坐标
        private Vector3 GetEndPos(int i)
        {
            // Adds the slot's local position to its parent group's local position. Example: i = 7
            // reads eastPos[2]. An i of 25 or more asks for northPos[5] and throws
            // IndexOutOfRangeException.
            if (i < 5)
            {
                return zhuangPos[i].localPosition + zhuangPos[i].parent.localPosition;
            }
            else if (i < 10)
            {
                return eastPos[i - 05].localPosition + eastPos[i - 05].parent.localPosition;
            }
            else if (i < 15)
            {
                return westPos[i - 10].localPosition + westPos[i - 10].parent.localPosition;

            }
            else if (i < 20)
            {
                return southPos[i - 15].localPosition + southPos[i - 15].parent.localPosition;
            }
            else
            {
                return northPos[i - 20].localPosition + northPos[i - 20].parent.localPosition;
            }
        }

        //设置卡牌信息
        private void SetCardPoints(byte v, GameObject go)
        {
            //输入到卡牌的指定位置
            Image image = go.transform.FindChild("ft").GetComponent<Image>();
            // The sprite name is "newPoker" followed by the byte in decimal, so a byte of 23 asks
            // the cache for "newPoker23".
            image.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("newPoker" + v.ToString(), 0);
        }

        /// <summary>
        /// 创建卡牌预设体，挂到卡牌池上
        /// </summary>
        /// <returns></returns>
        private GameObject CreateCards()
        {
            // The new card is parented to pokerlist before its scale and position are set, so the
            // local values set afterwards override whatever SetParent kept.
            GameObject card = GameObject.Instantiate(cardPrefab);
            card.transform.SetParent(pokerlist);
            card.transform.localScale = startScale;
            card.transform.localPosition = startPos.localPosition;

            // Every created card is recorded here, so CleanCards and MoveCardByNiuType can reach
            // it.
            cardList.Add(card);

            return card;
        }

        //绑定ui
        protected override void BindObjects()
        {
            base.BindObjects();

            //初始化绑定界面
            startPos = RichBehaver.SearchChild<Transform>(transform, "position");
            // Fills slot 0–4 of each of the five groups from "position0/i" to "position4/i".
            for (int i = 0; i < 5; i++)
            {
                zhuangPos[i] = RichBehaver.SearchChild<Transform>(transform, string.Format("position0/{0}", i));
                eastPos[i] = RichBehaver.SearchChild<Transform>(transform, string.Format("position1/{0}", i));
                westPos[i] = RichBehaver.SearchChild<Transform>(transform, string.Format("position2/{0}", i));
                southPos[i] = RichBehaver.SearchChild<Transform>(transform, string.Format("position3/{0}", i));
                northPos[i] = RichBehaver.SearchChild<Transform>(transform, string.Format("position4/{0}", i));
            }

            // The prefab is fetched once here and then reused by every CreateCards call.
            cardPrefab = HNSingleton<ResourceCacheManager>.Instance.GetGameObject("PokerPrefab", 0);
            pokerlist = RichBehaver.SearchChild<Transform>(transform, "pokerlist");
        }

        //绑定事件
        protected override void BindEvents()
        {
            base.BindEvents();
        }

        //清除事件
        protected override void RemoveEvents()
        {
            base.RemoveEvents();
        }
    }
}
