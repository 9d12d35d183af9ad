/*
 * Drives the main game screen from events. Awake registers its handlers on the shared EventCenter
 * and OnDestroy removes them. In a round, a bet request goes out through GameLogicTable; GameBegin
 * loads the gem board into DropControl and locks the bet controls; ClearDrill,
 * ClearConnectedJewel, StartClear and FillGems then step the board. GameEnd or GameFinish waits
 * for the drop animation, applies level and money, and unlocks the controls. Level 4 swaps the
 * board for the SearchControl stage, where FindResult and GameOver lead to settlement, and auto
 * mode re-bets after the other rounds.
 */
using DG.Tweening;
using EventHandleModel;
using System.Collections;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace JewelStormy
{
    public class GameUIControl : MonoBehaviour
    {
        public Text PassText;
        public Text GamePointTotalText;
        public Text GamePointCurrentText;
        public LineNumControl LineNum;
        public BetAndAutoControl BetAndAuto;
        public DropControl GameLogic;
        public GameWallControl Gamewall;
        public SearchControl Search;
        public TopButtonControl TopButton;
        public Button SuperButton;

        /// <summary>
        /// Starts at 0, so the first SetGameLevel call with any level from 1 upward takes effect.
        /// </summary>
        private int CurruntLevel;

        /// <summary>
        /// Mirrors of the last money values shown. GamePointTotal is the balance BetAndStartGame
        /// checks a bet against.
        /// </summary>
        private long GamePointTotal;
        private long GamePointCurrent;

        /// <summary>
        /// Treasure amounts filled on GameEnd and handed to Search.Init when the level-4 stage
        /// opens.
        /// </summary>
        private int[] iTreasureMoney = new int[5];

        #region Override Methods
        private void Awake()
        {
            // Handlers are registered in Awake, before Start sends the game-info request, so the
            // replies find their listeners.
            AddListener();

            SuperButton.gameObject.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            GameResource.Instance.PlayBackground("lztb");

            GameLogicTable.Instance.SendGameInfo();

            // Invoke finds the method by its name string, so renaming ShowSuperButton stops this
            // call from reaching it.
            Invoke("ShowSuperButton", 1f);
        }

        public void ShowSuperButton()
        {
            if (HNSingleton<GameTemp>.Instance.IsSuperUser)
            {
                SuperButton.gameObject.SetActive(true);
            }
            else
            {
                SuperButton.gameObject.SetActive(false);
            }
        }

        void OnDestroy()
        {
            RemoveListener();

            // Runs after the listeners are removed, so no handler here receives events during
            // GameLogicTable's teardown.
            GameLogicTable.Instance.DestroySelf();
        }
        #endregion

        #region Logic Function
        private void SetGameLevel(int Level)
        {
            // Repeating the current level changes nothing, so the level banner appears only when
            // the level actually changes.
            if (CurruntLevel != Level)
            {
                CurruntLevel = Level;
                // Levels 1 to 5 get the matching "Level N" title. Any other value keeps the old
                // text, but CurruntLevel is still updated.
                switch (Level)
                {
                    case 1:
                        PassText.text = "第一关";
                        break;
                    case 2:
                        PassText.text = "第二关";
                        break;
                    case 3:
                        PassText.text = "第三关";
                        break;
                    case 4:
                        PassText.text = "第四关";
                        break;
                    case 5:
                        PassText.text = "第五关";
                        break;
                    default:
                        break;
                }

                // PopWindow.ShowLevelTween animates only levels 1 to 3 and just logs the others.
                PopWindow.Instance.ShowLevelTween(Level);
            }
        }

        private void SetMoney(long GameMoney, long UserMoney)
        {
            GamePointCurrentText.text = GameMoney.ToString();
            GamePointCurrent = GameMoney;

            GamePointTotalText.text = UserMoney.ToString();
            GamePointTotal = UserMoney;
        }
        
        /// <summary>
        /// Locks or unlocks the line, bet/auto and top controls together. It is called with false
        /// when a round starts and with true when WaitForJump ends it.
        /// </summary>
        public void SetButtonsEnable(bool isEnable)
        {
            LineNum.SetButtonActive(isEnable);
            BetAndAuto.SetButtonActive(isEnable);
            TopButton.SetButtonActive(isEnable);
        }
        #endregion Logic Function

        #region Event Function

        public void BetAndStartGame()
        {
            int uiLineNum = LineNum.LineNum;
            int uiLineMoney = LineNum.LineMoney;
            // Total stake is lines times money per line; for example, 5 lines at 10 is 50, and
            // this is compared with the user balance.
            long gameJetton = uiLineNum * uiLineMoney;
            if (gameJetton > GamePointTotal)
            {
                // Auto mode is cancelled here so that later rounds do not keep trying to bet a
                // stake the balance cannot cover.
                if (BetAndAuto.isAuto)
                {// 停止自动
                    BetAndAuto.RequestUnAuto();
                }
                // Tells the player that game points are too low to bet and that they should
                // recharge in the lobby.
                PopMessageView.Instance.ShowPopMessage("游戏点数不够下注，请回大厅充值！");
            }
            else //执行下注逻辑-满足条件发送下注消息
            {
                GameResource.Instance.Play("Bet");
                GameLogicTable.Instance.RequestStart(uiLineNum, uiLineMoney);
            }
        }

        #endregion Event Function

        #region NetWork

        private void AddListener()
        {
            #region TopButton
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.GameInit, HandlerGameInitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.GameConfig, HandlerGameConfig);
            #endregion

            #region LineNum
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.GameBegin, HandlerGameBeginEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.ClearDrill, HandlerClearDrillEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.ClearConnectedJewel, HandlerClearConnectedJewelEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.StartClear, HandlerStartClearEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.FillGems, HandlerFillGemsEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.GameEnd, HandlerGameEndEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.GameFinish, HandlerGameFinishedEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.AddLineNum, HandlerAddLineNumEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.AddLineMoney, HandlerAddLineMoneyEvent);
            #endregion

            #region BetAndAuto
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.SetAutoResult, HandlerSetAutoResultEvent);
            #endregion

            #region GameLogic
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.FindResult, HandlerFindResultEvent);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.GameOver, HandlerGameOverEvent);
            #endregion
        }

        private void RemoveListener()
        {
            // Listeners are removed only while an EventCenter instance exists.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                #region TopButton
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.GameInit, HandlerGameInitEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.GameConfig, HandlerGameConfig);
                #endregion

                #region LineNum
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.GameBegin, HandlerGameBeginEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.ClearDrill, HandlerClearDrillEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.ClearConnectedJewel, HandlerClearConnectedJewelEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.StartClear, HandlerStartClearEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.FillGems, HandlerFillGemsEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.GameEnd, HandlerGameEndEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.GameFinish, HandlerGameFinishedEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.AddLineNum, HandlerAddLineNumEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.AddLineMoney, HandlerAddLineMoneyEvent);
                #endregion

                #region BetAndAuto
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.SetAutoResult, HandlerSetAutoResultEvent);
                #endregion

                #region GameLogic
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.FindResult, HandlerFindResultEvent);

                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.GameOver, HandlerGameOverEvent);
                #endregion
            }
        }

        /// <summary>
        /// Applies the bet limits and step size that LineNumControl uses for its slider and for the
        /// plus and minus buttons.
        /// </summary>
        private void HandlerGameConfig(EventHandleModel.IEvent evt)
        {
            GameConfigEvent e = evt as GameConfigEvent;
            LineNum.SetLineMoneyChange(e.BetMin, e.BetMax);
            LineNum.SetOnceMoney(e.once);
        }

        /// <summary>
        /// 处理游戏初始化消息
        /// </summary>
        /// <param name="evt"></param>
        void HandlerGameInitEvent(EventHandleModel.IEvent evt)
        {
            GameInitEvent e = evt as GameInitEvent;

            // Restores the saved balance, line money and line count. Line money is set before the
            // line count, and SetLineMoney rounds it to the current step.
            SetMoney(e.GameMoney, e.UserMoney);
            LineNum.SetLineMoney(e.LineMoney);
            LineNum.SetLineNum(e.LineCont);
        }

        /// <summary>
        /// 游戏开始
        /// </summary>
        /// <param name="evt"></param>
        void HandlerGameBeginEvent(EventHandleModel.IEvent evt)
        {
            GameBeginEvent e = evt as GameBeginEvent;
            // Level 4 is the search stage, so the drop board is hidden in place of a new gem
            // board, and the bet controls stay as they were.
            if (e.GameLevel == 4)
            {
                Search.gameObject.SetActive(true);
                Search.Init(iTreasureMoney);
                Search.SetMoney(e.GameMoney, e.UserMoney);
                GameLogic.gameObject.SetActive(false);
            }
            else
            {
                SetGameLevel(e.GameLevel);
                SetMoney(e.GameMoney, e.UserMoney);
                // The initial board and the refill data are both loaded before StartDrop begins
                // animating them.
                GameLogic.SetGemsData(e.GemArrayData);
                GameLogic.SetFillData(e.FillGemArrayData);
                GameLogic.StartDrop();
                GameResource.Instance.Play("Restart");
                // Controls stay locked for the whole round until WaitForJump re-enables them.
                SetButtonsEnable(false);
            }
        }

        void HandlerClearDrillEvent(EventHandleModel.IEvent evt)
        {
            ClearDrillEvent e = evt as ClearDrillEvent;
            int DrillPosition = e.DrillPosition;
            // The drill position is queued on DropControl. The clear itself is animated later,
            // when StartClear arrives.
            GameLogic.CollectClear(DrillPosition);

            // The wall layout is refreshed from the same event.
            Gamewall.SetWallInfo(e.byWallInfoData);
        }

        /// <summary>
        /// 清除相同连接的钻石
        /// </summary>
        /// <param name="evt"></param>
        void HandlerClearConnectedJewelEvent(EventHandleModel.IEvent evt)
        {
            ClearConnectedJewelEvent e = evt as ClearConnectedJewelEvent;
            // Queues the cleared cells and an award popup. The popup's count is the number of
            // cleared indices, for example 4 for a group of four.
            GameLogic.CollectClear(e.ClearIndex);

            JewelType tmp = e.GemKind;
            int money = e.LineMoney;

            AwardTip tip = new AwardTip();
            tip.GemKind = tmp;
            tip.Count = e.ClearIndex.Count;
            tip.money = money;
            GameLogic.AddClearTip(tip);
        }

        /// <summary>
        /// 开始消除
        /// </summary>
        /// <param name="evt"></param>
        void HandlerStartClearEvent(EventHandleModel.IEvent evt)
        {
            // Plays the clears queued by the ClearDrill and ClearConnectedJewel handlers.
            GameLogic.StartClearJewel();
        }

        /// <summary>
        /// 处理填充钻石消息
        /// </summary>
        /// <param name="evt"></param>
        void HandlerFillGemsEvent(EventHandleModel.IEvent evt)
        {
            FillGemsEvent e = evt as FillGemsEvent;

            // New fill data must be set before StartFillDrop uses it.
            GameLogic.SetFillData(e.FillGemArrayData);
            GameLogic.StartFillDrop();
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="evt"></param>
        void HandlerGameEndEvent(EventHandleModel.IEvent evt)
        {
            GameEndEvent e = evt as GameEndEvent;

            // The treasure amounts are stored now because the level-4 stage that uses them opens
            // only after WaitForJump.
            HNNetToolKit.Instance.memcpy<int>(iTreasureMoney, e.iTreasureMoney);
            GameLogic.StartJump();
            // Level, money and button state are applied by the coroutine, after the jump
            // animation, and not here.
            StartCoroutine(WaitForJump(e.CheckLevel, e.GameMoney, e.UserMoney));
        }

        IEnumerator WaitForJump(int levle, long gameMoney, long userMoney)
        {

            // The fixed 2 s wait comes first, and then the loop polls isDroping each physics step
            // until the board stops moving.
            yield return new WaitForSeconds(2f);
            while (GameLogic.isDroping)
            {
                yield return new WaitForFixedUpdate();
            }

            // Uses the level from the event; reaching 4 is what opens the search stage below.
            SetGameLevel(levle);
            SetMoney(gameMoney, userMoney);
            SetButtonsEnable(true);

            // Checks the stored level, so it also takes this branch when the level was already 4
            // before this event.
            if (CurruntLevel == 4)
            {
                Search.gameObject.SetActive(true);
                Search.Init(iTreasureMoney);
                // Passes the money values that SetMoney has just stored.
                Search.SetMoney(GamePointCurrent, GamePointTotal);
                GameLogic.gameObject.SetActive(false);
            }
            else
            {
                if (BetAndAuto.isAuto)
                {
                    // Auto mode is checked again after the 2 s pause, so cancelling during that
                    // pause prevents the next bet.
                    yield return new WaitForSeconds(2f);

                    if (BetAndAuto.isAuto)
                    {
                        BetAndStartGame();
                    }
                }
            }
        }

        /// <summary>
        /// 最后一关 游戏结束
        /// </summary>
        /// <param name="evt"></param>
        void HandlerGameFinishedEvent(EventHandleModel.IEvent evt)
        {
            GameFinishEvent e = evt as GameFinishEvent;

            // StartCoroutine runs the coroutine only until its first 2 s wait, so the gem data set
            // on the next lines is in place before the level and money change.
            GameLogic.StartJump();
            StartCoroutine(WaitForJump(e.GameLevel, e.GameMoney, e.UserMoney));
            GameLogic.SetGemsData(e.GemArrayData);
            GameLogic.SetFillData(e.FillGemArrayData);
        }

        /// <summary>
        /// 处理增加点线数
        /// </summary>
        /// <param name="evt"></param>
        void HandlerAddLineNumEvent(EventHandleModel.IEvent evt)
        {
            AddLineNumEvent e = evt as AddLineNumEvent;
            // The line count comes from the event; SetLineNum rejects a count above five.
            LineNum.SetLineNum(e.LineNum);
        }

        /// <summary>
        /// 处理增加点线
        /// </summary>
        /// <param name="evt"></param>
        void HandlerAddLineMoneyEvent(EventHandleModel.IEvent evt)
        {
            HNAddLineMoneyEvent e = evt as HNAddLineMoneyEvent;
            LineNum.SetLineMoney(e.LineMoney);
        }
        #endregion

        #region BetAndAuto

        void HandlerSetAutoResultEvent(EventHandleModel.IEvent evt)
        {
            SetAutoResultEvent e = evt as SetAutoResultEvent;
            // Turning auto on places the first bet at once; WaitForJump places the later ones.
            if(e.IsAuto)
            {
                BetAndAuto.SetAuto();
                BetAndStartGame();
            }
            else
            {
                BetAndAuto.CancleAuto();
            }
        }

        #endregion

        #region GameLogic

        void HandlerFindResultEvent(EventHandleModel.IEvent evt)
        {
            FindResultEvent e = evt as FindResultEvent;

            // The search panel shows the result and the drop board is hidden.
            Search.gameObject.SetActive(true);
            Search.StartSearch(e.Result, e.GameMoney);
            GameLogic.gameObject.SetActive(false);
        }

        void HandlerGameOverEvent(EventHandleModel.IEvent evt)
        {
            GameOverEvent e = evt as GameOverEvent;
            // Shows the final settlement from the search panel.
            Search.ShowSettleAccounts(e.GameMoney, e.UserMoney);
        }
        #endregion
    }
}
