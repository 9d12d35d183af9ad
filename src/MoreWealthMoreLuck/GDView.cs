/*
 * Drives one game page: it finds the scene's buttons, texts, 25 line objects and 15 animation
 * objects, fills in the player's logo, name and money, and keeps the widgets in step with the
 * game. Data arrives as game events, and each handler copies either a value from the view on
 * _Content or the event's own payload into a widget. Button clicks go out as requests on _Content
 * or _TurnControl. Each frame, Update reads the shared GameConfig singleton and applies the button
 * layout for the current GameState once per change, gated by changeState. Game event listeners
 * live from Awake to OnDestroy, while click handlers are wired only while the page is enabled.
 */
using CellInteraction;
using ClientPlat;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using RoomInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using UserInterface;
namespace MoreWealthMoreLuck
{
    public class GDView : UIPageBase
    {
        // Buttons
        Button ButtonReturn;
        Button ButtonHelp;
        Button ButtonRank;
        Button ButtonBetPlus;
        Button ButtonBetMinus;
        Button ButtonAuto;
        Button ButtonStart;
        Button ButtonStop;
        // Texts
        Text TextCurrentPond;
        Text TextAwardTime;
        Text TextMyName;
        Text TextMyMoney;
        Text TextLine;
        Text TextBetSingle;
        Text TextBetTotal;
        Text TextWinScore;
        Text TextAuto;
        Text TextStart;

        /// <summary>
        /// Filled with 25 entries in GameObjectBind; index i holds the number label of line i+1 and
        /// shares its index with ImageLines.
        /// </summary>
        Text[] TextLinesNumber;
        Text TextFreeCounts;
        // Images
        Image ImageMyLogo;
        Image ImageToggle;
        Transform[] ImageLines;
        Image ImageCrown;

        GameObject[] GoAnimation;
        GameObject GoFreeCounts;

        /// <summary>
        /// Taken from GDController in Init; its view holds every value the display handlers read,
        /// and it is disposed in OnDestroy.
        /// </summary>
        GDContent _Content;
        TurnControl _TurnControl;
        ShowTurnResult _ShowTurnReSult;
        PlayerInfoBar _PlayerInfoBar;

        /// <summary>
        /// Receives pond updates from CVUpdatePond, so each counting animation is started through
        /// this one queue.
        /// </summary>
        AddScoreTaskQuene addScore = new AddScoreTaskQuene();
        void Awake()
        {
            // Forcing Bet with changeState cleared makes the first Update apply the bet layout.
            // GameObjectBind must run before Init, which writes to the bound widgets, and before
            // AddListener, whose handlers use them.
            HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.GoldenDragonState.Bet;
            HNSingleton<GameConfig>.Instance.changeState = false;
            // Asks for the current game info; OnNotifyUserEnterRoom repeats the same request.
            GameLogicTable.Instance.SendGameInfo();
            GameLogicTable.Instance.ToString();
            GameObjectBind();
            Init();
            AddListener();
        }

