/*
 * Drives the main game screen. It binds the top and bottom buttons, starts a round through
 * JewelsMazeContent when Start is pressed or auto play is switched on, and tears the game down
 * when the hall asks to quit. Button listeners are attached in EventBind and detached in
 * EventRemove, while the quit listener lives from Awake until OnDestroy. Round state is shared
 * with other views through GameConfig's GameState, IsAuto and Notes.
 */
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;
using Tools;
using HallEvent;
using RoomInterface;
using ClientPlat;

namespace JMGame
{
    public class JewelsMazeView : ViewBase
    {
        /// <summary>
        /// Looked up from the controller in Init; both the Start and Auto handlers send their begin
        /// request through it.
        /// </summary>
        private JewelsMazeContent _Content;

        private Button ButtonReturn;
        private Button ButtonHelp;

        private Button ButtonAuto;
        private Button ButtonStart;

        private Image ImageTick;

        protected override void Awake()
        {
            base.Awake();
            AddEventListener();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            // All buttons sit under Root/FrontUI. ImageTick is found under ButtonAuto, so
            // ButtonAuto must be bound first.
            Transform front = this.transform.FindChild("Root/FrontUI");
            ButtonHelp = Bind<Button>(front.FindChild("TopUI/ButtonHelp"));
            ButtonReturn = Bind<Button>(front.FindChild("TopUI/ButtonReturn"));
            ButtonAuto = Bind<Button>(front.FindChild("ButtomUI/ButtonAuto"));
            ImageTick = Bind<Image>(ButtonAuto.transform.FindChild("Image"));
            ButtonStart = Bind<Button>(front.FindChild("ButtomUI/ButtonStart"));
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonReturn.onClick.RemoveListener(ButtonReturnClick);
            ButtonHelp.onClick.RemoveListener(ButtonHelpClick);
            ButtonAuto.onClick.RemoveListener(ButtonAutoClick);
            ButtonStart.onClick.RemoveListener(ButtonPlayClick);
        }

        protected override void EventBind()
        {
            base.EventBind();
            ButtonReturn.onClick.AddListener(ButtonReturnClick);
            ButtonHelp.onClick.AddListener(ButtonHelpClick);
            ButtonAuto.onClick.AddListener(ButtonAutoClick);
            ButtonStart.onClick.AddListener(ButtonPlayClick);
        }

        protected override void Init()
        {
            base.Init();
            // Entering the screen resets the round to state 2, one of the two states in which
            // switching auto on begins a round. It then calls SendGameInfo on the logic table.
            HNSingleton<GameConfig>.Instance.GameState = 2;
            HNSingleton<GameConfig>.Instance.ChangeState = false;
            GameLogicTable.Instance.SendGameInfo();
            GameLogicTable.Instance.ToString();
            // If the controller is gone, the exception is only logged and _Content stays null.
            try
            {
                _Content = JMGameController.Instance.GetContentPage(ContentEnum.JewelsMazeContent) as JewelsMazeContent;
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("JMGameController is null!");
            }
        }

        protected override void Regist()
        {
            base.Regist();
        }

        private void AddEventListener()
        {
            AddEventListener(HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
        }

        private void RemoveEventListener()
        {
            RemoveEventListener(HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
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
            RemoveEventListener();
        }

        private void ButtonReturnClick()
        {
            LocalResourcesManager.Instance.PlayButtonAudio();
            CellInteraction.PopGameSetting.ShowOptions(null);
        }

        private void ButtonHelpClick()
        {
            LocalResourcesManager.Instance.PlayButtonAudio();
            // Any exception, such as a missing help page, is only logged.
            try
            {
                HelpPanelView helpPanelView = JMGameController.Instance.GetViewPage(PageEnum.HelpPanelView) as HelpPanelView;
                helpPanelView.ShowPanel();
            }
            catch (System.Exception)
            {
                Debug.Log("helpPanelView Is NUll!");
            }
        }

        /// <summary>
        /// Toggling auto on while idle (state 2) or after a win banner (state 5) starts a round
        /// right away. Toggling it off sends no begin request.
        /// </summary>
        private void ButtonAutoClick()
        {
            LocalResourcesManager.Instance.PlayButtonAudio();
            HNSingleton<GameConfig>.Instance.IsAuto = !HNSingleton<GameConfig>.Instance.IsAuto;
            // The tick image mirrors the new IsAuto value.
            if (HNSingleton<GameConfig>.Instance.IsAuto)
            {
                ImageTick.enabled = true;
            }
            else
            {
                ImageTick.enabled = false;
            }
            if (HNSingleton<GameConfig>.Instance.IsAuto && (HNSingleton<GameConfig>.Instance.GameState == 2|| HNSingleton<GameConfig>.Instance.GameState == 5))
            {
                _Content.RequestGameBegin(HNSingleton<GameConfig>.Instance.Notes);
            }
        }

        /// <summary>
        /// Unlike the Auto button, this sends the begin request without checking GameState; whether
        /// the button can be pressed is set through ButtonStateChange.
        /// </summary>
        private void ButtonPlayClick()
        {
            LocalResourcesManager.Instance.PlayButtonAudio();
            _Content.RequestGameBegin(HNSingleton<GameConfig>.Instance.Notes);
        }

        /// <summary>
        /// Enables or disables Start and Auto independently; it does not change IsAuto.
        /// </summary>
        public void ButtonStateChange(bool start,bool auto)
        {
            ButtonStart.interactable = start;
            ButtonAuto.interactable = auto;
        }

        private void OnQuitGameEvent(IEvent evt)
        {
            NotifyCallGameQuitEvent data = evt as NotifyCallGameQuitEvent;
            try
            {
                // Only a quit aimed at the game of the current room connection is acted on. For
                // example, an event whose GameNameID differs from ConnectDetail.nameId is ignored.
                if (data != null && data.GameNameID == RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(data.NextState);
                }
            }
            catch (System.Exception)
            {
                // If the comparison itself throws, the game quits anyway.
                QuitGame(data.NextState);
            }
        }

        private void QuitGame(BLMGameRunState state)
        {
            // DestroyThisGame is passed as the callback, so teardown runs when the room content
            // calls it back rather than here.
            GameController.Instance.RoomContent.QuitPlayGame(new CallBack(DestroyThisGame), state);
        }

        private void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
            JMGameController.Instance.DestroySelf();
        }

        void Start()
        {
            LocalResourcesManager.Instance.PlayBGM();
        }

        void Update()
        {
        }
    }
}
