/*
 * Seat panel for the players in the room, built from the PlayerInfoItem components found under
 * this object. AddPlayer fills the first empty seat. RemovePlayer and UpDateMoney find the
 * occupied seat whose stored user ID matches. These methods are called directly by
 * PlayerInfoContent and also from three ContentToView event handlers. Those handlers are
 * subscribed in Awake and removed only in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FruitsSlot
{
    public class PlayerInfoView : ViewBase
    {
        public PlayerInfoContent _Content;

        public List<PlayerInfoItem> UserInfoList;



        protected override void Awake()
        {
            base.Awake();
            // Subscribing here means the handlers stay active while the view is disabled, until
            // OnDestroy removes them.
            AddListener();
            _Content = FruitsSlotGameController.Instance.GetContentPage<PlayerInfoContent>(ContentEnum.PlayerInfoContent);
        }
        protected override void BindGameObject()
        {
            base.BindGameObject();
        }
        protected override void EventBind()
        {
            base.EventBind();
        }

        protected override void EventRemove()
        {
            base.EventRemove();
        }

        protected override void Init()
        {
            base.Init();
            UserInfoList = new List<PlayerInfoItem>();
            // GetComponentsInChildren returns active components in hierarchy order by default.
            // That order decides which seat AddPlayer fills first.
            PlayerInfoItem[] _infoList= this.transform.GetComponentsInChildren<PlayerInfoItem>();
            UserInfoList.AddRange(_infoList);
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        private void AddListener()
        {

            AddEventListener(GameEventID.ContentToView_PlayerUp, GamePlayerUpResult);
            AddEventListener(GameEventID.ContentToView_UserJoin, ContentToviewUserJoinResult);
            AddEventListener(GameEventID.ContentToView_UserMoneyUpdate, ContentToViewUserMoneyUpdateResultFuc);

        }
        private void RemoveListener()
        {
            RemoveEventListener(GameEventID.ContentToView_PlayerUp, GamePlayerUpResult);
            RemoveEventListener(GameEventID.ContentToView_UserJoin, ContentToviewUserJoinResult);
            RemoveEventListener(GameEventID.ContentToView_UserMoneyUpdate, ContentToViewUserMoneyUpdateResultFuc);

        }
        /// <summary>
        /// 玩家退出房间
        /// </summary>
        /// <param name="evt"></param>
        private void GamePlayerUpResult(EventHandleModel.IEvent evt)
        {
            ContentToViewPlayerUpResult result= evt as ContentToViewPlayerUpResult;
            // The event payload is the user ID of the leaving player.
            RemovePlayer(result.data);
        }
        /// <summary>
        /// 玩家进入房间
        /// </summary>
        /// <param name="evt"></param>
        private void ContentToviewUserJoinResult(EventHandleModel.IEvent evt)
        {
            ContentToViewUserJoinResult result = evt as ContentToViewUserJoinResult;
            AddPlayer(result._data);
        }
        /// <summary>
        /// 玩家金钱发生变化
        /// </summary>
        /// <param name="evt"></param>
        private void ContentToViewUserMoneyUpdateResultFuc(EventHandleModel.IEvent evt)
        {
            ContentToViewUserMoneyUpdateResult data = evt as ContentToViewUserMoneyUpdateResult;
            UpDateMoney(data._userID, data._userMoney);
        }
        /// <summary>
        /// 添加玩家
        /// </summary>
        /// <param name="_data"></param>
        public void AddPlayer(PlayerInfoData _data)
        {
            // The player goes into the first free seat. If every seat is occupied, the player is
            // not shown, even though PlayerInfoContent still keeps the player's data.
            int k = UserInfoList.Count;
            for (int i = 0; i < k; i++)
            {
                if (!UserInfoList[i].IsHasPlayer)
                {
                    UserInfoList[i].ShowItem(_data);
                    break;
                }
            }
        }
        /// <summary>
        /// 移除玩家
        /// </summary>
        /// <param name="_userID"></param>
        public void RemovePlayer(int _userID)
        {
            int k = UserInfoList.Count;
            for (int i = 0; i < k; i++)
            {
                // Empty seats keep the user ID of their last occupant, so the IsHasPlayer check is
                // needed to avoid hiding a stale seat. When a stale seat is found, the loop moves
                // on to the next match.
                if (UserInfoList[i].data.userID == _userID)
                {
                    if (UserInfoList[i].IsHasPlayer)
                    {
                        UserInfoList[i].HideItem();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 在玩家信息页面停止展示玩家信息
        /// </summary>
        public void RemoveAllPlayer()
        {          

            // Every seat is hidden. The old user IDs stay stored in the seats, and the occupancy
            // check elsewhere ignores them.
            foreach (PlayerInfoItem t in UserInfoList)
            {
                t.HideItem();
            }
        }
        /// <summary>
        /// 给指定玩家更新金额
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="money"></param>
        public void UpDateMoney(int userId, long money)
        {
            int k = UserInfoList.Count;
            for (int i = 0; i < k; i++)
            {
                // This uses the same match as RemovePlayer: the ID must match and the seat must be
                // occupied. The first such seat gets the new amount.
                if (UserInfoList[i].data.userID == userId)
                {
                    if (UserInfoList[i].IsHasPlayer)
                    {
                        UserInfoList[i].UpdateMoney(money);
                        break;
                    }
                }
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
            // Unsubscribes the three ContentToView handlers that were added in Awake.
            RemoveListener();
        }
    }
}
