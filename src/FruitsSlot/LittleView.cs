/*
 * Runs the bonus round screen: a light travels around 24 border cells and stops on the cell the
 * result names, and further rounds are requested until the count runs out. MaryResultFun takes
 * each result, stores it in GameConfig and LmInfo, opens the panel if hidden and starts the light.
 * Update moves the light one cell per interval; on reaching the target it adds the score and
 * starts TestFun. TestFun either calls GetMali for the next result or, on the last round, shows
 * the settlement panel through AutoClose. The return button or a 30 second countdown pays the
 * total into GameConfig and closes the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CellInteraction;
using DG.Tweening;
using EventHandleModel;
using Tools;

namespace FruitsSlot
{
    public class LittleView : UIPageBase
    {
        public static LittleView Instance;
        public GameObject LittleMaryPanel;//小玛利显示界面

        /// <summary>
        /// Round figures; assigning them raises EventCenter events, and the Refresh handlers below
        /// read the values back from here rather than from the event.
        /// </summary>
        public LittleMarryInfo LmInfo;

        #region 局部变量
        private LMRateBar RateBar;
        /// <summary>
        /// 台子上闪烁图
        /// </summary>
        private Image[] BorderItemTurn;
        /// <summary>
        /// 仅用于初始化边框
        /// </summary>
        private Image[] BorderItem;
        private Text TextRemainTimes;       //获胜局数
        private Text TextUserMoney;         //当前金币
        private Text TextGetScore;          //获取分数
        private Text TextTotalbet;          //总投注
        /// <summary>
        /// Set by MaryResultFun and cleared when the light reaches resultNum; Update moves the
        /// light only while it is true.
        /// </summary>
        private bool canMove = false;
        /// <summary>
        /// Board cell of the light, always nImg modulo 24.
        /// </summary>
        private int curretImg = 0;
        private float curretTimer = 0f;
        /// <summary>
        /// Step counter of the light; it grows past 24 during a run and is folded back to the
        /// stopping cell afterwards.
        /// </summary>
        private int nImg = 0;
        /// <summary>
        /// Seconds between light steps; Update moves it between 0.03 and 0.5 to speed the light up
        /// and slow it down.
        /// </summary>
        private float MarqueeInterval = 0.5f;
        private int turnNum = 3;
        /// <summary>
        /// Step number at which the light stops; it is -1 between runs so no further step is taken.
        /// </summary>
        private int resultNum = 80;
        /// <summary>
        /// Border cell index of the latest result; cells 0, 6, 12 and 18 end the session when they
        /// come up on the last round.
        /// </summary>
        private int result = 0;
        private int[] imageArray;
        private Image[] ReturnPanleNumber = new Image[10];
        private Button ReturnButton;
        private GameObject ReturnPanel;
        private GameObject MoneyPanel;
        private FruitsSlotGameContent _Content;
        private FruitsSlotGameView _View;
        /// <summary>
        /// 总游戏次数
        /// </summary>
        private int TotalTimes;
        /// <summary>
        /// True until the first result of a session fixes TotalTimes; CloseMaryPanel sets it back.
        /// </summary>
        private bool IsFirst = true;
        /// <summary>
        /// Score of the latest result, added to LmInfo when the light stops.
        /// </summary>
        private int score = 0;
        private float addTime = 0;
        /// <summary>
        /// Chooses in Paoma between a passing flash (true) and the final highlight (false).
        /// </summary>
        private bool isHide;
        private float timer;
        /// <summary>
        /// Enables the settlement countdown in UpdateTime; time holds the seconds remaining.
        /// </summary>
        private bool Istick = false;
        private float time = 30;
        /// <summary>
        /// Lets Update adjust MarqueeInterval once per step rather than every frame.
        /// </summary>
        private bool isChangeTime = true;

        /// <summary>
        /// True while the light is still accelerating at the start of a run.
        /// </summary>
        private bool isSlowed = true;
        #endregion

        private void Awake()
        {
            Instance = this;
            GameObjectBind();
            EventBind();
        }

        /// <summary>
        /// 物体绑定
        /// </summary>
        protected override void GameObjectBind()
        {
            /*非基础变量初始化*/
            LmInfo = new LittleMarryInfo();
            // Both border arrays use the same 24 child indices, so light i lines up with fruit
            // image i.
            BorderItemTurn = new Image[24];
            BorderItem = new Image[24];
            /*物体绑定*/
            LittleMaryPanel = transform.FindChild("Root").gameObject;
            TextRemainTimes = Bind<Text>(LittleMaryPanel.transform.FindChild("Middle/ImageFront/TextMount"));
            TextUserMoney = Bind<Text>(LittleMaryPanel.transform.FindChild("Middle/Score/PlayerMoney/TextPlayerMoney"));
            TextGetScore = Bind<Text>(LittleMaryPanel.transform.FindChild("Middle/Score/Score/TextScore"));
            TextTotalbet = Bind<Text>(LittleMaryPanel.transform.FindChild("Middle/Score/TotalBet/TextTotalBet"));
            RateBar = Bind<LMRateBar>(LittleMaryPanel.transform.FindChild("Middle/ItemRate"));
            for (int i = 0; i < BorderItemTurn.Length; i++)
            {
                BorderItemTurn[i] = Bind<Image>(LittleMaryPanel.transform.FindChild("Border/ItemTurn/Image" + i.ToString()));
                BorderItem[i] = Bind<Image>(LittleMaryPanel.transform.FindChild("Border/ItemBorder/Image" + i.ToString()));
            }
            ReturnPanel = LittleMaryPanel.transform.FindChild("Panel").gameObject;
            MoneyPanel = ReturnPanel.transform.FindChild("Money").gameObject;
            // Ten digit images for the settlement amount, named Money/Image0 to Money/Image9.
            for (int i = 0; i < ReturnPanleNumber.Length; i++)
            {
                ReturnPanleNumber[i] = Bind<Image>(ReturnPanel.transform.FindChild("Money/Image" + i.ToString()));
            }
            ReturnButton = Bind<Button>(ReturnPanel.transform.FindChild("ButtonReturn"));
        }
        /// <summary>
        /// 玛利初始化
        /// </summary>
        public void InitData()
        {
            // n counts only filled cells, so maryItemImgNum is consumed in order over the 20 cells
            // other than 0, 6, 12 and 18: cells 1 to 5 take entries 0 to 4 and cell 7 takes entry
            // 5.
            int n = 0;
            for (int i = 0; i < BorderItem.Length; i++)
            {
                if (i != 0 && i != 6 && i != 12 && i != 18)
                {
                    BorderItem[i].sprite = FruitsSlotLocalResourcese.Instance.FruitSlotSprites[Tools.HNSingleton<GameConfig>.Instance.maryItemImgNum[n]];
                    BorderItem[i].enabled = true;
                    n++;
                }
            }
            // GetMoneyBtnFun and CloseMaryPanel use _Content and _View, so InitData must run
            // before the panel is closed.
            _Content = FruitsSlotGameController.Instance.GetContentPage<FruitsSlotGameContent>(ContentEnum.FruitsSlotGameContent);
            _View = FruitsSlotGameController.Instance.GetViewPage<FruitsSlotGameView>(PageEnum.FruitsSlotGameView);

        }
        /// <summary>
        /// EventCenter subscriptions follow the enabled state, so results and refreshes are handled
        /// only while this object is enabled; the button listener instead lives from Awake to
        /// OnDestroy.
        /// </summary>
        public void OnEnable()
        {
            AddEventListener();
        }

        protected override void EventBind()
        {
            ReturnButton.onClick.AddListener(ReturnButtonClick);
        }
        protected override void EventRemove()
        {
            ReturnButton.onClick.RemoveListener(ReturnButtonClick);
        }

        public void OnDisable()
        {
            RemoveEventListener();
        }
        private void OnDestroy()
        {
            EventRemove();
        }

        private void AddEventListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_MaryResult, MaryResultFun);  //玛利返回结果
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Detail_BetMoney, RefreshTotalBetResult);  //投注更新
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Detail_LittleMaryGetScore, RefreshGetScoreResult);  //当局战绩
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Detail_LittleMaryTimes, RefreshTimeResult);  //小玛利局次
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Detail_UserMoney, RefreshUserMoneyResult);  //用户金币
        }
        private void RemoveEventListener()
        {
            // Skipped when the EventCenter instance is null.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_MaryResult, MaryResultFun);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Detail_BetMoney, RefreshTotalBetResult);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Detail_LittleMaryGetScore, RefreshGetScoreResult);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Detail_LittleMaryTimes, RefreshTimeResult);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Detail_UserMoney, RefreshUserMoneyResult);
            }
        }

        /// <summary>
        /// 打开小玛利
        /// </summary>
        public void OpenMaryPanel()
        {
            // Session totals are zeroed before showing; because these setters skip equal values,
            // no event fires if they were already 0.
            LmInfo.TotalScore = 0L;
            LmInfo.LMGetScore = 0;
            LittleMaryPanel.SetActive(true);
            //显示赔率
            for (int i = 0; i < RateBar.items.Count; i++)
            {
                // Rate item i shows maryRate[i], so the config array needs at least as many
                // entries as the rate bar has items.
                RateBar.SetItemValue(RateBar.items[i], Tools.HNSingleton<GameConfig>.Instance.maryRate[i]);
            }
        }
        /// <summary>
        /// 关闭小玛利
        /// </summary>
        public void CloseMaryPanel()
        {
            // Lets the next session's first result set TotalTimes again.
            IsFirst = true;
            Tools.HNSingleton<GameConfig>.Instance.maryTotalleScore = 0;
            _Content._userInfo._userMoney = Tools.HNSingleton<GameConfig>.Instance.iMoney;
            Tools.HNSingleton<GameConfig>.Instance.GameState = 5;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            ReturnPanel.SetActive(false);
            LittleMaryPanel.SetActive(false);
        }
        /// <summary>
        /// 返回主游戏界面
        /// </summary>
        private void ReturnButtonClick()
        {
            // Stops the countdown and restores its 30 seconds before paying out, so a manual click
            // and the timeout both leave the timer ready for the next settlement.
            Istick = false;
            time = 30;
            HideNumber();
            GetMoneyBtnFun();
        }
        /// <summary>
        /// 给用户加钱
        /// </summary>
        public void GetMoneyBtnFun()
        {
            // The bonus total is added to the win sum here, while the displayed user money comes
            // from iMoney, which MaryResultFun took from the result data.
            Tools.HNSingleton<GameConfig>.Instance.iWinMoney += LmInfo.TotalScore;
            _Content._userInfo._userMoney = Tools.HNSingleton<GameConfig>.Instance.iMoney;
            _Content._userInfo._totalWinMoney = Tools.HNSingleton<GameConfig>.Instance.iWinMoney;
            _View.IfAutoOn();
            CloseMaryPanel();
        }
        /// <summary>
        /// 自动显示结算界面
        /// </summary>
        /// <param name="value"></param>
        public void ShowNumber(long value)
        {
            SetNumber(value);
            MoneyPanel.SetActive(true);
            // Starts the countdown in UpdateTime; AutoClose sets timer right after this call.
            Istick = true;
        }
        /// <summary>
        /// 显示战绩
        /// </summary>
        /// <param name="value"></param>
        private void SetNumber(long value)
        {
            // Writes the digits of value into the ten images from the left and hides the rest:
            // 1200 shows 1, 2, 0 and 0 and hides images 4 to 9.
            string str = value.ToString();
            for (int i = 0; i < ReturnPanleNumber.Length; i++)
            {
                if (i < str.Length)
                {
                    ReturnPanleNumber[i].sprite = FruitsSlotLocalResourcese.Instance.SmallNumberSprites[int.Parse(str[i].ToString())];
                    ReturnPanleNumber[i].gameObject.SetActive(true);
                }
                else
                {
                    ReturnPanleNumber[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 自动隐藏结算界面
        /// </summary>
        private void HideNumber()
        {
            MoneyPanel.SetActive(false);
        }

        /// <summary>
        /// 返回小玛利界面
        /// </summary>
        public void BiBeiBtnFun()
        {
            CloseMaryPanel();
        }

        #region 网络数据
        /// <summary>
        /// 玛利返回结果
        /// </summary>
        /// <param name="value"></param> 
        public void MaryResultFun(IEvent ive) 
        {
            // The event must carry a GameMaryResult; its data drives both the light target and the
            // center reels.
            var m_Value = ive as GameMaryResult;
            turnNum = m_Value.data.m_GameCount;
            if (IsFirst)
            {
                // Only the first result of a session sets the total shown as the denominator of
                // the round counter.
                TotalTimes = m_Value.data.m_GameCount;
                IsFirst = false;
            }
            result = m_Value.data.m_TypeIndex;
            // The light runs three full laps of 24 cells plus the result cell. If the light rests
            // on cell 5 and m_TypeIndex is 10, resultNum is 82, so the light steps from 5 to 82
            // and stops on 82 % 24 = 10.
            resultNum = m_Value.data.m_TypeIndex + 72;
            Tools.HNSingleton<GameConfig>.Instance.smallTurnResult = m_Value.data.m_ThreeTypeId;
            Tools.HNSingleton<GameConfig>.Instance.byThreeTypeIdsWin = m_Value.data.byThreeTypeIdsWin;
            Tools.HNSingleton<GameConfig>.Instance.iMoney = m_Value.data.iUser64Money;
            Tools.HNSingleton<GameConfig>.Instance.isMary = 1;
            // The first result of a session opens the panel; later results find it already active.
            if (LittleMaryPanel.activeSelf == false)
            {
                OpenMaryPanel();
            }

            Tools.HNSingleton<GameConfig>.Instance.GameState = 6;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            score = m_Value.data.m_AddScore;
            LmInfo.BetMoney = Tools.HNSingleton<GameConfig>.Instance.BetMultiple;
            LmInfo.LMTimes = m_Value.data.m_GameCount;
            // The light starts at once, while the center reels start two seconds later through
            // DelayPlayCenterTurn.
            canMove = true;
            Invoke("DelayPlayCenterTurn",2f);
        }

        private void DelayPlayCenterTurn()
        {
            // Result sprites are placed before the reels are started.
            SmallShowResult.instance.SetResultSprite();
            SmallTurnControl.instance.Play();
        }

        /// <summary>
        /// 更新小玛利游戏局数
        /// </summary>
        /// <param name="value"></param>
        private void RefreshTimeResult(IEvent evt)
        {
            int num = 0;
            // Shows the rounds left after the current one, clamped at 0: with LMTimes 3 and
            // TotalTimes 3 the text reads 2/3.
            if (LmInfo.LMTimes - 1 < 0)
            {
                num = 0;
            }
            else
            {
                num = LmInfo.LMTimes - 1;
            }
            TextRemainTimes.text = num.ToString()+"/" + TotalTimes.ToString();
        }
        /// <summary>
        /// 更新玩家金币
        /// </summary>
        /// <param name="value"></param>
        private void RefreshUserMoneyResult(IEvent evt)
        {
            TextUserMoney.text = UtilsTool.GetMoneyAddSymbolString(LmInfo.TotalScore);
        }
        /// <summary>
        /// 更新玩家小玛利游戏获得的分数
        /// </summary>
        /// <param name="value"></param>
        private void RefreshGetScoreResult(IEvent evt)
        {
            TextGetScore.text = UtilsTool.GetMoneyAddSymbolString(LmInfo.LMGetScore);
        }
        /// <summary>
        /// 更新局总投注
        /// </summary>
        /// <param name="value"></param>
        private void RefreshTotalBetResult(IEvent evt)
        {
            TextTotalbet.text = UtilsTool.GetMoneyAddSymbolString(LmInfo.BetMoney);
        }

        #endregion
        #region 事件方法
        /// <summary>
        /// 获取小玛利一局小游戏数据
        /// </summary>
        public void GetMali()
        {
            LmInfo.LMGetScore = 0;
            // LMGetScore is zeroed before each request for the next round's result.
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_GET_MALI, new CMD_C_GetMaLi() { });
        }
        #endregion

        /// <summary>
        /// 小玛利游戏量变流程
        /// </summary>
        /// <returns></returns>
        public IEnumerator TestFun()
        {
            // Both branches wait three seconds; the first also clears the isMary flag that
            // MaryResultFun set.
            if (Tools.HNSingleton<GameConfig>.Instance.isMary == 1)
            {
                Tools.HNSingleton<GameConfig>.Instance.isMary = 0;
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return new WaitForSeconds(3f);
            }
            // With more rounds left, waits a further 1.5 seconds and requests the next result; a
            // count below 1 requests nothing.
            if (turnNum > 1)
            {
                yield return new WaitForSeconds(1.5f);
                GetMali();
            }
            else if (turnNum == 1)
            {
                // On the last round, landing on cell 0, 6, 12 or 18 (the cells InitData leaves
                // without a fruit) ends the session with the settlement panel; any other cell
                // requests another result.
                if (result == 0 || result == 6 || result == 12 || result == 18)
                {
                    StartCoroutine(AutoClose());
                    Tools.HNSingleton<GameConfig>.Instance.isMary = 0;
                }
                else
                {
                    GetMali();
                }
            }
        }
        /// <summary>
        /// 自动关闭小玛利面板
        /// </summary>
        /// <returns></returns>
        IEnumerator AutoClose()
        {
            // After half a second, shows the session total and starts the countdown from the
            // current level time.
            yield return new WaitForSeconds(0.5f);
            ShowNumber(LmInfo.TotalScore);
            timer = Time.timeSinceLevelLoad;
            ReturnPanel.SetActive(true);
        }
        /// <summary>
        /// 清除台子上的闪烁图
        /// </summary>
        public void ClearPaomadeng()
        {
            for (int i = 0; i < BorderItemTurn.Length; i++)
            {
                BorderItemTurn[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 隐藏某帧旁边的图
        /// </summary>
        /// <param name="curtImg"></param>
        private void HidePaoma(int curtImg)
        {
            BorderItemTurn[curtImg].gameObject.SetActive(false);
        }
        /// <summary>
        /// 显示某帧旁边的闪烁图
        /// </summary>
        /// <param name="curtImg"></param>
        private void Paoma(int curtImg)
        {
            // Each call plays the light sound and shows light curtImg.
            FruitsSlotLocalResourcese.Instance.PlayDeng();
            BorderItemTurn[curtImg].gameObject.SetActive(true);
            // On a passing step, the light fades out over 0.4 seconds, then its colour is restored
            // to opaque white and it is hidden, ready for the next lap.
            if (isHide)
            {
                BorderItemTurn[curtImg].DOFade(0, 0.4f).OnComplete(() =>
               {
                   BorderItemTurn[curtImg].color = Color.white;
                   BorderItemTurn[curtImg].gameObject.SetActive(false);
               });
            }
            else
            {
                // On the final step, the light stays on. For each entry i of byThreeTypeIdsWin
                // equal to 1, the light blinks and turn item 2 * i + 1 pulses in scale (item 1 for
                // i = 0, item 3 for i = 1), over six yoyo loops of 0.6 seconds.
                for (int i = 0; i < Tools.HNSingleton<GameConfig>.Instance.byThreeTypeIdsWin.Length; i++)
                {
                    if (Tools.HNSingleton<GameConfig>.Instance.byThreeTypeIdsWin[i] == 1)
                    {
                        BorderItemTurn[curtImg].DOFade(0, 0.6f).SetLoops(6, LoopType.Yoyo);
                        SmallTurnControl.instance.turnItems[2 * i + 1].transform.DOScale(1.5f, 0.6f).SetLoops(6, LoopType.Yoyo);
                    }
                }
            }
        }

        /// <summary>
        /// 小玛利玩家自动关闭计时
        /// </summary>
        private void UpdateTime()
        {
            if (Istick)
            {
                // Counts down one second per elapsed second of level time. At 0 it takes the same
                // path as the return button, which clears Istick, so it fires once.
                if (Time.timeSinceLevelLoad - timer >= 1f)
                {
                    timer = Time.timeSinceLevelLoad;
                    time--;
                }
                if (time <= 0)
                {
                    ReturnButtonClick();
                }
            }
        }
        private void Update()
        {

            UpdateTime();
            curretTimer += Time.deltaTime;
            // Speed changes once per step. The interval drops by 0.047 per step from 0.5 to the
            // 0.03 floor, about ten steps. It then rises by 0.047 per step over the last nine
            // steps up to resultNum, capped at 0.5.
            if (canMove && isChangeTime)
            {
                if (isSlowed && MarqueeInterval > 0.03f)
                {

                    MarqueeInterval -= 0.047f;
                    if (MarqueeInterval < 0.03f)
                    {
                        MarqueeInterval = 0.03f;
                        isSlowed = false;
                    }
                }
                else if (nImg > resultNum - 9 && nImg <= resultNum && MarqueeInterval < 0.5f)
                {
                    MarqueeInterval += 0.047f;
                    if (MarqueeInterval > 0.5f)
                    {
                        MarqueeInterval = 0.5f;
                    }
                }
                isChangeTime = false;
            }
            // curretTimer is reset only when the light steps on, so each step waits at least
            // MarqueeInterval seconds.
            if (curretTimer > MarqueeInterval && canMove)
            {
                curretImg = nImg % 24;
                // Target reached: the light stops with the final highlight and nImg is folded to
                // the stopping cell so the next run starts there. resultNum is parked at -1, and
                // the round score is stored and added to the session total.
                if (nImg == resultNum)
                {
                    isHide = false;
                    Paoma(curretImg);
                    nImg = resultNum % 24;
                    resultNum = -1;
                    canMove = false;
                    LmInfo.LMGetScore = score;
                    LmInfo.TotalScore += score;
                    // The rising score popup appears only for a positive round score.
                    if (score > 0)
                    {
                        LMWinscore.Instance.ShowNumber(score);
                    }

                    StartCoroutine(TestFun());
                    // Re-arms acceleration for the next run; MarqueeInterval is not reset and
                    // keeps its end-of-run value.
                    isSlowed = true;
                }
                else if (nImg < resultNum)
                {
                    // Passing step: flashes the current cell, advances, restarts the step timer
                    // and allows one speed adjustment.
                    isHide = true;
                    Paoma(curretImg);
                    nImg += 1;
                    curretTimer = 0;
                    isChangeTime = true;
                }
            }
        }
    }
}
