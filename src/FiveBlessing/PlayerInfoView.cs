/*
 * Keeps a row of player seat widgets in step with room events. Join, leave and balance-change
 * events raised by the content page go to handlers that fill the first empty seat, clear the seat
 * holding a user ID, or update that seat's money. Init gathers the seat components from the
 * children into UserInfoList, and every handler searches that list in order. The listeners are
 * registered in Awake and removed only in OnDestroy, so events are also handled while the view is
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FiveBlessing
{
    public class PlayerInfoView : ViewBase
    {
        public PlayerInfoContent _Content;//内容页面

        /// <summary>
        /// Seat slots in the hierarchy order returned by GetComponentsInChildren; AddPlayer fills
        /// them front to back, so the first free slot in this order receives the next joining
        /// player.
        /// </summary>
        public System.Collections.Generic.List<PlayerInfoItem> UserInfoList;//玩家信息列表

        public PlayerInfoView() { }

        //unity 生命周期，初始化自身参数
        protected override void Awake()
        {
            base.Awake();
            // The handlers registered here index UserInfoList, which Init creates, so an event
            // handled before Init has run would find the list null.
            AddListener();
            _Content = FiveBlessingGameController.Instance.GetContentPage<PlayerInfoContent>(ContentEnum.PlayerInfoContent);
        }

        //获取UI实例化内容
        protected override void BindGameObject()
        {
            base.BindGameObject();
        }

        //已经实例化的UI提供事件绑定
        protected override void EventBind()
        {
            base.EventBind();
        }

        //事件移除
        protected override void EventRemove()
        {
            base.EventRemove();
        }

        //做一些游戏进入的自身参数设置
        protected override void Init()
        {
            base.Init();
            UserInfoList = new System.Collections.Generic.List<PlayerInfoItem>();
            // The parameterless overload skips inactive objects, so only seat items that are
            // active at this moment become slots; it also checks this object itself.
            PlayerInfoItem[] tmpCaption = this.transform.GetComponentsInChildren<PlayerInfoItem>();
            UserInfoList.AddRange(tmpCaption);
        }

        //监听内容页面下发的事件
        private void AddListener()
        {
            AddEventListener(GameEventID.ContentToView_PlayerUp, GamePlayerUpResult);
            AddEventListener(GameEventID.ContentToView_UserJoin, ContentToviewUserJoinResult);
            AddEventListener(GameEventID.ContentToView_UserMoneyUpdate, ContentToViewUserMoneyUpdateResultFuc);
        }

        //移除监听
        private void RemoveListener()
        {
            RemoveEventListener(GameEventID.ContentToView_PlayerUp, GamePlayerUpResult);
            RemoveEventListener(GameEventID.ContentToView_UserJoin, ContentToviewUserJoinResult);
            RemoveEventListener(GameEventID.ContentToView_UserMoneyUpdate, ContentToViewUserMoneyUpdateResultFuc);
        }

        //用户退出执行移除
        private void GamePlayerUpResult(EventHandleModel.IEvent evt)
        {
            // The as-cast yields null for any other event class, so each event ID must always
            // carry its matching result type.
            ContentToViewPlayerUpResult temp = evt as ContentToViewPlayerUpResult;
            RemovePlayer(temp.data);
        }

        //用户加入
        private void ContentToviewUserJoinResult(EventHandleModel.IEvent evt)
        {
            ContentToViewUserJoinResult tmp = evt as ContentToViewUserJoinResult;
            AddPlayer(tmp._data);
        }

        //用户余额更新
        private void ContentToViewUserMoneyUpdateResultFuc(EventHandleModel.IEvent evt)
        {
            ContentToViewUserMoneyUpdateResult tmp = evt as ContentToViewUserMoneyUpdateResult;
            UpDateMoney(tmp._userID, tmp._userMoney);
        }
        /// <summary>
        /// 加入房间
        /// </summary>
        /// <param name="_data"></param>
        public void AddPlayer(PlayerInfoData _data)
        {
            int length = UserInfoList.Count;
            for (int i = 0; i < length; i++)
            {
                // Takes the first slot whose IsHasPlayer is false. When every slot is taken the
                // join is dropped without notice, and a user ID that is already seated is not
                // checked, so a repeated join occupies a second slot.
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
            int length = UserInfoList.Count;
            for (int i = 0; i < length; i++)
            {
                // Matches on both the stored user ID and IsHasPlayer, so a hidden slot that still
                // holds an old user's data is skipped; an ID that is not seated changes nothing.
                if (UserInfoList[i].data.userID == _userID && UserInfoList[i].IsHasPlayer)
                {
                    UserInfoList[i].HideItem();
                    break;
                }
            }
        }

        /// <summary>
        /// 更新玩家余额
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="money"></param>
        public void UpDateMoney(int userId, long money)
        {
            int length = UserInfoList.Count;
            for (int i = 0; i < length; i++)
            {
                // Same search as RemovePlayer: only the first seated slot with this ID gets the
                // new balance, and unknown IDs are ignored.
                if (UserInfoList[i].data.userID == userId && UserInfoList[i].IsHasPlayer)
                {
                    UserInfoList[i].UpdateMoney(money);
                    break;
                }
            }
        }

        //unity 生命周期 初始函数
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        //unity 生命周期
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        //unity 生命周期，释放内存，资源释放
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Paired with AddListener in Awake; removing here rather than in OnDisable keeps the
            // handlers active while the view is hidden.
            RemoveListener();
        }
    }

}
