/*
 * Events that carry one value of the shared user info to views: a balance, a win amount and a
 * single-bet multiple, each tagged with its own GameEventID. BetView listens for the win and
 * single-bet ids. ToSring just formats the id, and DestroySelf is empty.
 */
using System;
using Common;
using EventHandleModel;

namespace ColorFul
{
    /// <summary>
    /// 用户余额
    /// </summary>
    public class PropertyUserMoneyResult : IDestroy, IEvent
    {
        public long data;
        public PropertyUserMoneyResult(long _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.ViewProperty_UserMoney;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ViewProperty_UserMoney.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 用户赢分
    /// </summary>
    public class PropertyUserWinMoneyResult : IDestroy, IEvent
    {
        /// <summary>
        /// BetView's handler formats this value and shows it as the win score.
        /// </summary>
        public long data;
        public PropertyUserWinMoneyResult(long _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                // The id is spelled viewproperty_WinMoney, in lower case, and is the same token
                // BetView registers its win handler under.
                return GameEventID.viewproperty_WinMoney;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.viewproperty_WinMoney.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 单倍下注
    /// </summary>
    public class PropertySingleResult : IDestroy, IEvent
    {
        /// <summary>
        /// BetView reacts to this id but takes the figure from GameConfig.BetMultiple, so the
        /// displayed value does not come from data.
        /// </summary>
        public int data;
        public PropertySingleResult(int _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.ViewProperty_SingleBet;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ViewProperty_SingleBet.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }
}
