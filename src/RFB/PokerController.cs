/*
 * Deals and reveals six cards, then shows both sides' hand-type banners. Card objects move between
 * two lists: pokerList holds the cards on the table in deal order, and cycleList holds reset cards
 * waiting for reuse. GetPoker draws from cycleList before it clones the prefab. SendAnoRotatePoker
 * deals the cards one by one to cardPos, then starts RotateCard, which flips them in a fixed
 * order. RotateCard then starts ShowCardShape, which shows the black result and then the red one,
 * each with a sound, and hides both after a pause. ShowPokerImmediately skips the animation and
 * sets a dealt hand to its end pose at once.
 */
using EventHandleModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tools;
using UnityEngine;
using UnityEngine.UI;

/// 牌型管理脚本
namespace RFB
{
    public class PokerController : MonoBehaviour
    {
        /// 牌实例
        public PokerShow pokerPrefab;

        /// 牌位置
        public Transform[] cardPos;

        /// 牌初始位置
        public Transform starPos;

        /// 牌父物体
        public Transform parent;

        /// 黑色牌型父物体
        public GameObject blackParent;

        /// 红色扑克牌形父物体
        public GameObject redParent;

        /// 黑色扑克牌牌型
        public GameObject[] blackCardShape;

        /// 红色扑克牌发型
        public GameObject[] redCardShape;

        /// 扑克牌记录
        List<PokerShow> pokerList = new List<PokerShow>();

        ///已使用过得扑克牌记录
        List<PokerShow> cycleList = new List<PokerShow>();

        /// 等待时间
        WaitForSeconds cardGap = new WaitForSeconds(0.3f);

        /// 等待时间
        WaitForSeconds cardCGGap = new WaitForSeconds(1.5f);

        /// 等待时间
        WaitForSeconds cardGap2 = new WaitForSeconds(0.5f);

        /// 等待时间
        WaitForSeconds cardShapeGap = new WaitForSeconds(1.0f);

        /// <summary>
        /// 显示牌型信息
        /// </summary>
        /// <param name="cardResult">cardResult（0代表黑方，1代表红方）</param>
        public IEnumerator ShowCardShape(byte[] cardResult)
        {
            // Black reads cardResult[0] and red reads cardResult[1]; the red banner appears 0.5 s
            // after the black one, and both are hidden together 1 s later.
            ShowBlack(cardResult[0], true);
            yield return cardGap2;
            ShowRed(cardResult[1], true);

            yield return cardShapeGap;
            ShowBlack(cardResult[0], false);
            ShowRed(cardResult[1], false);
        }

        /// <summary>
        /// 显示红色牌型
        /// </summary>
        /// <param name="data">pokerData</param>
        /// <param name="show">show></param>
        private void ShowRed(byte data, bool show)
        {
            // Result values 0 and 1 keep their own index, while larger values use one lower. For
            // example, 1 and 2 both show redCardShape[1] and 6 shows redCardShape[5], so results
            // up to 6 need at least six entries.
            if (data >= 2)
            {
                redCardShape[data - 1].SetActive(show);
            }
            else
            {
                redCardShape[data].SetActive(show);
            }
            redParent.SetActive(show);

            if (show)
            {
                PlayPokerShapSound(data);
            }
            // Moving the banner to the end of its siblings makes it render above them.
            redParent.transform.SetAsLastSibling();
        }

        /// <summary>
        /// 播放扑克牌音效
        /// </summary>
        private void PlayPokerShapSound(byte data)
        {
            switch (data)
            {
                //单张
                case 0:
                    AudioPlayer.PlaySound("danzhang");
                    break;
                //对子
                case 1:
                // Result values 1 and 2 share one sound, matching the banner index they share.
                case 2:
                    AudioPlayer.PlaySound("duizi");
                    break;
                //顺子
                case 3:
                    AudioPlayer.PlaySound("shunzi");
                    break;
                //金花
                case 4:
                    AudioPlayer.PlaySound("jinhua");
                    break;
                //顺金
                case 5:
                    AudioPlayer.PlaySound("shunjin");
                    break;
                //豹子
                case 6:
                    AudioPlayer.PlaySound("baozi");
                    break;
                // Values above 6 play no sound, though the banner is still shown.
                default:
                    break;
            }
        }

        /// <summary>
        /// 显示黑色牌型
        /// </summary>
        private void ShowBlack(byte data, bool show)
        {
            if (data >= 2)
            {
                blackCardShape[data - 1].SetActive(show);
            }
            else
            {
                blackCardShape[data].SetActive(show);
            }
            blackParent.SetActive(show);

            if (show)
            {
                PlayPokerShapSound(data);
            }
            blackParent.transform.SetAsLastSibling();
        }

