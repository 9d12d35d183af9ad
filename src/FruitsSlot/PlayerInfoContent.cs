/*
 * Tracks the players who joined the current room, keyed by user ID, and mirrors join, leave, money
 * and game-start events onto the seat view. Four event-center handlers, subscribed from the base
 * constructor's Init, update the dictionary first and then call PlayerInfoView. The view is looked
 * up from FruitsSlotGameController only when first needed and is cached after that.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FruitsSlot
{
    public class PlayerInfoData
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public int userID;
        /// <summary>
        /// 玩家昵称
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 头像ID
        /// </summary>
        public int logoID;
        /// <summary>
        /// 玩家金钱
        /// </summary>
        public long money;
        /// <summary>
        /// 玩家类型
        /// </summary>
        public int menberValue;
    }
    public class PlayerInfoContent : ContentBase
    {
        /// <summary>
        /// 用户信息储存链表
        /// </summary>
        public Dictionary<int, PlayerInfoData> UserDataList;
        /// <summary>
        /// 玩家信息页面
        /// </summary>
        public PlayerInfoView playerInfoView;

        public PlayerInfoContent()
        {

        }
        protected override void Init()
        {
            base.Init();
            // This runs from the base constructor, so the dictionary exists before the empty
            // constructor body runs and before any handler can fire.
            UserDataList = new Dictionary<int, PlayerInfoData>();
            // This fallback instance stays in place only if reading the controller's UserInfo
            // throws NullReferenceException. Otherwise this content shares the controller's
            // UserInfo object.
            _userInfo = new ViewProperty();
            try
            {
                _userInfo = FruitsSlotGameController.Instance.UserInfo;
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("JMGameController is null!");
            }
        }
        protected override void AddEventListenerFuc()
        {
            base.AddEventListenerFuc();
            AddEventListener(GameEventID.Game_UserJoin_Result, UserJoinResult);
            AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, UserUpResult);
            AddEventListener(GameEventID.Game_UpUserMoney_Result, UserMoneyUpdateResult);
            AddEventListener(GameEventID.Game_Begin, GameBeginFun);
        }
        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();
            RemoveEventListener(GameEventID.Game_UserJoin_Result, UserJoinResult);
            RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, UserUpResult);
            RemoveEventListener(GameEventID.Game_UpUserMoney_Result, UserMoneyUpdateResult);
            RemoveEventListener(GameEventID.Game_Begin, GameBeginFun);
        }
        /// <summary>
        /// 监听到游戏开始，清理用户信息
        /// </summary>
        /// <param name="evt"></param>
        private void GameBeginFun(EventHandleModel.IEvent evt)
        {
            // Clears both the dictionary and the seats when a game begins, so players have to be
            // re-added through join events.
            ClearPlayers();
        }
        /// <summary>
        /// 监听到用户加入游戏，储存用户信息，并且刷新视图
        /// </summary>
        /// <param name="evt"></param>
        private void UserJoinResult(EventHandleModel.IEvent evt)
        {
            GameUserJoinResult result = evt as GameUserJoinResult;
            // A repeated join for a known user ID is ignored entirely. The first data received is
            // kept and no second seat is filled.
            if (UserDataList.ContainsKey(result.data.userId))
            {
                return;
            }
            PlayerInfoData _userData = new PlayerInfoData();
            _userData.userID = result.data.userId;
            _userData.money = result.data.i64Money;
            _userData.logoID = result.data.logoID;
            _userData.menberValue = result.data.memberValue;
            // The name arrives as an sbyte array and is converted to a string by the toolkit.
            _userData.name = Tools.HNNetToolKit.Instance.SbyteArrayToString(result.data.szName);
            UserDataList.Add(result.data.userId, _userData);
            if (playerInfoView == null)
            {
                // The view is fetched lazily here and cached for the join, leave and money
                // handlers.
                playerInfoView = FruitsSlotGameController.Instance.GetViewPage<PlayerInfoView>(PageEnum.PlayerInfoView);
            }
            playerInfoView.AddPlayer(_userData);
        }
        /// <summary>
        /// 监听到有玩家离开游戏，刷新页面
        /// </summary>
        /// <param name="evt"></param>
        private void UserUpResult(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserUpEvent _data = evt as HallEvent.HNRoomUserUpEvent;
            // A leave event for a user this content never recorded is ignored.
            if (!UserDataList.ContainsKey(_data.UserID))
            {
                return;
            }
            UserDataList.Remove(_data.UserID);
            if (playerInfoView == null)
            {
                playerInfoView = FruitsSlotGameController.Instance.GetViewPage<PlayerInfoView>(PageEnum.PlayerInfoView);
            }
            // The view finds the seat by user ID, so the removal only hides a seat that is still
            // occupied by this ID.
            playerInfoView.RemovePlayer(_data.UserID);
        }
        /// <summary>
        /// 视图刷新
        /// </summary>
        private void ClearPlayers()
        {
            UserDataList.Clear();
            // If the view was never fetched, no seat has been filled through this class, so there
            // is nothing to hide.
            if (playerInfoView != null)
            {
                playerInfoView.RemoveAllPlayer();
            }
        }
        /// <summary>
        /// 监听到用户金钱发生了变化
        /// </summary>
        /// <param name="evt"></param>
        private void UserMoneyUpdateResult(EventHandleModel.IEvent evt)
        {
            GameUpdateUserMoneyResult result = evt as GameUpdateUserMoneyResult;
            // Updates for unknown users are dropped. The stored PlayerInfoData.money is not
            // changed here; only the seat's displayed amount is updated.
            if (!UserDataList.ContainsKey(result.data.userId))
            {
                return;
            }
            if (playerInfoView == null)
            {
                playerInfoView = FruitsSlotGameController.Instance.GetViewPage<PlayerInfoView>(PageEnum.PlayerInfoView);
            }
            playerInfoView.UpDateMoney(result.data.userId, result.data.i64Money);

        }
        public override void Dispose()
        {
            // The base Dispose unsubscribes the four handlers added in AddEventListenerFuc.
            base.Dispose();
        }
        private void Start()
        {

        }

        private void Update()
        {
        }
    }
}