        void OnNotifyUserEnterRoom(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyUserEnterRoomEvent e = evt as RoomInterface.NotifyUserEnterRoomEvent;
            if (e == null)
                return;
            // Only a room entry for the game this client is connected to triggers a fresh info
            // request; notifications for other games are ignored.
            if (ClientPlat.RoomSocket.Instance.ConnectDetail.nameId == e.GameNameID)
            {
                GameLogicTable.Instance.SendGameInfo();
            }
        }
        protected override void GameObjectBind()
        {
            // Every later lookup is a path below these roots, so the paths must match the scene
            // hierarchy exactly.
            Transform UIFront = this.Bind<Transform>("Root/UIFront");
            Transform UIMiddle = this.Bind<Transform>("Root/UIMiddle");
            Transform UIBehinde = this.Bind<Transform>("Root/UIBehinde");
            Transform panel = this.Bind<Transform>("Root/Panel");
            ButtonReturn = this.Bind<Button>(UIFront.FindChild("Top/ButtonReturn"));
            ButtonHelp = this.Bind<Button>(UIFront.FindChild("Top/ButtonHelp"));
            ButtonRank = this.Bind<Button>(UIFront.FindChild("Top/ButtonRecord"));
            TextCurrentPond = this.Bind<Text>(UIFront.FindChild("Top/CurrentAward/TextCurrentPond"));
            TextAwardTime = this.Bind<Text>(UIFront.FindChild("Top/AwardTime/TextAwardTime"));
            GoFreeCounts = UIFront.FindChild("Top/FreeCounts").gameObject;
            TextFreeCounts = this.Bind<Text>(GoFreeCounts.transform.FindChild("TextFreeCount"));
            _PlayerInfoBar = this.Bind<PlayerInfoBar>(UIFront.FindChild("Middle/PlayerRoot"));
            TextLinesNumber = new Text[25];
            ImageLines = new Transform[25];
            for (int i = 0; i < TextLinesNumber.Length; i++)
            {
                // Scene nodes are numbered from 1, so index i binds node i+1; the shared index
                // lets ShowLine show a line and colour its number together.
                TextLinesNumber[i] = this.Bind<Text>(UIFront.FindChild("Middle/LinesNumber/" + (i + 1).ToString()));
                ImageLines[i] = this.Bind<Transform>(UIFront.FindChild("Middle/Lines/Line" + (i + 1).ToString()));
            }
            ImageMyLogo = this.Bind<Image>(UIFront.FindChild("Buttom/MyInfo/ImageLogo"));
            TextMyName = this.Bind<Text>(UIFront.FindChild("Buttom/MyInfo/TextName"));
            TextMyMoney = this.Bind<Text>(UIFront.FindChild("Buttom/MyInfo/TextMoney"));
            TextLine = this.Bind<Text>(UIFront.FindChild("Buttom/LineInfo/TextLine"));
            TextBetSingle = this.Bind<Text>(UIFront.FindChild("Buttom/SingleBetInfo/TextBetSingle"));
            ButtonBetPlus = this.Bind<Button>(UIFront.FindChild("Buttom/SingleBetInfo/ButtonPlus"));
            ButtonBetMinus = this.Bind<Button>(UIFront.FindChild("Buttom/SingleBetInfo/ButtonMinus"));
            TextBetTotal = this.Bind<Text>(UIFront.FindChild("Buttom/TotalBetInfo/TextTotalBet"));
            TextWinScore = this.Bind<Text>(UIFront.FindChild("Buttom/WinScoreInfo/TextWinScore"));
            ButtonAuto = this.Bind<Button>(UIFront.FindChild("Buttom/ButtonAuto/ImageArea"));
            ImageToggle = this.Bind<Image>(UIFront.FindChild("Buttom/ButtonAuto/Toggle/Background/Checkmark"));
            TextAuto = this.Bind<Text>(UIFront.FindChild("Buttom/ButtonAuto/TextName"));
            ButtonStart = this.Bind<Button>(UIFront.FindChild("Buttom/ButtonStart/ImageArea"));
            ButtonStop = this.Bind<Button>(UIFront.FindChild("Buttom/ButtonStop/ImageArea"));
            TextStart = this.Bind<Text>(UIFront.FindChild("Buttom/ButtonStart/TextName"));
            ImageCrown = this.Bind<Image>(UIFront.FindChild("Buttom/MyInfo/ImageCrown"));
            _TurnControl = this.Bind<TurnControl>(UIMiddle.FindChild("TurnGroup"));
            _ShowTurnReSult = this.Bind<ShowTurnResult>(UIMiddle.FindChild("ResultGroup"));
            GoAnimation = new GameObject[15];
            int n = 0;
            // The outer loop walks three groups and the inner loop steps by three, so the slots
            // fill as Image1, Image4, Image7, Image10, Image13, then Image2, Image5 and so on;
            // slot 5 therefore holds Image2, not Image6.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 15; j += 3)
                {
                    GoAnimation[n] = UIMiddle.FindChild("AnimationGroup/Image" + (i + j + 1).ToString()).gameObject;
                    n++;
                }
            }
        }

