/*
 * Event objects that content classes publish on EventCenter for views to consume. Each class
 * returns from EventType its own GameEventID, the same id that listeners pass to AddEventListener.
 * Some carry a payload: a player-up int, joining player data, or a user id with a balance. ToSring
 * only formats the event id, and DestroySelf is empty in each class.
 */
using System;
using Common;
using EventHandleModel;
using ColorFul;

namespace ColorFul
{
    /// <summary>
    /// 滚动结束后向视图传入数据
    /// </summary>
    public class ContentToViewPlayerUpResult : IDestroy, IEvent
    {
        public int data;
        public ContentToViewPlayerUpResult(int _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.ContentToView_PlayerUp;
            }
        }

        /// <summary>
        /// Despite the similar name, this is a separate virtual method and does not override
        /// object.ToString.
        /// </summary>
        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_PlayerUp.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 开始之前向视图传入数据
    /// </summary>
    public class ContentToViewBasketRateResult : IDestroy, IEvent
    {
        /// <summary>
        /// Carries no data and only signals. BetView raises it after a single-bet refresh, and
        /// ColorfulGameContent raises it after the station message.
        /// </summary>
        public ContentToViewBasketRateResult()
        {
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.ContentToView_BasketRate;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_BasketRate.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 向视图传入用户加入的数据
    /// </summary>
    public class ContentToViewUserJoinResult : IDestroy, IEvent
    {
        /// <summary>
        /// The joining player's data as handed in by the publisher, exposed as a public field for
        /// the listener to read.
        /// </summary>
        public PlayerInfoData _data;
        public ContentToViewUserJoinResult(PlayerInfoData data)
        {
            this._data = data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.ContentToView_UserJoin;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_UserJoin.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 滚动时向视图传入数据
    /// </summary>
    public class ContentToViewGamePlayResult : IDestroy, IEvent
    {
        public ContentToViewGamePlayResult()
        {
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.ContentToView_Play;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_Play.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 向视图传入 拉霸上面玩家的余额
    /// </summary>
    public class ContentToViewUserMoneyUpdateResult : IDestroy, IEvent
    {
        /// <summary>
        /// Pairs a user id with that user's balance, so one event describes a single user's money.
        /// </summary>
        public int _userID;
        public long _userMoney;
        public ContentToViewUserMoneyUpdateResult(int userID, long userMoney)
        {
            this._userID = userID;
            this._userMoney = userMoney;
        }

        /// <summary>
        /// Every instance reports ContentToView_UserMoneyUpdate regardless of the id and money it
        /// carries.
        /// </summary>
        public Enum EventType
        {
            get
            {
                return GameEventID.ContentToView_UserMoneyUpdate;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_UserMoneyUpdate.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }
}
