/*
 * Keeps a roster of the other players in the room, keyed by user id, and mirrors it into
 * PlayerInfoView. Join events add an entry unless it is the local user or already present. Leave
 * events remove the entry. Money events only forward the new amount to the view. All three
 * handlers ignore the local user, so the roster never holds them. The view is fetched from the
 * controller the first time it is needed, and again if the stored reference reads as destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FiveBlessing
{
    /// <summary>
    /// Snapshot of one player as received on join; money is the join-time amount.
    /// </summary>
    public class PlayerInfoData
    {
        public int userID;
        public string name = string.Empty;
        public int logoID;
        public long money;
        public int menberValue;
    }
    public class PlayerInfoContent : ContentBase
    {
        public Dictionary<int, PlayerInfoData> UserDataList;
        public PlayerInfoView playerInfoView;
        /// <summary>
        /// If the controller lookup throws NullReferenceException, a log is written and _userInfo
        /// keeps the fresh ViewProperty created just before it.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            UserDataList = new Dictionary<int, PlayerInfoData>();
            _userInfo = new ViewProperty();
            try
            {
                _userInfo = FiveBlessingGameController.Instance.UserInfo;
            }
            catch (System.NullReferenceException )
            {
                Debug.Log("JMGameController is null!");
            }
        }

        /// <summary>
        /// Each listener added here must be removed with the same delegate in
        /// RemoveEventListenerFuc.
        /// </summary>
        protected override void AddEventListenerFuc()
        {
            base.AddEventListenerFuc();
            AddEventListener(GameEventID.Game_UserJoin_Result, UserJoinResult);
            AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, UserUpResult);
            AddEventListener(GameEventID.Game_UpUserMoney_Result, UserMoneyUpdateResult);
        }
        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();
            RemoveEventListener(GameEventID.Game_UserJoin_Result, UserJoinResult);
            RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, UserUpResult);
            RemoveEventListener(GameEventID.Game_UpUserMoney_Result, UserMoneyUpdateResult);
        }
        void UserJoinResult(EventHandleModel.IEvent evt)
        {
            var eve = evt as GameUserJoinResult;
            // Duplicate joins are dropped, so Add below never throws for an existing key.
            if (eve.data.userId == GameLogicTable.Instance.myInfo.UserID || UserDataList.ContainsKey(eve.data.userId))
            {
                return;
            }
            PlayerInfoData item = new PlayerInfoData();
            item.userID = eve.data.userId;
            item.money = eve.data.i64Money;
            item.logoID = eve.data.logoID;
            item.menberValue = eve.data.memberValue;
            // szName arrives as an sbyte array and is converted to a string through HNNetToolKit.
            item.name = Tools.HNNetToolKit.Instance.SbyteArrayToString(eve.data.szName);
            UserDataList.Add(eve.data.userId, item);
            if (!playerInfoView)
            {
                playerInfoView = FiveBlessingGameController.Instance.GetViewPage<PlayerInfoView>(PageEnum.PlayerInfoView);
            }
            playerInfoView.AddPlayer(item);
        }
        void UserUpResult(EventHandleModel.IEvent evt)
        {
            var eve = evt as HallEvent.HNRoomUserUpEvent;
            if (eve.UserID == GameLogicTable.Instance.myInfo.UserID || !UserDataList.ContainsKey(eve.UserID))
            {
                return;
            }
            UserDataList.Remove(eve.UserID);
            if (!playerInfoView)
            {
                playerInfoView = FiveBlessingGameController.Instance.GetViewPage<PlayerInfoView>(PageEnum.PlayerInfoView);
            }
            playerInfoView.RemovePlayer(eve.UserID);
        }

        void UserMoneyUpdateResult(EventHandleModel.IEvent evt)
        {
            var eve = evt as GameUpdateUserMoneyResult;
            // Players not in UserDataList are ignored. The stored PlayerInfoData is not changed;
            // only the view receives i64Money.
            if (eve.data.userId == GameLogicTable.Instance.myInfo.UserID || !UserDataList.ContainsKey(eve.data.userId))
            {
                return;
            }
            if (!playerInfoView)
            {
                playerInfoView = FiveBlessingGameController.Instance.GetViewPage<PlayerInfoView>(PageEnum.PlayerInfoView);
            }
            playerInfoView.UpDateMoney(eve.data.userId, eve.data.i64Money);
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
