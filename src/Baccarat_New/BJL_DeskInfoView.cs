/*
 * Drives the per-area texts and highlights on the betting table: total stake per area, the local
 * player's stake or settlement change, the round and remaining-card counters, and the win-area
 * glow. Awake binds five slots per list by child path and hides them all. After that, bet updates,
 * reconnect data and settlement results each rewrite the slots, with array index i addressing area
 * i. Win areas get a restarted line tween and a label that hides itself after three seconds, and
 * OnDestroy kills those tweens.
 */
using Tools;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using EventHandleModel;
namespace Baccarat_New
{
    public class BJL_DeskInfoView : RichBehaver
    {
        /// <summary>
        /// The gold font marks gains and stakes, the silver font marks losses; both are loaded in
        /// BindObjects.
        /// </summary>
        Font smallGoldFont;
        Font smallSliverFont;
        /// <summary>
        /// 局数
        /// </summary>
        Text RoundNum;
        /// <summary>
        /// 剩余牌量
        /// </summary>
        Text RemainCard;
        /// <summary>
        /// 总下注
        /// </summary>
        List<Text> totalBet = new List<Text>();
        /// <summary>
        /// 我的下注
        /// </summary>
        List<Text> myBet = new List<Text>();

        /// <summary>
        /// Per-area win label and frame line; each line image carries a DOTweenAnimation that
        /// ShowWinAreas restarts.
        /// </summary>
        List<Image> winAreaText = new List<Image>();
        List<Image> winAreaLine = new List<Image>();

        void Awake()
        {
            BindObjects();
            InitHideInfo();
        }
        #region 旧座位信息
        public void ShowOldDeskBetNum(BetData Data)
        {
            SetTotalBetData(Data.TotalBet);
            SetMyBetData(Data.MyBet);
        }
        #endregion

        #region 处理结算后的逻辑
        public void ShowDeskBetResult(SettleData data)
        {
            SetMyBetResultData(data.myAreaChangeMoney);
            ShowWinAreas(data.winArea);
        }
        //显示胜利区域
        void ShowWinAreas(int[] winArea)
        {
            for (int i = 0; i < winArea.Length; i++)
            {
                // Any positive entry counts as a win for that area, so several areas can light up
                // at once.
                if (winArea[i] > 0)
                {
                    PlayAnimationOfLine(winAreaLine[i]);
                    StartCoroutine(PlayAnimationOfText(winAreaText[i]));
                }
            }
        }
        //显示胜利文字3秒后隐藏
        IEnumerator PlayAnimationOfText(Image image)
        {
            image.gameObject.SetActive(true);
            yield return new WaitForSeconds(3);
            image.gameObject.SetActive(false);
        }
        //播放讯方框动画（这边是动态获取动画
        void PlayAnimationOfLine(Image image)
        {
            // The tween is read from the image's own DOTweenAnimation on each call and restarted
            // after the object is activated.
            DG.Tweening.DOTweenAnimation animation = image.transform.GetComponent<DG.Tweening.DOTweenAnimation>();
            image.gameObject.SetActive(true);
            animation.DORestart(false);
        }
        //显示我的下注信息
        void SetMyBetResultData(long[] myAreaChangeMoney)
        {
            for (int i = 0; i < myAreaChangeMoney.Length; i++)
            {
                // A zero change hides the whole container (the Text's parent); positive values use
                // the gold font and negative values the silver one.
                if (myAreaChangeMoney[i] == 0)
                {
                    myBet[i].transform.parent.gameObject.SetActive(false);
                }
                else if (myAreaChangeMoney[i] > 0)
                {
                    myBet[i].font = smallGoldFont;
                    myBet[i].text = UtilsTool.GetMoneyStringByLongPic(myAreaChangeMoney[i], true);
                    myBet[i].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    myBet[i].font = smallSliverFont;
                    myBet[i].text = UtilsTool.GetMoneyStringByLongPic(myAreaChangeMoney[i], true);
                    myBet[i].transform.parent.gameObject.SetActive(true);
                }
            }
        }
        #endregion

