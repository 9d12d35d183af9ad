/*
 * Keeps a table of the other players in the room, keyed by user ID, and passes changes on to the
 * views as ContentToView events. A join adds an entry and announces it, a leave removes the entry
 * and announces its ID, and money updates are only forwarded. Every handler ignores the local
 * player. Joins for IDs already present are dropped, and leaves and updates for unknown IDs are
 * dropped, so views hear only about players held in this table.
 */
using UnityEngine;
using EventHandleModel;
using ClientPlat;
using HallEvent;
using System.Collections.Generic;
using Tools;

namespace ColorFul
{
	public class PlayerInfoContent : ContentBase
	{
		/// <summary>
		/// Created in Init; only UserJoinResult adds entries and only UserUpResult removes them.
		/// </summary>
		public Dictionary<int, PlayerInfoData> UserDataList;

		public PlayerInfoContent() : base()
		{
		}
		protected override void Init(){
			base.Init ();
			UserDataList = new Dictionary<int, PlayerInfoData>();
			_userInfo = new ViewProperty ();
			// If the controller lookup throws a null reference, the new ViewProperty above is
			// kept.
			try {
				_userInfo = ColorfulGameController.Instance.UserInfo;
			} catch (System.NullReferenceException) {
				Debug.Log ("JMGameController is null!");
			}
		}

		protected override void AddEventListenerFuc(){
			base.AddEventListenerFuc ();
			AddEventListener (GameEventID.Game_UserJoin_Result, UserJoinResult);
			AddEventListener (HNHallEventID.Room_User_Up_Event, UserUpResult);
			AddEventListener (GameEventID.Game_UpUserMoney_Result, UserMoneyUpdateResult);
		}

		protected override void RemoveEventListenerFuc(){
			base.RemoveEventListenerFuc ();
			RemoveEventListener (GameEventID.Game_UserJoin_Result, UserJoinResult);
			RemoveEventListener (HNHallEventID.Room_User_Up_Event, UserUpResult);
			RemoveEventListener (GameEventID.Game_UpUserMoney_Result, UserMoneyUpdateResult);
		}
		//玩家加入消息
		private void UserJoinResult(IEvent evt){
			GameUserJoinResult result = evt as GameUserJoinResult;
			if (result.data.userId == GameLogicTable.Instance.myInfo.UserID) {
				return;
			}
			// A repeated join for a known ID is dropped and does not update the stored data.
			if (UserDataList.ContainsKey (result.data.userId)) {
				return;
			}
			PlayerInfoData userData = new PlayerInfoData ();
			userData.userID = result.data.userId;
			userData.money = result.data.i64Money;
			userData.logoID = result.data.logoID;
			// The name arrives as an sbyte array and is converted to a string by the network
			// toolkit.
			userData.name = HNNetToolKit.Instance.SbyteArrayToString (result.data.szName);
			UserDataList.Add (result.data.userId, userData);
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent (new ContentToViewUserJoinResult (userData));
		}

		//玩家离开消息
		private void UserUpResult(IEvent evt){
			HNRoomUserUpEvent result = evt as HNRoomUserUpEvent;
			if (result.UserID == GameLogicTable.Instance.myInfo.UserID) {
				return;
			}
			if (!UserDataList.ContainsKey (result.UserID)) {
				return;
			}
			UserDataList.Remove (result.UserID);
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent (new ContentToViewPlayerUpResult (result.UserID));
		}
		//玩家更新分数消息
		private void UserMoneyUpdateResult(IEvent evt){
			GameUpdateUserMoneyResult result = evt as GameUpdateUserMoneyResult;
			if (result.data.userId == GameLogicTable.Instance.myInfo.UserID) {
				return;
			}
			if (!UserDataList.ContainsKey (result.data.userId)) {
				return;
			}
			// The stored PlayerInfoData.money is not changed here; only the event carries the new
			// amount.
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent (new ContentToViewUserMoneyUpdateResult (result.data.userId, result.data.i64Money));
		}
		public override void Dispose(){
			base.Dispose ();
		}

		private void Start(){

		}
		private void Update(){

		}
	}

	/// <summary>
	/// A plain record for one remote player; name stays an empty string until a join sets it.
	/// </summary>
	public class PlayerInfoData{
		public int userID;
		public int logoID;
		public long money;
		public string name = string.Empty;

		public PlayerInfoData(){

		}
	}
}
