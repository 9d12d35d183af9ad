/*
 * Runs the main slot screen. It binds the top and bottom UI and fills the player's logo, name and
 * money at Init. Button clicks become spin requests on FiveBlessingGameContent, or open the winner
 * panel, the help panel, the GamePlayView stop action or the settings popup. Pond changes, from a
 * content event or a direct RefrePond call, are queued in addScore and animated as a count-up in
 * TextPond. Game state lives in HNSingleton<GameConfig>, whose GameState this view sets and reads
 * to block clicks. A quit notice for this game leads to DestroyThisGame, which tears down the
 * logic table and controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.EventSystems;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Tools;
using CellInteraction;
using RoomInterface;
namespace FiveBlessing
{
    public class FiveBlessingGameView : ViewBase
    {

        Image ImageUserLogo;
        Text TextUserName;
        Text TextUserMoney;
        public Button ButtonStart;
        public Button ButtonStop;
        Button ButtonResturn;
        Button ButtonHelp;
        Button ButtonAuto;
        Button ButtonCaijinPanel;
        Text TextPond;
        FiveBlessingGameContent _content;
        Image ImageCrown;
        AddScoreTaskQuene addScore = new AddScoreTaskQuene();//彩金增加队列
        GamePlayView _gamePlayView;
        Image ImageGou;
        protected override void Awake()
        {
            base.Awake();
            UtilsTool.ScreenAspect(transform);
            // Server event listeners are added in Awake and removed in OnDestroy, so they stay
            // active through OnDisable, while button listeners go through EventBind and
            // EventRemove.
            AddListener();
        }
        protected override void BindGameObject()
        {
            base.BindGameObject();
            Transform frontUI = transform.FindChild("Root/FrontUI/ButtomUI");
            ImageUserLogo = Bind<Image>(frontUI.FindChild("UserInfo/ImageLogo"));
            TextUserName = Bind<Text>(frontUI.FindChild("UserInfo/TextName"));
            TextUserMoney = Bind<Text>(frontUI.FindChild("UserInfo/TextMoney"));
            ImageGou= Bind<Image>(frontUI.FindChild("ButtonAuto/Image"));
            ButtonStart = Bind<Button>(frontUI.FindChild("ButtonStart"));
            ButtonStop = Bind<Button>(frontUI.FindChild("ButtonStop"));
            ButtonAuto = Bind<Button>(frontUI.FindChild("ButtonAuto"));
            ImageCrown = Bind<Image>(frontUI.FindChild("UserInfo/ImageCrown"));
            Transform topUI = transform.FindChild("Root/FrontUI/TopUI");
            ButtonResturn = Bind<Button>(topUI.FindChild("ButtonReturn"));
            ButtonHelp = Bind<Button>(topUI.FindChild("ButtonHelp"));
            ButtonCaijinPanel = Bind<Button>(topUI.FindChild("ButtonCaijinPanel"));
            TextPond = Bind<Text>(topUI.FindChild("TextPond"));
        }

        protected override void EventBind()
        {
            base.EventBind();
            ButtonHelp.onClick.AddListener(ButtonHelpClick);
            ButtonStart.onClick.AddListener(ButtonStartClick);
            ButtonResturn.onClick.AddListener(ButtonReturnClick);
            ButtonStop.onClick.AddListener(ButtonStopClick);
            ButtonAuto.onClick.AddListener(ButtonAutoClick);
            ButtonCaijinPanel.onClick.AddListener(ButtonCaijinPanelClick);
        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonHelp.onClick.RemoveListener(ButtonHelpClick);
            ButtonStart.onClick.RemoveListener(ButtonStartClick);
            ButtonResturn.onClick.RemoveListener(ButtonReturnClick);
            ButtonStop.onClick.RemoveListener(ButtonStopClick);
            ButtonAuto.onClick.RemoveListener(ButtonAutoClick);
            ButtonCaijinPanel.onClick.RemoveListener(ButtonCaijinPanelClick);

        }
        protected override void Init()
        {
            base.Init();
            // GameState 2 is not among the states that block the buttons (1, 3 and 4 for Start; 3
            // and 4 for Auto), so a spin can be requested right after entry.
            HNSingleton<GameConfig>.Instance.GameState = 2;
            HNSingleton<GameConfig>.Instance.changeState = false;
            GameLogicTable.Instance.SendGameInfo();
            GameLogicTable.Instance.ToString();
            // The logo is loaded by a path built from LogoID, for example Sprites/Logo/logo3 for
            // LogoID 3. The money-event handler uses UserLogoIconByLogoId instead.
            ImageUserLogo.sprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/Logo/logo" + GameLogicTable.Instance.myInfo.LogoID);
            TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(GameLogicTable.Instance.myInfo.Money);
            // _content must be set here before any Start or Auto click, since both call
            // RequstGameBgein on it.
            _content = FiveBlessingGameController.Instance.GetContentPage<FiveBlessingGameContent>(ContentEnum.FiveBlessingGameContent);
            TextUserName.text = GameLogicTable.Instance.myInfo.NickName;
            // Bit 2 of VipPremission decides the crown: for 6 (binary 110) it is set, for 5 (101)
            // it is not.
            if ((GameController.Instance.UserContent.VipPremission & 2) == 2)
            {
                ImageCrown.enabled = true;
            }
            else
            {
                ImageCrown.enabled = false;
            }
        }
        private void AddListener()
        {
            AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            AddEventListener(GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);
            AddEventListener(GameEventID.ContentToView_UpdatePond, UpdatePondResultFuc);
        }
        private void RemoveListener()
        {
            RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            RemoveEventListener(GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);
            RemoveEventListener(GameEventID.ContentToView_UpdatePond, UpdatePondResultFuc);
        }
        private void ButtonStartClick()
        {
            // IsCanClick is cleared before the state check, so even an ignored press clears it.
            HNSingleton<GameConfig>.Instance.IsCanClick = false;
            FiveBlessingLocalResourcese.Instance.PlayButton();
            if (HNSingleton<GameConfig>.Instance.GameState == 3 || HNSingleton<GameConfig>.Instance.GameState == 4||HNSingleton<GameConfig>.Instance.GameState == 1)
            {
                return;
            }
            // The required stake is BetMultiple × BetLineNum; for example, 10 × 25 needs at least
            // 250 in iMoney.
            if (HNSingleton<GameConfig>.Instance.iMoney < HNSingleton<GameConfig>.Instance.BetMultiple * HNSingleton<GameConfig>.Instance.BetLineNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足，请返回大厅充值！", 3);
            }
                int requestState = 0;
                _content.RequstGameBgein(requestState);
        }
        private void ButtonReturnClick()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            CellInteraction.PopGameSetting.ShowOptions(null);
        }
        private void ButtonCaijinPanelClick()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            // CaiJingPanel.ShowPanel sends the rank request and shows the panel; rows arrive later
            // through that panel's own event listener.
            CaiJingPanel caiJingPanel = FiveBlessingGameController.Instance.GetViewPage<CaiJingPanel>(PageEnum.CaiJingPanel);
            caiJingPanel.ShowPanel();
        }
        private void ButtonHelpClick()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            HelpPanelView helpPanelView = FiveBlessingGameController.Instance.GetViewPage<HelpPanelView>(PageEnum.HelpPanelView);
            helpPanelView.ShowPanel();
        }

        private void ButtonAutoClick()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            if (HNSingleton<GameConfig>.Instance.iMoney < HNSingleton<GameConfig>.Instance.BetMultiple * HNSingleton<GameConfig>.Instance.BetLineNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足，请返回大厅充值！", 3);
            }
            // Auto mode toggles even when the game is busy; the start request is sent only when
            // auto is switched on outside states 3 and 4.
            HNSingleton<GameConfig>.Instance.IsAuto = !HNSingleton<GameConfig>.Instance.IsAuto;
            ImageGou.enabled = HNSingleton<GameConfig>.Instance.IsAuto;
            if (!HNSingleton<GameConfig>.Instance.IsAuto || HNSingleton<GameConfig>.Instance.GameState == 3 || HNSingleton<GameConfig>.Instance.GameState == 4)
            {
                return;
            }
            int requestState = 0;
            _content.RequstGameBgein(requestState);
        }

        void ButtonStopClick()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            // Start is shown and Stop hidden before the reels are told to stop. The GamePlayView
            // lookup is cached after its first success.
            SetButton(true);
            if (_gamePlayView == null)
            {
                _gamePlayView = FiveBlessingGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
            }
            _gamePlayView.StopTurn();
        }


        /// <summary>
        /// Exactly one of the two buttons is visible at a time.
        /// </summary>
        public void SetButton(bool isStart)
        {
            ButtonStart.gameObject.SetActive(isStart);
            ButtonStop.gameObject.SetActive(!isStart);
        }

        /// <summary>
        /// 用户金钱变化
        /// </summary>
        /// <param name="evt"></param>
        private void ViewPropertyUserMoneyResultFuc(EventHandleModel.IEvent evt)
        {
            var viewPropertyUserMoneyResult = evt as PropertyUserMoneyResult;
            // The displayed money comes from GameConfig.iMoney, so that value has to be updated
            // before this event is raised.
            TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(HNSingleton<GameConfig>.Instance.iMoney);
            ImageUserLogo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId((int)GameLogicTable.Instance.myInfo.LogoID);
            TextUserName.text = GameLogicTable.Instance.myInfo.NickName;
        }

        private void UpdatePondResultFuc(EventHandleModel.IEvent evt)
        {
            var resultMsg = evt as ContentToViewUpdatePondResult;

            // Both pond paths share the addScore queue. It is started only when it is not already
            // running, so an update that arrives during a run is just enqueued.
            addScore.AddTask(AddScoreFuc, resultMsg.CurrentPond, resultMsg.FrontPond);
            if (!addScore.IsRunning)
                addScore.StartTask();
        }

        public void RefrePond(long CurrentPond, long FrontPond)
        {
            addScore.AddTask(AddScoreFuc, CurrentPond, FrontPond);
            if (!addScore.IsRunning)
                addScore.StartTask();
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name="evt"></param>
        private void OnQuitGameEvent(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyCallGameQuitEvent e = evt as RoomInterface.NotifyCallGameQuitEvent;
            try
            {
                // Only a quit aimed at the currently connected game triggers QuitGame; if this
                // check throws, the quit goes ahead anyway.
                if (e != null && e.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(e.NextState);
                }
            }
            catch (System.Exception)
            {
                QuitGame(e.NextState);
            }
        }

        private void QuitGame(BLMGameRunState state)
        {
            // DestroyThisGame is passed as the callback for the room content, so teardown does not
            // happen inside this call.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }

        private void DestroyThisGame()
        {
            // Clearing IsFirstTime makes the next Game_agree message apply the server's bet
            // multiple again. The logic table is destroyed before the controller.
            HNSingleton<GameConfig>.Instance.IsFirstTime = false;
            GameLogicTable.Instance.DestroySelf();
            FiveBlessingGameController.Instance.DestroySelf();
        }

        /// <summary>
        /// 增加积分
        /// </summary>
        /// <param name="pondMoney"></param>
        /// <param name="fPond"></param>
        void AddScoreFuc(long pondMoney, long fPond)
        {
            StartCoroutine(UpdatePondScore(pondMoney, fPond));
        }
        IEnumerator UpdatePondScore(long pondMoney, long fPond)
        {
            // Counts TextPond up from fPond to pondMoney in at most 150 steps of 0.02 s, about 3 s
            // in total. The step is the difference divided by 150, rounded up. From 1000 to 1300
            // the step is 2 and takes 150 steps; to 1301 it is 3 and takes 101 steps, the last one
            // clamped. A lower new value is shown at once, and an equal one leaves the text
            // unchanged.
            long pondShow = fPond;
            if (pondMoney < pondShow)
            {
                TextPond.text = pondMoney.ToString();
                yield break;
            }
            long perMoney = 0;
            if ((pondMoney - pondShow) % 150 == 0)
            {
                perMoney = (pondMoney - pondShow) / 150;
            }
            else
            {
                perMoney = (pondMoney - pondShow) / 150 + 1;
            }

            float time = 0;
            // The time counter adds 0.02 per step rather than reading the clock, so it caps the
            // loop at about 150 iterations even if frames run late.
            while (time <= 3 && pondShow != pondMoney)
            {
                pondShow += perMoney;
                if (pondShow > pondMoney)
                    pondShow = pondMoney;
                TextPond.text = pondShow.ToString();
                time += 0.02f;
                yield return new WaitForSeconds(0.02f);
            }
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
            RemoveListener();
        }

        void Start()
        {
            FiveBlessingLocalResourcese.Instance.PlayBGM1();
        }

        void Update()
        {
            // While isDown holds, AutoGame fires once each time more than AutoTriggerDelay seconds
            // have passed since lastIsDownTime. The stamp is reset after each firing.
            if (HNSingleton<GameConfig>.Instance.isDown && Time.time - HNSingleton<GameConfig>.Instance.lastIsDownTime > HNSingleton<GameConfig>.Instance.AutoTriggerDelay)
            {
                AutoGame();
                HNSingleton<GameConfig>.Instance.lastIsDownTime = Time.time;
            }
        }

        void AutoGame()
        {
        }
    }
}