        /// <summary>
        ///  show poker card immediately
        /// </summary>
        public void ShowPokerImmediately(byte[] cardData)
        {
            // All cards from the previous deal go back to the pool first, so pokerList ends up
            // holding exactly this deal.
            CycleCard();
            for (int i = 0; i < cardData.Length; i++)
            {
                PokerShow p =  GetPoker(cardData[i]);
                // Sets the end pose directly with a 180-degree Y rotation and shows the point
                // object, without any flip animation.
                p.transform.eulerAngles = new Vector3(0, 180, 0);
                p.point.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// send poker card (no rotate) and show poker card result
        /// </summary>
        /// <param name="cardData">poker data</param>
        /// <param name="cardResult">card result</param>
        public IEnumerator SendAnoRotatePoker(byte[] cardData,byte[] cardResult)
        {
            // Any count other than six ends the coroutine before dealing; RotateCard also requires
            // exactly six.
            if (cardData.Length != 6)
            {
                yield break;
            }

            // GetPoker appends to pokerList, so the list must be empty before this loop, with
            // CycleCard already called, for RotateCard's count check of six to pass.
            for (int i = 0; i < cardData.Length; i++)
            {
                PokerShow p = GetPoker(cardData[i]);
                if (p == null)
                {
                    Debug.LogError("can't get poker prefab,check poker pool");
                    yield break;
                }

                // Each card gets its slot index for rotation and moves to its own cardPos entry,
                // with the cards 0.3 s apart.
                p.SetRotate(i);
                p.MovePos(cardPos[i].localPosition);
                AudioPlayer.PlaySound("send_card");
                yield return cardGap;
            }
            yield return cardShapeGap;
            // RotateCard is started as a separate coroutine, so this one ends without waiting for
            // the flips.
            StartCoroutine(RotateCard(cardResult));
        }

        /// <summary>
        /// rotate card
        /// </summary>
        public IEnumerator RotateCard(byte[] cardResult)
        {
            if (pokerList == null || pokerList.Count != 6)
            {
                Debug.LogError("pokerlist is wrong,check pokerList");
                yield break;
            }
            // Flip order is 0, 3, 1, 4, then 2 and 5 with the end animation. From the first flip
            // to ShowCardShape takes 0.3+0.3+0.3+0.5+0.5+1.0+0.5+1.0 = 4.4 s.
            pokerList[0].RotateCG();
            yield return cardGap;
            pokerList[3].RotateCG();
            yield return cardGap;
            pokerList[1].RotateCG();
            yield return cardGap;
            pokerList[4].RotateCG();
            yield return cardGap2;
            pokerList[2].ShowEndCG();
            yield return cardGap2;
            AudioPlayer.PlaySound("flip_card");
            yield return cardShapeGap;
            pokerList[5].ShowEndCG();
            yield return cardGap2;
            AudioPlayer.PlaySound("flip_card");
            yield return cardShapeGap;
            StartCoroutine(ShowCardShape(cardResult));
        }

        /// <summary>
        /// 回收利用扑克牌
        /// </summary>
        public void CycleCard()
        {
            foreach (PokerShow p in pokerList)
            {
                p.Reset();
            }
            // Cards are reset before being pooled, and pokerList is then cleared so each card sits
            // in only one list.
            cycleList.AddRange(pokerList);
            pokerList.Clear();
        }

        /// <summary>
        /// 获得扑克牌实例
        /// </summary>
        private PokerShow GetPoker(byte data)
        {
            // The prefab is cloned only when the pool is empty; new clones start at starPos and
            // are appended to pokerList.
            if (cycleList.Count < 1 && pokerPrefab != null)
            {
                GameObject go = GameObject.Instantiate(pokerPrefab.gameObject);
                go.transform.SetParent(parent);
                // Placing each new card last among its siblings makes a later card draw over
                // earlier ones.
                go.transform.SetAsLastSibling();
                PokerShow info = go.GetComponent<PokerShow>();
                info.SetTransform(starPos.localPosition);
                info.SetPoint(data);
                pokerList.Add(info);
                return info;
            }
            else
            {
                // Taking from the end of the pool means RemoveAt shifts no other entries.
                int count = cycleList.Count - 1;
                PokerShow info = cycleList[count];
                info.transform.SetAsLastSibling();
                info.SetPoint(data);
                cycleList.RemoveAt(count);
                pokerList.Add(info);
                return info;
            }

        }

        private void OnDestroy()
        {
            pokerList.Clear();
            cycleList.Clear();
            pokerList = null;
            cycleList = null;
        }
    }
}