        protected override void Init()
        {
            // Runs after binding, so the bound result and turn components exist when they are
            // handed to the shared controller instance here.
            _Content = GDController.Instance.content;
            // 显示组件赋值
            GDController.Instance.showTurnResult = _ShowTurnReSult;
            GDController.Instance.turnControl = _TurnControl;
            // 出始化用户信息及游戏信息
            ImageMyLogo.sprite = UserInfo.UserLogoIconByLogoId((int)(GameLogicTable.Instance.myInfo.LogoID));
            TextMyMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(GameLogicTable.Instance.myInfo.Money);
            TextMyName.text = GameLogicTable.Instance.myInfo.NickName;
            // The crown image is shown only to users who hold the special name permission, and is
            // hidden otherwise.
            if (GameController.Instance.UserContent.RequestPremission(VipPermission.kSpecialShowName))
            {
                ImageCrown.enabled = true;
            }
            else
            {
                ImageCrown.enabled = false;
            }
        }
        /// <summary>
        /// Called from OnEnable and undone by EventRemove in OnDisable, so clicks are wired only
        /// while the page is active, unlike the game events added once in Awake.
        /// </summary>
        protected override void EventBind()
        {
            // 按钮点击事件绑定
            ButtonReturn.onClick.AddListener(ButtonReturnClick);
            ButtonAuto.onClick.AddListener(ButtonAutoStartClick);
            ButtonBetMinus.onClick.AddListener(ButtonBetSingleMinusClick);
            ButtonBetPlus.onClick.AddListener(ButtonBetSinglePlusClick);
            ButtonHelp.onClick.AddListener(ButtonHelpClick);
            ButtonStart.onClick.AddListener(ButtonHandStartClick);
            ButtonRank.onClick.AddListener(ButtonRankClick);
            ButtonStop.onClick.AddListener(ButtonHandStopClick);
        }
        protected override void EventRemove()
        {
            // 取消按钮点击事件绑定
            ButtonReturn.onClick.RemoveListener(ButtonReturnClick);
            ButtonAuto.onClick.RemoveListener(ButtonAutoStartClick);
            ButtonBetMinus.onClick.RemoveListener(ButtonBetSingleMinusClick);
            ButtonBetPlus.onClick.RemoveListener(ButtonBetSinglePlusClick);
            ButtonHelp.onClick.RemoveListener(ButtonHelpClick);
            ButtonStart.onClick.RemoveListener(ButtonHandStartClick);
            ButtonRank.onClick.RemoveListener(ButtonRankClick);
            ButtonStop.onClick.RemoveListener(ButtonHandStopClick);
        }
        /// <summary>
        /// 退出
        /// </summary>
        void ButtonReturnClick()
        {
            PopGameSetting.ShowOptions(null);
        }
        void ButtonHelpClick()
        {
            RichBehaver.PushEvent(new SecondaryHelpPanelkResult());
        }
        /// <summary>
        /// 改变下注值
        /// </summary>
        void ButtonBetSinglePlusClick()
        {
            // While free counts remain, the single bet is locked and a three-second popup explains
            // why.
            if (_Content.view.FreeCounts > 0)
            {
                ShowPop("您拥有免费次数，不能进行加减注操作！", 3.0f);
                return;
            }
            GoldenDragonAudioManager.instance.PlayBetAudio();
            // The button component stays disabled until SVBetSingleResult turns both bet buttons
            // back on, which ignores repeat clicks while a change is pending. Argument 1 asks for
            // an increase and 0 for a decrease.
            ButtonBetPlus.enabled = false;
            _Content.RequestAddSingleBet(1);
        }
        void ButtonBetSingleMinusClick()
        {
            if (_Content.view.FreeCounts > 0)
            {
                ShowPop("您拥有免费次数，不能进行加减注操作！", 3.0f);
                return;
            }
            GoldenDragonAudioManager.instance.PlayBetAudio();
            ButtonBetMinus.enabled = false;
            _Content.RequestAddSingleBet(0);
        }
        /// <summary>
        /// 自动开始
        /// </summary>
        void ButtonAutoStartClick()
        {
            // The click is ignored without a message when the auto permission is missing.
            if (!GameController.Instance.UserContent.CheckPremission(VipPermission.kEnableAuto))
            {
                return;
            }
            // The shared flag is flipped first, then Auto plays the click sound and syncs the
            // checkmark with the new value.
            HNSingleton<GameConfig>.Instance.IsAuto = !HNSingleton<GameConfig>.Instance.IsAuto;
            Auto(HNSingleton<GameConfig>.Instance.IsAuto);
            if (HNSingleton<GameConfig>.Instance.IsAuto)
            {
                // Turning auto on starts a game at once, unless the state is Marquee or Result.
                if (HNSingleton<GameConfig>.Instance.GameState != (int)GameConfig.GoldenDragonState.Marquee && HNSingleton<GameConfig>.Instance.GameState != (int)GameConfig.GoldenDragonState.Result)
                {
                    _Content.BeginGame();
                }
                // The coin check runs after BeginGame and only shows a message; it does not undo a
                // start made above.
                if (HNSingleton<GameConfig>.Instance.iMoney < HNSingleton<GameConfig>.Instance.BetNum)
                {
                    PopMessageView.Instance.ShowPopMessage("金币不足,请返回大厅充值!", 3.0f);
                    return;
                }
            }
        }
        /// <summary>
        /// 用户手动点击开始
        /// </summary>
        public void ButtonHandStartClick()
        {
            _Content.BeginGame();
        }
        /// <summary>
        /// 用户手动点击立即停止
        /// </summary>
        public void ButtonHandStopClick()
        {
            // Shows the start button and hides the stop button, then asks the turn control to
            // stop.
            SetStop(true);
            _TurnControl.StopTurn();
        }
        void ButtonRankClick()
        {
            RichBehaver.PushEvent(new SecondaryRankPanelkResult());
        }
        /// <summary>
        /// 界面组件事件绑定
        /// </summary>
        void AddListener()
        {
            // Registered once in Awake and removed only in OnDestroy, so these handlers keep
            // receiving events while the page is disabled.
            AddListenEvent(GameEventID.ScreenView_FrontPond, SVFrontPondResult);
            AddListenEvent(GameEventID.ScreenView_AwardTime, SVAwardTimeResult);
            AddListenEvent(GameEventID.ScreenView_BetSingleRate, SVBetSingleResult);
            AddListenEvent(GameEventID.ScreenView_BetTotalRate, SVBetTotalResult);
            AddListenEvent(GameEventID.ScreenView_CurrentPond, SVCurrentPondResult);
            AddListenEvent(GameEventID.ScreenView_Lines, SVLineResult);
            AddListenEvent(GameEventID.ScreenView_UserScore, SVMyMoneyResult);
            AddListenEvent(GameEventID.ScreenView_WinScore, SVWinScoreResult);
            AddListenEvent(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            AddListenEvent(GameEventID.CVAddPlayer, CVAddPlayerResult);
            AddListenEvent(GameEventID.CVLines, CVLinesShowResult);
            AddListenEvent(GameEventID.CVUpdatePond, CVUpdatePond);
            AddListenEvent(GameEventID.CVWinPosAnim, CVWinPosResult);
            AddListenEvent(GameEventID.ScreenView_FreeCounts, SVFreeCountsResult);
            AddListenEvent(GameEventID.CVRemovePlayer, CVRemovePlayerInfoResult);
            AddListenEvent(GameEventID.CVUpdateUserMoney, CVUpdateUserMoney);
            AddListenEvent(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
        }
        /// <summary>
        /// 界面组件事件移除
        /// </summary>
        void RemoveListener()
        {
            RemoveListenEvent(GameEventID.ScreenView_FrontPond, SVFrontPondResult);
            RemoveListenEvent(GameEventID.ScreenView_AwardTime, SVAwardTimeResult);
            RemoveListenEvent(GameEventID.ScreenView_BetSingleRate, SVBetSingleResult);
            RemoveListenEvent(GameEventID.ScreenView_BetTotalRate, SVBetTotalResult);
            RemoveListenEvent(GameEventID.ScreenView_CurrentPond, SVCurrentPondResult);
            RemoveListenEvent(GameEventID.ScreenView_Lines, SVLineResult);
            RemoveListenEvent(GameEventID.ScreenView_UserScore, SVMyMoneyResult);
            RemoveListenEvent(GameEventID.ScreenView_WinScore, SVWinScoreResult);
            RemoveListenEvent(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);

            RemoveListenEvent(GameEventID.CVAddPlayer, CVAddPlayerResult);
            RemoveListenEvent(GameEventID.CVLines, CVLinesShowResult);
            RemoveListenEvent(GameEventID.CVUpdatePond, CVUpdatePond);
            RemoveListenEvent(GameEventID.CVWinPosAnim, CVWinPosResult);
            RemoveListenEvent(GameEventID.ScreenView_FreeCounts, SVFreeCountsResult);
            RemoveListenEvent(GameEventID.CVRemovePlayer, CVRemovePlayerInfoResult);
            RemoveListenEvent(GameEventID.CVUpdateUserMoney, CVUpdateUserMoney);
            RemoveListenEvent(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
        }

        void SVFrontPondResult(EventHandleModel.IEvent evt)
        {

        }
        void SVCurrentPondResult(EventHandleModel.IEvent evt)
        {
            // Shows the raw pond number; the counting animation in UpdatePondScore writes to the
            // same text.
            TextCurrentPond.text = _Content.view.CurrentPond.ToString();
        }
        void SVAwardTimeResult(EventHandleModel.IEvent evt)
        {
            TextAwardTime.text =_Content.view.AwardTime;
        }
        void SVMyMoneyResult(EventHandleModel.IEvent evt)
        {
            TextMyMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(_Content.view.UserMoney);
        }
        void SVLineResult(EventHandleModel.IEvent evt)
        {
        }        
        void SVBetSingleResult(EventHandleModel.IEvent evt)
        {
            // This event marks a finished bet change, so both bet buttons locked by the click
            // handlers are turned back on before the new rate is shown.
            ButtonBetMinus.enabled = true;
            ButtonBetPlus.enabled = true;
            TextBetSingle.text = _Content.view.BetSingleRate.ToString();
        }
        void SVBetTotalResult(EventHandleModel.IEvent evt)
        {
            TextBetTotal.text = _Content.view.BetTotalRate.ToString();
        }
        void SVWinScoreResult(EventHandleModel.IEvent evt)
        {
            TextWinScore.text = _Content.view.WinScore.ToString();
        }
        void SVFreeCountsResult(EventHandleModel.IEvent evt)
        {
            // A negative count resets the total and hides the panel. Zero or more shows remaining
            // over total, so a count of 3 with a total of 10 reads 3/10.
            if (_Content.view.FreeCounts < 0)
            {
                _Content.view.TotalFreeCounts = 0;
                GoFreeCounts.SetActive(false);
            }
            else
            {
                if (!GoFreeCounts.activeSelf)
                {
                    GoFreeCounts.SetActive(true);
                }
                TextFreeCounts.text = _Content.view.FreeCounts.ToString()+ "/" + _Content.view.TotalFreeCounts;
            }
        }

        void CVAddPlayerResult(EventHandleModel.IEvent evt)
        {
            // These player bar handlers use only the event payload and never read _Content.
            CVAddPlayerResult result = evt as CVAddPlayerResult;
            _PlayerInfoBar.AddPlayer(result.data);
        }
        void CVRemovePlayerInfoResult(EventHandleModel.IEvent evt)
        {
            CVRemovePlayerResult result = evt as CVRemovePlayerResult;
            _PlayerInfoBar.RemovePlayer(result.data);
        }
        void CVUpdateUserMoney(EventHandleModel.IEvent evt)
        {
            CVUpdateUserMoneyResult result = evt as CVUpdateUserMoneyResult;
            _PlayerInfoBar.UpDateMoney(result.userID, result.data, result.balanceMoney);
        }
        void CVLinesShowResult(EventHandleModel.IEvent evt)
        {
            CVLinesResult result = evt as CVLinesResult;
            // With IsShowLines set, the payload's Lines decide each line; without it, every line
            // and every win animation is cleared.
            if (result.IsShowLines)
            {
                ShowLine(result.IsShowLines, result.Lines);
            }
            else
            {
                ShowLine(result.IsShowLines);
            }
        }
        void CVUpdatePond(EventHandleModel.IEvent evt)
        {
            CVUpdatePondResult result = evt as CVUpdatePondResult;
            // Each update is queued with its target and its starting value, and the queue is
            // started only when it reports that it is not running, so it is never started twice.
            addScore.AddTask(AddScoreFuc, result.currentPond, result.frontPond);
            if (!addScore.IsRunning)
            {
                addScore.StartTask();
            }
        }
        void CVWinPosResult(EventHandleModel.IEvent evt)
        {
            CVWinPosAnimResult result = evt as CVWinPosAnimResult;
            // winPos is read with the same index as GoAnimation, so an entry of 1 lights the slot
            // in the order set up in GameObjectBind.
            for (int i = 0; i < GoAnimation.Length; i++)
            {
                if (result.winPos[i] == 1)
                {
                    GoAnimation[i].SetActive(true);
                }
                else
                {
                    GoAnimation[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// 是否停止
        /// </summary>
        /// <param name="isStop"></param>
        public void SetStop(bool isStop)
        {
            // Start and Stop live on separate parents that are toggled opposite each other; true
            // shows Start and hides Stop.
            ButtonStart.transform.parent.gameObject.SetActive(isStop);
            ButtonStop.transform.parent.gameObject.SetActive(!isStop);
        }
        /// <summary>
        /// 自动开始
        /// </summary>
        /// <param name="isAuto"></param>
        public void Auto(bool isAuto)
        {
            GoldenDragonAudioManager.instance.PlayClickAudio();
            SetAutoCheck(isAuto);
        }
        void SetAutoCheck(bool isAuto)
        {
            // Only the checkmark image shows the auto state; the toggle component itself is never
            // set.
            ImageToggle.enabled = isAuto;
        }
        void HideAnimationGo()
        {
            for (int i = 0; i < GoAnimation.Length; i++)
            {
                if (GoAnimation[i].activeSelf)
                {
                    GoAnimation[i].SetActive(false);
                }
            }
        }
        void OnQuitGameEvent(EventHandleModel.IEvent evt)
        {
            NotifyCallGameQuitEvent e = evt as NotifyCallGameQuitEvent;
            try
            {
                // Only a quit for the connected game is acted on. An exception thrown during the
                // check still leads to QuitGame with the event's NextState.
                if (e != null && e.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(e.NextState);

                }
            }
            catch (Exception)
            {
                QuitGame(e.NextState);
            }
        }
        void QuitGame(BLMGameRunState state)
        {
            // DestroyThisGame is passed as the callback for the room's quit flow, and it tears
            // down the logic table.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);

        }
        void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
        }
        void ShowLine(bool isShow,int[] lines)
        {
            if (isShow)
            {
                // Index i of lines matches ImageLines and TextLinesNumber, so lines may hold at
                // most 25 entries. A nonzero entry shows the line and turns its number green; zero
                // hides the line and restores the orange-brown colour.
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i] != 0)
                    {
                        ImageLines[i].gameObject.SetActive(true);
                        TextLinesNumber[i].color = new Color(79f / 255f, 248f / 255f, 66f / 255f);
                    }
                    else
                    {
                        ImageLines[i].gameObject.SetActive(false);
                        TextLinesNumber[i].color = new Color(191f / 255f, 120f / 255f, 42f / 255f);
                    }
                }
            }
        }

        /// <summary>
        /// 关闭中奖线
        /// </summary>
        /// <param name="isShow"></param>
        void ShowLine(bool isShow)
        {
            // Hides the win animations too, then resets all 25 lines to hidden with the default
            // number colour.
            if (!isShow)
            {
                HideAnimationGo();
                for (int i = 0; i < ImageLines.Length; i++)
                {
                    ImageLines[i].gameObject.SetActive(false);
                    TextLinesNumber[i].color = new Color(191f / 255f, 120f / 255f, 42f / 255f);
                
                }
            }
        }
        protected override void OnEnable()
        {
            EventBind();
        }
        protected override void OnDisable()
        {
            EventRemove();
        }
        void OnDestroy()
        {
            // Disposes the content before unhooking the game events.
            _Content.Dispose();
            RemoveListener();
        }
        private void AddScoreFuc(long pondMoney, long fPond)
        {
            StartCoroutine(UpdatePondScore(pondMoney, fPond));
        }
        IEnumerator UpdatePondScore(long pondMoney, long fPond)
        {
            // Counting starts from the earlier pond value and runs toward the new one.
            long pondShow = fPond;
            long perMoney = 0;
            // The step is the gap divided into 150 parts and rounded up. From 700 to 1000 the gap
            // of 300 divides evenly, giving a step of 2, while from 700 to 1001 the gap of 301
            // gives 301 / 150 = 2, plus 1, for a step of 3.
            if ((pondMoney - pondShow) % 150 == 0)
            {
                perMoney = (pondMoney - pondShow) / 150;
            }
            else
            {
                perMoney = (pondMoney - pondShow) / 150 + 1;
            }
            float time = 0;
            // The loop ends at the target or after about three seconds of 0.02-second ticks. For a
            // positive gap, the rounded-up step reaches the target within 150 ticks, and the clamp
            // stops overshoot, so 700 to 1001 by threes ends at 1001 on the 101st tick instead of
            // 1003.
            while (time <= 3 && pondShow != pondMoney)
            {
                pondShow += perMoney;
                if (pondShow > pondMoney)
                {
                    pondShow = pondMoney;
                }
                TextCurrentPond.text = pondShow.ToString();
                time += 0.02f;
                yield return new WaitForSeconds(0.02f);
            }
        }

        /// <summary>
        /// 改变状态
        /// 切换到下注状态
        /// </summary>
        public void ChangeToBet()
        {
            // The bet layout makes all four controls usable again.
            ButtonBetMinus.interactable = true;
            ButtonBetPlus.interactable = true;
            ButtonStart.interactable = true;
            ButtonAuto.interactable = true;
            HNSingleton<GameConfig>.Instance.changeState = true;
        }
        /// <summary>
        /// 切换到跑马灯状态
        /// </summary>
        public void ChangeToMarquee()
        {
            // ButtonAuto is left as it was, so auto can still be switched off during Marquee.
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            ButtonStart.interactable = false;
            HNSingleton<GameConfig>.Instance.changeState = true;
        }
        /// <summary>
        /// 切换到结果状态
        /// </summary>
        public void ChangeToResult()
        {
            // Bet and auto stay usable, but start is blocked until a later state turns it on.
            ButtonBetPlus.interactable = true;
            ButtonBetMinus.interactable = true;
            ButtonStart.interactable = false;
            ButtonAuto.interactable = true;
            HNSingleton<GameConfig>.Instance.changeState = true;
        }
        /// <summary>
        /// 切换到猜大小状态
        /// </summary>
        public void ChangeToBigOrSmall()
        {
            // No buttons change here; this only marks the state as applied, so the previous layout
            // stays in place.
            HNSingleton<GameConfig>.Instance.changeState = true;
        }
        /// <summary>
        /// 切换到空闲状态
        /// </summary>
        public void ChangeToFinish()
        {
            // ButtonAuto is not touched, so it keeps whatever the earlier state left.
            ButtonStart.interactable = true;
            ButtonStart.interactable = true;
            ButtonBetPlus.interactable = true;
            ButtonBetMinus.interactable = true;
            HNSingleton<GameConfig>.Instance.changeState = true;
        }

        void Update()
        {
            // Each state applies its button layout once per change: the handler sets changeState,
            // and the flag must be cleared elsewhere before the next state's layout is applied.
            // Awake clears it so the first frame applies the Bet layout.
            if (HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GoldenDragonState.Bet && !HNSingleton<GameConfig>.Instance.changeState)
            {
                ChangeToBet();
            }
            // Each state is tested separately every frame, but GameState holds one value, so at
            // most one layout is applied per frame.
            if (HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GoldenDragonState.Marquee && !HNSingleton<GameConfig>.Instance.changeState)
            {
                ChangeToMarquee();
            }
            if (HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GoldenDragonState.Result && !HNSingleton<GameConfig>.Instance.changeState)
            {
                ChangeToResult();
            }
            if (HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GoldenDragonState.BigOrSmall && !HNSingleton<GameConfig>.Instance.changeState)
            {
                ChangeToBigOrSmall();
            }
            // Finish uses the finish layout, which re-enables start and the bet buttons.
            if (HNSingleton<GameConfig>.Instance.GameState == (int)GameConfig.GoldenDragonState.Finish && !HNSingleton<GameConfig>.Instance.changeState)
            {
                ChangeToFinish();
            }
        }
    }
}
