/*
 * Receives each spin result through the Game_RollResultBack event, copies its fields into the
 * GameConfig singleton and then fires ContentToViewGamePlayResult so that GamePlayView can run the
 * bars. Init shares the controller's ViewProperty, so the money written here reaches other pages
 * that hold the same object.
 */
using UnityEngine;
using EventHandleModel;
using Tools;

namespace ColorFul{
	public class GamePlayContent : ContentBase
	{
		public GamePlayContent() : base()
		{
		}

		protected override void Init(){
			base.Init ();
			_userInfo = new ViewProperty ();
			// The fresh ViewProperty above is kept if reading the controller instance throws a
			// null reference.
			try {
				_userInfo = ColorfulGameController.Instance.UserInfo;
			} catch (System.NullReferenceException) {
				Debug.Log ("ColorfulGameController is null!");
			}
		

		}


		protected override void AddEventListenerFuc(){
			base.AddEventListenerFuc ();
			AddEventListener(GameEventID.Game_RollResultBack, RollResultBackFuc);
		}
		protected override void RemoveEventListenerFuc(){
			base.RemoveEventListenerFuc ();
			RemoveEventListener(GameEventID.Game_RollResultBack, RollResultBackFuc);
		}
		/// <summary>
		/// 转动反馈
		/// </summary>
		/// <param name="evt">Evt.</param>
		private void RollResultBackFuc(IEvent evt){
			GameRollResultBack result = evt as GameRollResultBack;
			GameConfig.Instance.iMoney = result.data.iUserScore;
			GameConfig.Instance.iWinMoney = result.data.iWinScore;
			GameConfig.Instance.iFreeGames = result.data.freeCount;
			GameConfig.Instance.iHitImg = result.data.iTypeImgHit;
			GameConfig.Instance.iTypeImgid = result.data.iTypeImgid;
			GameConfig.Instance.iTypeSuspend = result.data.iTypeSuspend;
			GameConfig.Instance.ExtraAward = result.data.ExtraAward;
			GameConfig.Instance.iWinMoney = result.data.iWinScore;
			GameConfig.Instance.iPond = result.data.iPond;
			// The running total adds both the line win and the pond award on each spin, so a win
			// of 50 with a pond of 200 raises iTotalWinMoney by 250.
			GameConfig.Instance.iTotalWinMoney += result.data.iWinScore;
			GameConfig.Instance.iTotalWinMoney += result.data.iPond;
			GameConfig.Instance.iWinType = result.data.iWinType;
			GameConfig.Instance.PondType = result.data.iPondType;
			// The current and next scroll modes are read by the start button and by ShowResult to
			// decide whether the next spin starts automatically.
			GameConfig.Instance.iScrollMode = result.data.iScrollMode;
			GameConfig.Instance.iNextScrollMode = result.data.iNextScrollMode;
			_userInfo._userMoney  = GameConfig.Instance.iMoney;
			// Fired only after every field is written, because the view reads the values from
			// GameConfig rather than from the event.
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent (new ContentToViewGamePlayResult());
		}
		public override void Dispose(){
			base.Dispose ();

		}
		// Use this for initialization
		private void Start(){
		}	
		
		// Update is called once per frame
		private void Update(){
			
		}
	}
}
