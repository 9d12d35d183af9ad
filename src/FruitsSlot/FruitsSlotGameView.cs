/*
 * Main screen view of the fruit slot game. It binds the start, auto, max-bet, help and return
 * controls along with the player info and the pool text, and turns clicks into requests on the
 * FruitsSlotGameContent page. It reads and writes the shared GameConfig singleton, whose GameState
 * decides which clicks are accepted. Awake subscribes to hub events, and the bound fields must
 * exist before any handler or Init touches them. Money and pool updates arrive as events; each
 * pool change is handed to an AddScoreTaskQuene, which is started only when it is idle. A quit
 * event goes through the room content, whose callback destroys the logic table and the game
 * controller.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class FruitsSlotGameView : ViewBase
    {
        /// <summary>
        /// 获取或者赋值，当前游戏的用户头像
        /// </summary>
        private Image ImageUserLogo;
        /// <summary>
        /// 游戏玩家名字
        /// </summary>
        private Text TextUserName;
        /// <summary>
        /// 游戏玩家金币数
        /// </summary>
        private Text TextUserMoney;
        /// <summary>
        /// 开始游戏
        /// </summary>
        public Button ButtonStart;
        /// <summary>
        /// 停止自动玩牌
        /// </summary>
        public Button ButtonStopAuto;
        /// <summary>
        /// 返回
        /// </summary>
        private Button ButtonResturn;
        /// <summary>
        /// 帮助
        /// </summary>
        private Button ButtonHelp;
        /// <summary>
        /// 自动玩牌
        /// </summary>
        private Button ButtonStartAuto;
        /// <summary>
        /// 增加一分钱
        /// </summary>
        public Button ButtonMostBet;
        /// <summary>
        /// Pool value display, written step by step by UpdatePondScore while it counts up.
        /// </summary>
        private Text TextPond;
        /// <summary>
        /// 皇冠显示
        /// </summary>
        private Image ImageCrown;
        /// <summary>
        /// Main content page, fetched in Init; the start, auto and max-bet handlers call it, so it
        /// must be set before any of those clicks arrive.
        /// </summary>
        private FruitsSlotGameContent _content = null;
        private GamePlayView _gamePlayView;
        /// <summary>
        /// Queue of pool count-up tasks fed by UpdatePondResultFuc and RefrePond; each task carries
        /// the new pool value and the previous one.
        /// </summary>
        private AddScoreTaskQuene addScore = new AddScoreTaskQuene();
        /// <summary>
        /// 开始
        /// </summary>
        private Image ImageGo;
        /// <summary>
        /// Hub listeners are added here rather than in EventBind and are removed only in OnDestroy,
        /// so they stay attached for the whole life of the view.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            UtilsTool.ScreenAspect(transform);
            AddListener();
        }

        /// <summary>
        /// 用来绑定当前游戏场景物体 AfterBindGameObject 在此函数执行完才绑定好游戏物体
        /// </summary>
        protected override void BindGameObject()
        {
            base.BindGameObject();
            // Every lookup is a path relative to this view and must match the prefab hierarchy
            // exactly, or the field it binds is left without its object.
            Transform middleTransform = transform.FindChild("Root/FrontUI/MiddleUI");
            ButtonStart = Bind<Button>(middleTransform.FindChild("ButtonStart"));
            ImageGo = Bind<Image>(middleTransform.FindChild("ButtonStart/Word"));
            Transform ButomUITransform = transform.FindChild("Root/FrontUI/ButtomUI");
            ImageUserLogo = Bind<Image>(ButomUITransform.FindChild("UserInfo/ImageLogo"));
            TextUserName = Bind<Text>(ButomUITransform.FindChild("UserInfo/TextName"));
            TextUserMoney = Bind<Text>(ButomUITransform.FindChild("UserInfo/TextMoney"));
            ButtonStopAuto = Bind<Button>(ButomUITransform.FindChild("ButtonStopAuto"));
            ButtonStartAuto = Bind<Button>(ButomUITransform.FindChild("ButtonStartAuto"));
            ButtonMostBet = Bind<Button>(ButomUITransform.FindChild("ButtonMostBet"));
            ImageCrown = Bind<Image>(ButomUITransform.FindChild("UserInfo/ImageCrown"));
            Transform TopUITransform = transform.FindChild("Root/FrontUI/TopUI");
            ButtonResturn = Bind<Button>(TopUITransform.FindChild("ButtonReturn"));
            ButtonHelp = Bind<Button>(TopUITransform.FindChild("ButtonHelp"));
            TextPond = Bind<Text>(transform.FindChild("Root/FrontUI/MiddleUI/TextPond"));
        }
        /// <summary>
        /// 绑定事件 再GameView 的Awake里执行
        /// BindGameObject 执行之后  init之前    AddEvent
        /// </summary>
        protected override void EventBind()
        {
            base.EventBind();
            // Each listener added here has a matching removal in EventRemove; keep the two lists
            // in step so that no handler is left attached.
            ButtonHelp.onClick.AddListener(ButtonHelpClick);
            ButtonStart.onClick.AddListener(ButtonStartClick);
            ButtonResturn.onClick.AddListener(ButtonReturnClick);
            ButtonStopAuto.onClick.AddListener(ButtonStopAutoClick);
            ButtonStartAuto.onClick.AddListener(ButtonStartAutoClick);
            ButtonMostBet.onClick.AddListener(ButtonMostBetClick);
        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonHelp.onClick.RemoveListener(ButtonHelpClick);
            ButtonStart.onClick.RemoveListener(ButtonStartClick);
            ButtonResturn.onClick.RemoveListener(ButtonReturnClick);
            ButtonStopAuto.onClick.RemoveListener(ButtonStopAutoClick);
            ButtonStartAuto.onClick.RemoveListener(ButtonStartAutoClick);
            ButtonMostBet.onClick.RemoveListener(ButtonMostBetClick);
        }

        /// <summary>
        /// 用来处理今后是事件的初始化
        /// </summary>
        protected override void Init()
        {
            base.Init();
            // Resets the shared state so that a newly opened game starts in Normal with no pending
            // state change.
            HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.GameStates.Normal;
            HNSingleton<GameConfig>.Instance.changeState = false;
            // Requests the game info; OnNotifyUserEnterRoom repeats this request when the room
            // reports an entry for this same game.
            GameLogicTable.Instance.SendGameInfo();
            GameLogicTable.Instance.ToString();
            // The sprite path is a fixed prefix followed by the player's LogoID, e.g. LogoID 3
            // loads Sprites/Logo/logo3.
            ImageUserLogo.sprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/Logo/logo" + GameLogicTable.Instance.myInfo.LogoID);
            TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(GameLogicTable.Instance.myInfo.Money);
            _content = FruitsSlotGameController.Instance.GetContentPage<FruitsSlotGameContent>(ContentEnum.FruitsSlotGameContent);
            TextUserName.text = GameLogicTable.Instance.myInfo.NickName;
            // Bitwise test: the crown shows only when the GameSuperUserAllow bit is set in the
            // user's VIP permission flags, whatever the other bits are.
            if ((GameController.Instance.UserContent.VipPremission & ClientPlat.TablePlay.ToGame.ClientPlat.UserVipPermission.GameSuperUserAllow) == ClientPlat.TablePlay.ToGame.ClientPlat.UserVipPermission.GameSuperUserAllow)
            {
                ImageCrown.enabled = true;
            }
            else
            {
                ImageCrown.enabled = false;
            }
        }
        /// <summary>
        /// Re-requests game info only for an enter-room event whose GameNameID equals the current
        /// room socket's nameId; other event types and other games are ignored.
        /// </summary>
        private void OnNotifyUserEnterRoom(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyUserEnterRoomEvent eve = evt as RoomInterface.NotifyUserEnterRoomEvent;
            if (eve != null)
            {
                if (ClientPlat.RoomSocket.Instance.ConnectDetail.nameId == eve.GameNameID)
                {
                    GameLogicTable.Instance.SendGameInfo();
                }
            }
        }
        /// <summary>
        /// 再次开启场景，不销毁时候执行的代码
        /// </summary>
        private void AddListener()
        {
            // Quit notifications lead to QuitGame, money events refresh the bottom bar, pool
            // events start the count-up, and enter-room events re-request game info.
            AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            AddEventListener(GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);
            AddEventListener(GameEventID.ContentToView_UpdatePond, UpdatePondResultFuc);
            AddEventListener(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        private void RemoveListener()
        {
            RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            RemoveEventListener(GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);
            RemoveEventListener(GameEventID.ContentToView_UpdatePond, UpdatePondResultFuc);
            RemoveEventListener(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
        }

        /// <summary>
        /// 开始按钮执行代码
        /// </summary>
        private void ButtonStartClick()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // Clicks are ignored while the reels spin, while a win animation plays, in the
            // begin-win state, and while free games remain.
            if (HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GameStates.GameStrol || HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GameStates.GameWinAnimation || HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GameStates.GameBeginWin)
            {
                return;
            }
            if (HNSingleton<GameConfig>.Instance.iFreeGames > 0)
            {
                Debug.Log("Free!");
                return;
            }
            // One spin costs the bet multiple times the number of bet lines, e.g. a multiple of 10
            // on 9 lines needs 90. Below that, a three-second popup is shown, and the method then
            // goes on to the spin request on the next line.
            if (HNSingleton<GameConfig>.Instance.iMoney < HNSingleton<GameConfig>.Instance.BetMultiple * HNSingleton<GameConfig>.Instance.BetLineNum)//乘以线数
            {
                PopMessageView.Instance.ShowPopMessage("金币不足，请返回大厅充值！", 3.0f);
            }
            _content.RequstGameBgein();
        }

        /// <summary>
        /// 返回游戏按钮执行代码
        /// </summary>
        private void ButtonReturnClick()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // Opens the shared game settings options, passing null.
            CellInteraction.PopGameSetting.ShowOptions(null);
        }
        private void ButtonMostBetClick()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            _content.RequestMostBet();
        }
        /// <summary>
        /// 帮助面板
        /// </summary>
        private void ButtonHelpClick()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // The help panel is fetched from the controller on each click and then shown.
            HelpPanelView _HelpPanelView = FruitsSlotGameController.Instance.GetViewPage<HelpPanelView>(PageEnum.HelpPanelView);
            _HelpPanelView.ShowPanel();
        }
        /// <summary>
        /// 按钮ButtonStartAuto的执行函数
        /// 自动玩牌
        /// </summary>
        void ButtonStartAutoClick()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // Swaps in the stop-auto button, then inverts IsAuto rather than setting it. This
            // handler and ButtonStopAutoClick each flip the flag, so they must alternate for
            // IsAuto to match the visible button.
            SetButton(false);
            if (HNSingleton<GameConfig>.Instance.iMoney < HNSingleton<GameConfig>.Instance.BetMultiple * HNSingleton<GameConfig>.Instance.BetLineNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足，请返回大厅充值！", 3.0f);
            }
            HNSingleton<GameConfig>.Instance.IsAuto = !HNSingleton<GameConfig>.Instance.IsAuto;
            // While the reels spin or a win animation plays, no spin is requested here; the end of
            // that round checks IsAuto and requests the next spin itself.
            if (HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GameStates.GameStrol || HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GameStates.GameWinAnimation)
            {
                return;
            }
            else
            {
                _content.RequstGameBgein();
            }
        }

        /// <summary>
        /// Resumes auto play one second later when historyAuto is set. RequestMali saves IsAuto
        /// into historyAuto and then clears IsAuto, and ButtonStartAutoClick flips IsAuto back to
        /// true. Invoke finds the method by its name string, so that name must stay as it is.
        /// </summary>
        public void IfAutoOn()
        {
            if (HNSingleton<GameConfig>.Instance.historyAuto)
            {
                Invoke("ButtonStartAutoClick", 1.0f);
            }
            else
            {
                // Ends the round with state 5 and no auto play, the same value the round ends of
                // GamePlayView write.
                HNSingleton<GameConfig>.Instance.GameState = 5;
                HNSingleton<GameConfig>.Instance.changeState = false;
            }
        }
        /// <summary>
        /// 按钮ButtonStopAuto的执行函数
        /// 停止自动玩牌
        /// </summary>
        void ButtonStopAutoClick()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // Shows the start-auto button again and inverts IsAuto; a spin already running still
            // finishes, and its end checks IsAuto before requesting another.
            SetButton(true);
            HNSingleton<GameConfig>.Instance.IsAuto = !HNSingleton<GameConfig>.Instance.IsAuto;
        }
        /// <summary>
        /// 设置自动游戏那个ui
        /// </summary>
        /// <param name="isStart"></param>
        public void SetButton(bool isStart)
        {
            // true shows start-auto and hides stop-auto, and false does the reverse, so exactly
            // one button of the pair is active.
            ButtonStartAuto.gameObject.SetActive(isStart);
            ButtonStopAuto.gameObject.SetActive(!isStart);
        }
        /// <summary>
        ///  用来接收刷新游戏玩家金币数 的回调函数
        /// </summary>
        private void ViewPropertyUserMoneyResultFuc(EventHandleModel.IEvent evt)
        {
            PropertyUserMoneyResult tempData = evt as PropertyUserMoneyResult;
            // Shows the money held in GameConfig, not a value taken from the event, so iMoney must
            // already be updated when this event fires; the logo and name are refreshed at the
            // same time.
            TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(HNSingleton<GameConfig>.Instance.iMoney);
            ImageUserLogo.sprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/Logo/Logo" + GameLogicTable.Instance.myInfo.LogoID);
            TextUserName.text = GameLogicTable.Instance.myInfo.NickName;
        }
        private void UpdatePondResultFuc(EventHandleModel.IEvent evt)
        {
            ContentToViewUpdatePondResult pondResultData = evt as ContentToViewUpdatePondResult;
            // Queues a count-up from FrontPond to CurrentPond and starts the queue only when it is
            // idle, so an update that arrives during a run is simply appended.
            addScore.AddTask(AddScoreFuc, pondResultData.CurrentPond, pondResultData.FrontPond);
            if (!addScore.IsRunning)
            {
                addScore.StartTask();
            }
        }
        /// <summary>
        /// Same queuing as UpdatePondResultFuc, for callers that already hold the two pool values.
        /// </summary>
        public void RefrePond(long CurrentPond, long FrontPond)
        {
            addScore.AddTask(AddScoreFuc, CurrentPond, FrontPond);
            if (!addScore.IsRunning)
            {
                addScore.StartTask();
            }
        }

        /// <summary>
        /// 接收服务器发送的退出游戏回调
        /// </summary>
        /// <param name="evt"></param>
        private void OnQuitGameEvent(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyCallGameQuitEvent eve = evt as RoomInterface.NotifyCallGameQuitEvent;
            // When the event matches this game, it quits with the server's next state; if that
            // check throws, the handler still quits with the event's state.
            try
            {
                if (eve != null && eve.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(eve.NextState);
                }
            }
            catch (Exception)
            {
                QuitGame(eve.NextState);
            }
        }
        private void QuitGame(BLMGameRunState state)
        {
            // Passes DestroyThisGame to the room content as the callback to run once the quit has
            // been processed, together with the next run state.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }

        private void DestroyThisGame()
        {
            // Clears IsFirstTime, then destroys the logic table and the game controller.
            HNSingleton<GameConfig>.Instance.IsFirstTime = false;
            GameLogicTable.Instance.DestroySelf();
            FruitsSlotGameController.Instance.DestroySelf();
        }

        /// <summary>
        /// 显示彩池变化的协程
        /// </summary>
        /// <param name="pondMoney"></param>
        /// <param name="fPond"></param>
        private void AddScoreFuc(long pondMoney, long fPond)
        {
            StartCoroutine(UpdatePondScore(pondMoney, fPond));
        }
        /// <summary>
        /// Counts the pool text from fPond toward pondMoney, rounding the step up so that the
        /// target is reached. Example: from 1000 to 1301 the difference 301 is not a multiple of
        /// 150, so the step is 301/150 + 1 = 3. The text shows 1003, 1006 and so on, and the last
        /// step is clamped to 1301. A difference of zero never enters the loop.
        /// </summary>
        IEnumerator UpdatePondScore(long pondMoney, long fPond)
        {
            long pondShow = fPond;
            long perMoney = 0;
            if ((pondMoney - pondShow) % 150 == 0)
            {
                perMoney = (pondMoney - pondShow) / 150;
            }
            else
            {
                perMoney = (pondMoney - pondShow) / 150 + 1;
            }
            float time = 0.0f;
            while (time <= 3.0f && pondShow != pondMoney)
            {
                pondShow += perMoney;
                if (pondShow > pondMoney)
                {
                    pondShow = pondMoney;
                }
                TextPond.text = pondShow.ToString();
                // time counts steps of 0.02 rather than real elapsed time, so the loop stops after
                // about 150 steps even if the target has not been reached.
                time += 0.02f;
                yield return new WaitForSeconds(0.02f);
            }
        }
        /// <summary>
        /// Hides the Go word image once, then plays the Start state on the start button's Animator,
        /// which must exist on ButtonStart.
        /// </summary>
        public void PlayStartAnim()
        {
            if (ImageGo.enabled)
            {
                ImageGo.enabled = false;
            }
            ButtonStart.GetComponent<Animator>().Play("Start");
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The hub listeners added in Awake are removed only here.
            RemoveListener();
        }
        private void Start()
        {
            // Starts the background music through the static resource Instance, which must already
            // be set by that object's Awake.
            FruitsSlotLocalResourcese.Instance.PlayBGM1();
        }
        private void Update()
        {

        }
        /// <summary>
        /// 自动游戏
        /// </summary>
        void AutoGame()
        {
        }
    }
}
