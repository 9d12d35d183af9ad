/*
 * Runs the reel bars for one spin. A ContentToView_Play event counts the bars that are not
 * suspended, switches the main view to its stop button and starts those bars, setting GameState 3.
 * StopTurn halts the moving bars. ShowResult sets GameState 4 and lights the hit cells, then
 * either hands off to the win panel or, when nothing was won, sets GameState 5 and requests the
 * next spin if auto or a pending scroll mode calls for it. The peer pages are looked up in Start.
 */
using UnityEngine;
using EventHandleModel;


namespace ColorFul
{
	public class GamePlayView : ViewBase
	{
		/// <summary>
		/// BindGameObject replaces this array with every TurnItemBar child, so its length follows
		/// the prefab rather than the initial 8.
		/// </summary>
		private TurnItemBar[] turnItemBar = new TurnItemBar[8];

		public GameObject[] AnimationGroup;

		private ColorfulGameView _Mianview;

		private WinPanelView winPanelView;

		private RateView _rateView;

		private ColorfulGameContent _ColorfulGameContent;

		/// <summary>
		/// Counts of bars that are not suspended, grouped by index modulo 3, so bar 4 counts toward
		/// slot 1.
		/// </summary>
		public int[] TurnLineMount = new int[3]; 

		public int TurnTotalMount;

		public GamePlayView() : base()
		{
		}

		protected override void Awake(){
			base.Awake ();
			AddListener ();
		}

		protected override void BindGameObject(){
			base.BindGameObject ();
			turnItemBar = transform.GetComponentsInChildren<TurnItemBar> ();
			
		}

		//开始转动
		private void StartGame(){
			// In free scroll mode the rate view is looked up on first use and its free-spin count
			// is refreshed.
			if(GameConfig.Instance.iScrollMode == 1){
				if (_rateView == null) {
					_rateView = ColorfulGameController.Instance.GetViewPage<RateView> (PageEnum.RateView);
				}
				_rateView.SetFreeMount ();
			}
			ColorfulLocalResuorces.Instance.PlayStartAudio ();

			GameConfig.Instance.GameState = 3;
			GameConfig.Instance.changeState = false;
			for (int i = 0; i < turnItemBar.Length; i++) {
				// Only bars with iTypeSuspend 0 spin; in free mode, suspended bars at index 0, 4
				// or 8 take their image from iTypeImgid instead.
				if (GameConfig.Instance.iTypeSuspend [i] == 0) {
					turnItemBar [i].StartTurn ();
				} else {
					//免费模式时图片刷新
					if(GameConfig.Instance.iScrollMode == 1){
						if (i == 0 || i == 4 || i == 8) {
							turnItemBar [i].SetFreeResult (GameConfig.Instance.iTypeImgid[i]);
						}
					}
				}
			} 
		}

		//停止转动
		public void StopTurn(){

			// Shows the start button, then stops only the bars that pass the same suspend test
			// used when they started.
			_Mianview.SetButton (true);
			for (int i = 0; i < turnItemBar.Length; i++) {
				if (GameConfig.Instance.iTypeSuspend [i] == 0) {
					turnItemBar [i].StopTurn ();
				}
			} 
		}

		protected override void Init(){
			base.Init ();
		}

