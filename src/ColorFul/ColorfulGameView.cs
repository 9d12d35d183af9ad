/*
 * Drives the main game screen's top and bottom bars: it binds the player's logo, name and money
 * text and the start, stop, auto, return and help buttons, and routes their clicks into the shared
 * GameConfig state and the ColorfulGameContent spin request. Init sets GameState to 2, fills the
 * player info from GameLogicTable and caches the content page. Start and Auto both check GameState
 * and whether the coins cover BetMultiple times BetLineNum before calling RequstGameBgein. Stop
 * swaps the buttons back and tells GamePlayView to halt its bars. Quitting passes DestroyThisGame
 * to the room content as the callback to run when the quit completes.
 */
using UnityEngine;
using Tools;
using EventHandleModel;
using UnityEngine.UI;
using DG.Tweening;

namespace ColorFul
{
	public class ColorfulGameView : ViewBase
	{
		private Image ImageUserLogo;
		private Text TextUserName;
		private Text TextUserMoney;
		public Button ButtonStart;
		private Button ButtonStop;
		private Button ButtonResturn;
		private Button ButtonHelp;
		private Button ButtonAuto;
		private ColorfulGameContent _content;
		private GamePlayView _gamePlayView;
		private Image ImageGou;

		public ColorfulGameView(){

		}

		protected override void Awake(){
			base.Awake ();
			UtilsTool.ScreenAspect (transform);
			AddListener ();
		}
		protected override void BindGameObject(){
			base.BindGameObject ();
			// The bottom bar holds the user info block, the auto toggle with its check mark image,
			// and the start and stop buttons; the top bar below holds return and help.
			Transform posTrans = this.transform.FindChild ("Root/FrontUI/Buttom"); 
			ImageUserLogo = Bind<Image>(posTrans.FindChild ("UserInfo/ImageLogo"));
			TextUserName = Bind<Text> (posTrans.FindChild ("UserInfo/TextName"));
			TextUserMoney = Bind<Text> (posTrans.FindChild ("UserInfo/TextMoney"));
			ImageGou = Bind<Image> (posTrans.FindChild ("ButtonAuto/ImageGou"));
			ButtonStart = Bind<Button>(posTrans.FindChild ("ButtonStart"));
			ButtonStop = Bind<Button>(posTrans.FindChild ("ButtonStop"));
			ButtonAuto = Bind<Button> (posTrans.FindChild ("ButtonAuto"));
			Transform tempTrans = this.transform.FindChild ("Root/FrontUI/Top"); 
			ButtonResturn = Bind<Button>(tempTrans.FindChild ("ButtonReturn"));
			ButtonHelp = Bind<Button> (tempTrans.FindChild ("ButtonHelp"));

		}

		protected override void EventBind(){
			base.EventBind ();
			ButtonHelp.onClick.AddListener (ButtonHelpClick);
			ButtonStart.onClick.AddListener (ButtonStartClick);
			ButtonResturn.onClick.AddListener (ButtonReturnClick);
			ButtonStop.onClick.AddListener (ButtonStopClick);
			ButtonAuto.onClick.AddListener (ButtonAutoClick);
		}

		protected override void EventRemove(){
			base.EventRemove ();
			// Removes the same five handlers that EventBind adds, so the two lists must be kept in
			// step.
			ButtonHelp.onClick.RemoveListener (ButtonHelpClick);
			ButtonStart.onClick.RemoveListener (ButtonStartClick);
			ButtonResturn.onClick.RemoveListener (ButtonReturnClick);
			ButtonStop.onClick.RemoveListener (ButtonStopClick);
			ButtonAuto.onClick.RemoveListener (ButtonAutoClick);
		}

		protected override void Init(){
			base.Init ();
			// GameState 2 is set here, and ButtonStartClick rejects only states 1, 3 and 4, so the
			// first manual spin can go through.
			GameConfig.Instance.GameState = 2;
			GameConfig.Instance.changeState = false;
			GameLogicTable.Instance.SendGameInfo ();
			GameLogicTable.Instance.ToString ();
			// The sprite path is built from the logo ID, so LogoID 3 loads Sprites/Logo/logo3.
			ImageUserLogo.sprite = Content.Utils.GetResourceByPath<Sprite> ("Sprites/Logo/logo" + GameLogicTable.Instance.myInfo.LogoID);
			TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(GameLogicTable.Instance.myInfo.Money);
			// Cached for the click handlers, because both Start and Auto request a spin through
			// it.
			_content =  ColorfulGameController.Instance.GetContentPage<ColorfulGameContent> (ContentEnum.ColorfulGameContent);
		
		}

		private void AddListener()     //添加监听
		{
			// These are registered from Awake and removed only in OnDestroy through
			// RemoveListener, so they are not tied to EventBind and EventRemove.
			AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
			AddEventListener (GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);

		}

		private void RemoveListener()   //移除监听
		{
			RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
			RemoveEventListener (GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);

		}

