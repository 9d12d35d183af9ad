/*
 * Receives the Game_Result event, copies its result into the shared GameConfig and the user info,
 * sets GameState to 3, and then raises ContentToViewGamePlayResult, which is built without
 * arguments, for the view to act on.
 */
using UnityEngine;
using Tools;

//---------------------------------------------------------------
//	  // 用于Content   
//	  // 只做基本数据操作，存放基本数据
//    // 事件派发通过ContentBase派发
//---------------------------------------------------------------
namespace JMGame{
	public class GamePlayContent : ContentBase
	{
		#region Define
		#endregion
		#region MB_Actions

		protected override void Init ()
		{
			base.Init ();
			//初始化用户数据
			_userInfo = new JewelsMazeProperty ();
			// Starts from a fresh property object and switches to the controller's UserInfo; if
			// that access throws NullReferenceException, the fresh object is kept and the error
			// only logged.
			try {
				_userInfo = JMGameController.Instance.UserInfo;
			} catch (System.NullReferenceException) {
				Debug.Log ("JMGameController is null!");
			}
				
		}
		protected override void AddEventListenerFuc ()
		{
			base.AddEventListenerFuc ();

			AddEventListener (GameEventID.Game_Result, GamePlayResultFuc);
		}
		protected override void RemoveEventListenerFuc ()
		{
			base.RemoveEventListenerFuc ();
			RemoveEventListener (GameEventID.Game_Result, GamePlayResultFuc);
		}
		#endregion
		#region Obsever_Functions

		void GamePlayResultFuc (EventHandleModel.IEvent evt)
		{
			GamePlayResult data = evt as GamePlayResult;

			// The view reads all of these from GameConfig rather than from the event, so they are
			// stored before the event below is raised.
			HNSingleton<GameConfig>.Instance.UserMoney=data.data.i64GameMoney;
			HNSingleton<GameConfig>.Instance.iWinMoney=data.data.iWinMoney;
			HNSingleton<GameConfig>.Instance.nJewelsRemovePos=data.data.nJewelsRemovePos;
			HNSingleton<GameConfig>.Instance.nJewelsType=data.data.nJewelsType;
			HNSingleton<GameConfig>.Instance.RemoveIndex=data.data.iRemoveIndex;
			HNSingleton<GameConfig>.Instance.nWinMoney=data.data.nWinMoney;
			HNSingleton<GameConfig>.Instance.iGameState=data.data.iGameState;
			HNSingleton<GameConfig>.Instance.iWinType=data.data.winType;
			//更新用户数据
			_userInfo._userMoney=data.data.i64GameMoney;

			HNSingleton<GameConfig>.Instance.GameState=3;
			HNSingleton<GameConfig>.Instance.ChangeState=false;

			// 通知视图播放结果
			HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent (
				new ContentToViewGamePlayResult ()
			);
		}

		#endregion
		#region Other_Functions


		#endregion
		public override void Dispose ()
		{
			base.Dispose ();
		}
	}
}