		//显示转动结果
		public void ShowResult(){
			GameConfig.Instance.GameState = 4;
			GameConfig.Instance.changeState = false;
			_Mianview.SetButton (true);
			// A hit flag of 1 turns on that cell's animation and light, and any other value turns
			// both off, so iHitImg, AnimationGroup and turnItemBar are indexed together.
			for(int i = 0; i< GameConfig.Instance.iHitImg.Length; i++){
				if (GameConfig.Instance.iHitImg [i] == 1) {
					AnimationGroup [i].SetActive (true);
					turnItemBar [i].SetLightImage (true);
				} else {
					turnItemBar [i].SetLightImage (false);
					AnimationGroup [i].SetActive (false);
				}
			}
			if (GameConfig.Instance.iScrollMode == 1) {
				_rateView.SetFreeTotalmoney ();
			}
			//通知 中奖面板总共赢了多少，触发结束面板动画
			if ( GameConfig.Instance.iWinMoney > 0
				|| GameConfig.Instance.iPond > 0
			   || (GameConfig.Instance.iScrollMode != 1 && GameConfig.Instance.iNextScrollMode == 1)
						) {
				// A switch from normal mode into free mode shows the new-free animation even with
				// no win; otherwise any line or pond win shows the normal win animation.
				if ((GameConfig.Instance.iScrollMode != 1  && GameConfig.Instance.iNextScrollMode == 1)) {
					winPanelView.ShowNewFreeAnimation ();
				} else {
					winPanelView.ShowWinAnimation ();
				}
			} else if (GameConfig.Instance.iTotalWinMoney > GameConfig.Instance.iPondRate[0]*GameConfig.Instance.BetMultiple && GameConfig.Instance.iScrollMode != 0 && GameConfig.Instance.iNextScrollMode == 0
				) {
				//大赢家
				winPanelView.BigWinAnimation (true ,true);
			} else {
				//没有奖励
				GameConfig.Instance.GameState = 5;
				GameConfig.Instance.changeState = false;
				// With nothing won, the next spin is requested directly when auto is on, when the
				// next mode is 2 (which plays the scatter sound first) or when a free run
				// continues; the running total is copied to the shared user info first.
				if (GameConfig.Instance.IsAuto || GameConfig.Instance.iNextScrollMode == 2 || (GameConfig.Instance.iScrollMode == 1 && GameConfig.Instance.iNextScrollMode == 1)  ) {
					if (GameConfig.Instance.iNextScrollMode == 2) {
						ColorfulLocalResuorces.Instance.PlayScatterAudio ();
					}
					_ColorfulGameContent._userInfo._totalWinMoney = GameConfig.Instance.iTotalWinMoney;
					_ColorfulGameContent.RequstGameBgein ();
				}
			}

		}

		protected override void EventBind(){
			base.EventBind ();
		}

		protected override void EventRemove(){
			base.EventRemove ();
		}
		protected override void OnEnable(){
			base.OnEnable ();
		}

		private void AddListener()
		{
			AddEventListener(GameEventID.ContentToView_Play, ContentToViewGamePlay);
		}

		private void RemoveListener()
		{
			RemoveEventListener(GameEventID.ContentToView_Play, ContentToViewGamePlay);
		}


		private void ContentToViewGamePlay(IEvent evt){
			ContentToViewGamePlayResult result = evt as ContentToViewGamePlayResult;
			//记录悬浮数量
			for (int i = 0; i < GameConfig.Instance.iTypeSuspend.Length; i++) {
				// Every bar's light is turned on first; only bars that are not suspended are
				// counted and have their animation hidden.
				turnItemBar[i].SetLightImage (true);
				if (GameConfig.Instance.iTypeSuspend [i] == 0) {
					if (i % 3 == 0) {
						TurnLineMount [0]++;
					} else if (i % 3 == 1) {
						TurnLineMount [1]++;		
					} else {
						TurnLineMount [2]++;		
					}
					AnimationGroup [i].SetActive (false);
				}
			}

			TurnTotalMount = TurnLineMount[0]+TurnLineMount[1]+TurnLineMount[2];
			// The main view shows its stop button before the bars start, so the player can halt
			// them.
			_Mianview.SetButton (false);
			StartGame (); 
		}

		protected override void OnDisable(){
			base.OnDisable ();
		}
		protected override void OnDestroy(){
			base.OnDestroy ();
			RemoveListener ();
		}
		
		private void Start(){
			// ShowResult and StopTurn use these peer pages, so those calls rely on Start having
			// already run.
			_Mianview = ColorfulGameController.Instance.GetViewPage<ColorfulGameView> (PageEnum.ColorfulGameView);
			_ColorfulGameContent =  ColorfulGameController.Instance.GetContentPage<ColorfulGameContent> (ContentEnum.ColorfulGameContent);
			winPanelView = ColorfulGameController.Instance.GetViewPage<WinPanelView> (PageEnum.WinPanelView);
		}
		
		private void Update(){
			
		}
	}
}