		void ButtonStartClick(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			// State 3, set when the bars start turning, and state 4, set when the results are
			// shown, block a new manual spin, and so does state 1.
			if (GameConfig.Instance.GameState == 3 || GameConfig.Instance.GameState == 4 || GameConfig.Instance.GameState == 1) {
				return;
			}
			// A manual press is also ignored while auto is on or a next scroll mode is pending,
			// because GamePlayView.ShowResult requests those spins itself.
			if (GameConfig.Instance.IsAuto 
				|| GameConfig.Instance.iNextScrollMode == 2
				|| GameConfig.Instance.iNextScrollMode == 1
				|| (GameConfig.Instance.iScrollMode == 1 && GameConfig.Instance.iNextScrollMode == 1)
			) {
				Debug.Log ("Free!");
				return;
			}
			// One spin costs BetMultiple times BetLineNum, so a multiple of 10 on 9 lines needs at
			// least 90 in iMoney.
			if(GameConfig.Instance.iMoney < GameConfig.Instance.BetMultiple * GameConfig.Instance.BetLineNum){
				PopMessageView.Instance.ShowPopMessage ("金币不足，请返回大厅充值！", 3f);
				return;
			}
			_content.RequstGameBgein ();

		}

		void ButtonReturnClick(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			CellInteraction.PopGameSetting.ShowOptions (null);
		}

		void ButtonHelpClick(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			HelpPanelView helpPanelView = ColorfulGameController.Instance.GetViewPage<HelpPanelView>(PageEnum.HelpPanelView);
			helpPanelView.ShowPanel ();
		
		}
		void ButtonAutoClick(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			// When coins run short the warning always shows, but turning auto off is still
			// allowed; only an attempt to switch it on returns early.
			if(GameConfig.Instance.iMoney < GameConfig.Instance.BetMultiple * GameConfig.Instance.BetLineNum){
				PopMessageView.Instance.ShowPopMessage ("金币不足，请返回大厅充值！", 3f);
				if (!GameConfig.Instance.IsAuto) {
					return;
				}
			}
			GameConfig.Instance.IsAuto = !GameConfig.Instance.IsAuto;
			ImageGou.enabled = GameConfig.Instance.IsAuto;
			if (!GameConfig.Instance.IsAuto) {
				return;
			}
			// Turning auto on during a spin or while results are shown starts nothing now; the
			// IsAuto flag is left for GamePlayView.ShowResult to read later.
			if (GameConfig.Instance.GameState == 3 || GameConfig.Instance.GameState == 4) {
				return;
			}
			_content.RequstGameBgein ();
		}

		//停止
		void ButtonStopClick(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			// The start button is shown again before the bars stop, and the GamePlayView page is
			// looked up only on the first stop.
			SetButton (true);
			if (_gamePlayView == null) {
				_gamePlayView = ColorfulGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
			}
			_gamePlayView.StopTurn ();
		}

		public void SetButton(bool isStart){
			ButtonStart.gameObject.SetActive (isStart);
			ButtonStop.gameObject.SetActive (!isStart);
		}
			

		private void ViewPropertyUserMoneyResultFuc(IEvent evt){
			PropertyUserMoneyResult result = evt as PropertyUserMoneyResult;
			// The money shown comes from GameConfig.iMoney, which GamePlayContent updates on each
			// roll result, and not from the event payload.
			TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(GameConfig.Instance.iMoney);
			ImageUserLogo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId ((int)GameLogicTable.Instance.myInfo.LogoID);
			TextUserName.text = GameLogicTable.Instance.myInfo.NickName;
		}

		private void OnQuitGameEvent(IEvent evt)
		{
			RoomInterface.NotifyCallGameQuitEvent _evt = evt as RoomInterface.NotifyCallGameQuitEvent;
			try{
				// Only a quit addressed to this game's name ID on the room connection is acted on;
				// if the comparison throws, the quit goes ahead anyway.
				if (_evt != null && _evt.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
				{
					QuitGame(_evt.NextState);
				}
			}catch(System.Exception){
				QuitGame(_evt.NextState);
			}
		}

		/// <summary>
		/// 因点击确认 退出游戏
		/// </summary>
		private void QuitGame(BLMGameRunState state)
		{ 
			// DestroyThisGame is passed as the completion callback together with the next run
			// state.
			GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
		}



		/// <summary>
		/// 销毁游戏
		/// </summary>
		private void DestroyThisGame()
		{
			// Clears IsFirstTime, then tears down the logic table and the controller singletons in
			// that order.
			GameConfig.Instance.IsFirstTime = false;
			GameLogicTable.Instance.DestroySelf ();
			ColorfulGameController.Instance.DestroySelf ();
		}

		protected override void OnEnable(){
			base.OnEnable ();
		}
		protected override void OnDisable(){
			base.OnDisable ();
		}
		protected override void OnDestroy(){
			base.OnDestroy ();
			// Pairs with the AddListener call in Awake.
			RemoveListener ();
		}
		private void Start(){
			
		}
		private void Update(){
			// While isDown is true, AutoGame runs at most once every AutoTriggerDelay seconds,
			// because lastIsDownTime is reset after each call; a delay of 0.5 gives about two
			// calls a second.
			if (GameConfig.Instance.isDown) {
				if (Time.time - GameConfig.Instance.lastIsDownTime > GameConfig.Instance.AutoTriggerDelay) {
					AutoGame ();
					GameConfig.Instance.lastIsDownTime = Time.time;
				}
			}
		}
		void AutoGame(){
		}
		

	}
}
