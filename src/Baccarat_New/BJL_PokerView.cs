/*
 * Shows the baccarat cards as pooled GameObjects cloned from PokerPrefab, placed at a start marker
 * and moved to one of six slot markers. ShowPoker deals animated cards with the third and sixth
 * face down and stores the point totals. ShowPokerPoints later flips those two cards and briefly
 * shows the totals. ShowOldPoker places cards instantly with no animation. PokerPos holds the
 * start marker at 0 and the slots "0" to "5" at 1 to 6, so card index i lands at PokerPos[i + 1].
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using Tools;
using EventHandleModel;

namespace Baccarat_New
{
    public class BJL_PokerView : RichBehaver
    {
        private GameObject leftHideCard, rightHideCard;
        private GameObject LeftNumPanel, RightNumPanel;
        private Text leftNumText, rightNumText;
        private Font MidGoldGreenFont;

        private GameObject PokerPrefab;

        private GameObject compareCG;

        /// <summary>
        /// 纸牌对象池
        /// </summary>
        private List<GameObject> PokerItemPool = new List<GameObject>();

        List<Transform> PokerPos = new List<Transform>();

        void Awake()
        {
            BindObjects();
            SetFont();
        }

        /// <summary>
        /// If the font is not found, the texts keep the font already set on them.
        /// </summary>
        private void SetFont()
        {
            if (MidGoldGreenFont != null)
            {
                leftNumText.font = MidGoldGreenFont;
                rightNumText.font = MidGoldGreenFont;
            }
        }

        public void ShowPokerPoints()
        {
            StartCoroutine(ShowAndHidePoints());
        }

        /// <summary>
        /// Timeline: the left card flips over 1 s, the right flip starts at 1 s, and the totals are
        /// shown at 2 s and hidden at 4 s. A face-down card that is missing or inactive is skipped.
        /// The y rotation of -720 makes two full turns, and the front face is switched on when the
        /// tween completes.
        /// </summary>
        IEnumerator ShowAndHidePoints()
        {
            if (leftHideCard != null && leftHideCard.activeSelf)
            {
                leftHideCard.transform.DOLocalRotate(new Vector3(0, -720, 0), 1f).OnComplete(
                    delegate () { leftHideCard.transform.FindChild("front").gameObject.SetActive(true); });
            }
            yield return new WaitForSeconds(1f);
            if (rightHideCard != null && rightHideCard.activeSelf)
            {
                rightHideCard.transform.DOLocalRotate(new Vector3(0, -720, 0), 1f).OnComplete(
                    delegate () { rightHideCard.transform.FindChild("front").gameObject.SetActive(true); }); ;
            }
            yield return new WaitForSeconds(1f);
            LeftNumPanel.SetActive(true);
            RightNumPanel.SetActive(true);

            yield return new WaitForSeconds(2f);
            LeftNumPanel.SetActive(false);
            RightNumPanel.SetActive(false);
        }

        public void CleanPoker()
        {
            foreach (var item in PokerItemPool)
            {
                if (item != null)
                {
                    item.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides every pooled card, then places each nonzero entry directly at its slot at the full
        /// dealt scale. A zero entry means there is no card at that position.
        /// </summary>
        public void ShowOldPoker(Deing data)
        {
            CleanPoker();
            for (int i = 0; i < data.CardPoints.Length; i++)
            {
                if (data.CardPoints[i] != 0)
                {
                    var item = QueryPokerItem(i);
                    SetPokerItemData(data.CardPoints[i], item);

                    item.transform.localPosition = GetCardDestination(i);
                    item.transform.localScale = new Vector3(0.75f, 0.74f, 1);
                }
            }
        }

        /// <summary>
        /// The totals text is set at once while the deal coroutine runs. In this class, the panels
        /// are switched on only by ShowPokerPoints.
        /// </summary>
        public void ShowPoker(Deing data)
        {
            StartCoroutine(SendPoker(data.CardPoints));
            SetPokerPointData(data);
        }

        void SetPokerPointData(Deing data)
        {
            // Index 1 of each type array is the value shown as the total. A negative value on
            // either side logs an error and leaves both texts unchanged.
            if (data.XianCardType[1] >= 0 && data.ZhuangCardType[1] >= 0)
            {
                leftNumText.text = data.XianCardType[1].ToString();
                rightNumText.text = data.ZhuangCardType[1].ToString();
            }
            else
            {
                Debug.LogError(string.Format("服务器发送牌点数有误：闲-{0},庄-{1}", data.XianCardType[1], data.ZhuangCardType[1]));
            }
        }

        /// <summary>
        /// After a 2 s pause, each nonzero card is set up at the start marker and tweened to its
        /// slot, 0.3 s apart. With four cards, the last one starts moving at 2.9 s. Cards 2 and 5
        /// have their front turned off and are kept for ShowAndHidePoints.
        /// </summary>
        IEnumerator SendPoker(byte[] cardPoints)
        {
            compareCG.SetActive(true);
            //1.发牌提示声音
            HNAudioManager.Instance.Play(HNSingleton<ResourceCacheManager>.Instance.GetAudio("UIDown"));
            yield return new WaitForSeconds(2f);

            for (int i = 0; i < cardPoints.Length; i++)
            {
                if (cardPoints[i] != 0)
                {
                    var poker = QueryPokerItem(i);
                    SetPokerItemData(cardPoints[i], poker);

                    if (i == 2)
                    {
                        poker.transform.FindChild("front").gameObject.SetActive(false);
                        leftHideCard = poker;
                    }
                    else if (i == 5)
                    {
                        poker.transform.FindChild("front").gameObject.SetActive(false);
                        rightHideCard = poker;
                    }


                    MovePoker(i, poker);
                    yield return new WaitForSeconds(0.3f);
                }
            }
            yield return null;
        }

        /// <summary>
        /// The position and scale tweens both last 0.3 s, matching the wait in SendPoker. They grow
        /// the card from its creation scale of 0.39/0.38 to 0.75/0.74.
        /// </summary>
        void MovePoker(int index, GameObject poker)
        {
            Vector3 dest = GetCardDestination(index);
            poker.transform.DOLocalMove(dest, 0.3f, false);
            HNAudioManager.Instance.Play(HNSingleton<ResourceCacheManager>.Instance.GetAudio("Sendcard"));
            poker.transform.DOScale(new Vector3(0.75f, 0.74f, 1), 0.3f);

        }

        /// <summary>
        /// Valid indices are 0 to 5, given the seven bound markers. Any other index returns
        /// Vector3.zero.
        /// </summary>
        private Vector3 GetCardDestination(int index)
        {
            if (index < PokerPos.Count - 1 && index >= 0)
            {
                return PokerPos[index + 1].localPosition;
            }
            return Vector3.zero;
        }

        #region Funcs
        /// <summary>
        /// 绑定UI
        /// </summary>
        public void BindObjects()
        {
            //Poker位置
            PokerPos.Add(SearchChild<Transform>(this.transform, "startPos"));
            // The child names "0" to "5" become PokerPos[1] to PokerPos[6], and this loop count
            // fixes the number of slots at six.
            for (int i = 0; i < 6; i++)
            {
                PokerPos.Add(SearchChild<Transform>(this.transform, i.ToString()));
            }

            LeftNumPanel = SearchChild<Transform>(this.transform, "LeftNum").gameObject;
            RightNumPanel = SearchChild<Transform>(this.transform, "RightNum").gameObject;
            leftNumText = SearchChild<Text>(LeftNumPanel.transform, "Text");
            rightNumText = SearchChild<Text>(RightNumPanel.transform, "Text");
            compareCG = SearchChild<Transform>(transform.parent, "OtherPages/CompareStart").gameObject;
            MidGoldGreenFont = HNSingleton<ResourceCacheManager>.Instance.GetFont("MidGoldGreenFont");

            PokerPrefab = HNSingleton<ResourceCacheManager>.Instance.GetGameObject("PokerPrefab");

        }

        /// <summary>
        /// 当一局结束后要清理桌面卡牌和点数
        /// </summary>
        public void CleanCardAndPointShow()
        {
            // Also hides both totals panels, which CleanPoker leaves alone.
            foreach (var item in PokerItemPool)
            {
                item.SetActive(false);
            }
            LeftNumPanel.SetActive(false);
            RightNumPanel.SetActive(false);

        }

        /// <summary>
        /// 创建纸牌
        /// </summary>
        private GameObject CreatePokerItem()
        {
            GameObject item = GameObject.Instantiate(PokerPrefab);
            item.transform.SetParent(this.transform);
            item.transform.localScale = new Vector3(0.39f, 0.38f, 1);
            item.transform.eulerAngles = Vector3.zero;
            PokerItemPool.Add(item);
            return item;
        }

        /// <summary>
        /// An index at or past the end appends a new card. Within one pass of increasing indices,
        /// each call therefore gets a distinct card even when zero entries are skipped. For
        /// example, with an empty pool, indices 0, 1 and 3 fill pool slots 0, 1 and 2. A destroyed
        /// slot returns null.
        /// </summary>
        private GameObject QueryPokerItem(int index)
        {
            if (index >= PokerItemPool.Count)
            {
                return CreatePokerItem();
            }

            if (PokerItemPool[index] != null)
            {
                return PokerItemPool[index];
            }

            return null;
        }

        /// <summary>
        /// A zero value hides the card and returns. Otherwise the card is reset to the start
        /// marker, given the sprite named "newPoker" plus the value, and renamed to the value. A
        /// missing sprite is logged, but the card is still shown.
        /// </summary>
        private void SetPokerItemData(int data, GameObject go)
        {
            if (data == 0)
            {
                go.SetActive(false);
                return;
            }
            go.transform.localPosition = PokerPos[0].localPosition;
            Image kuang = go.transform.FindChild("front").GetComponent<Image>();
            kuang.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("newPoker" + data);
            if (kuang.sprite == null)
            {
                Debug.LogError(string.Format("未找到编号为{0}的卡片资源", data));
            }
            go.SetActive(true);
            go.name = data.ToString();
        }

        #endregion
    }
}