        #region 展示下注数据
        /// <summary>
        /// 外部的刷新数据调用  在用户下注之后
        /// </summary>
        public void ShowDeskBetNum(UserBetResult data)
        {
            SetTotalBetData(data.AreaTotalBet);
            // Totals always refresh, but the per-area stakes refresh only when the bet came from
            // the local seat.
            if (data.logicNo == BJL_GameLogicTable.Instance.MySeatNo)
            {
                SetMyBetData(data.MyAreaBet);
            }
        }
        //设定自己的下注金额
        void SetMyBetData(long[] myAreaBet)
        {
            for (int i = 0; i < myAreaBet.Length; i++)
            {
                // A zero or negative stake hides that area's container.
                if (myAreaBet[i] > 0)
                {
                    myBet[i].font = smallGoldFont;
                    myBet[i].text = UtilsTool.GetMoneyStringByLongPic(myAreaBet[i], false);
                    myBet[i].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    myBet[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }
        //设定总下注
        void SetTotalBetData(long[] areaTotalBet)
        {
            // Totals use a different money formatter from the stake texts, and empty areas are
            // hidden rather than showing 0.
            for (int i = 0; i < areaTotalBet.Length; i++)
            {
                if (areaTotalBet[i] > 0)
                {
                    totalBet[i].text = UtilsTool.GetMoneyStringByLong(areaTotalBet[i]);
                    totalBet[i].gameObject.SetActive(true);
                }
                else
                {
                    totalBet[i].gameObject.SetActive(false);
                }
            }
        }
        #endregion

        #region 绑定组件
        //绑定组件
        public void BindObjects()
        {
            //绑定下注文本
            for (int i = 0; i < 5; i++)
            {
                // Child paths are built per area index, so the scene needs nodes 0–4 under each of
                // these groups.
                string total = string.Format("TotalBet/{0}", i);
                string mybet = string.Format("MyBet/{0}/Text", i);
                string text = string.Format("WinArea/GoldText/{0}", i);
                string line = string.Format("WinArea/GoldLine/{0}", i);

                totalBet.Add(SearchChild<Text>(transform, total));
                myBet.Add(SearchChild<Text>(transform, mybet));
                winAreaText.Add(SearchChild<Image>(transform, text));
                winAreaLine.Add(SearchChild<Image>(transform, line));
            }
            //绑定其他组件
            RoundNum = SearchChild<Text>(transform, "Counts/RoundNum");
            RemainCard = SearchChild<Text>(transform, "Counts/RemainCard");
            //获取字体
            smallGoldFont = ResourceCacheManager.Instance.GetFont("SmallGoldFont", (int)E_PreloadType.DYNAMIC);
            smallSliverFont = ResourceCacheManager.Instance.GetFont("SmallSliverFont", (int)E_PreloadType.DYNAMIC);
        }
        /// <summary>
        /// -1 is the default that leaves the matching counter unchanged, so either value can be
        /// updated on its own.
        /// </summary>
        public void SetCardAndRoundNum(int cardNum = -1, int RoundNum = -1)
        {
            if (cardNum != -1)
            {
                RemainCard.text = "余牌：" + cardNum.ToString();
            }
            if (RoundNum != -1)
            {
                this.RoundNum.text = "局数：" + RoundNum.ToString();
            }
        }
        #endregion

        void OnDestroy()
        {
            for (int i = 0; i < winAreaLine.Count; i++)
            {
                // Stops any running frame tweens before this view goes away.
                winAreaLine[i].GetComponent<DG.Tweening.DOTweenAnimation>().DOKill();
            }
        }

        //重载时 隐藏界面上的所有信息
        void InitHideInfo()
        {
            // The loop runs to totalBet.Count and relies on all four lists being filled to the
            // same length in BindObjects.
            for (int i = 0; i < totalBet.Count; i++)
            {
                totalBet[i].gameObject.SetActive(false);
                myBet[i].transform.parent.gameObject.SetActive(false);
                winAreaLine[i].gameObject.SetActive(false);
                winAreaText[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// The event-handler signature lets the event center trigger the same reset; the event
        /// argument is not read.
        /// </summary>
        public void HideAllInfo(IEvent e)
        {
            InitHideInfo();
        }
    }
}
