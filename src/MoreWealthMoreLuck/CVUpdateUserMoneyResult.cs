/*
 * Event tagged GameEventID.CVUpdateUserMoney that pairs a player ID and a balance with that
 * player's display data.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 玩家金额更新
    /// </summary>
    public class CVUpdateUserMoneyResult : IDestroy, IEvent
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public int userID;

        /// <summary>
        /// 玩家金额
        /// </summary>
        public long balanceMoney;

        public PlayerInfoData data;

        /// <summary>
        /// The parameter order differs from the field order, with the balance last: new
        /// CVUpdateUserMoneyResult(7, info, 900) gives userID 7 and balanceMoney 900.
        /// </summary>
        public CVUpdateUserMoneyResult(int ID, PlayerInfoData tmpData, long value)
        {
            this.userID = ID;
            this.data = tmpData;
            this.balanceMoney = value;
        }

        public Enum EventType
        {
            get { return GameEventID.CVUpdateUserMoney; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.CVUpdateUserMoney.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
