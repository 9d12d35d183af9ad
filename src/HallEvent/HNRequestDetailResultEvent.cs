/*
 * Carries a transfer-record request's outcome (a success flag and one page of records) to
 * listeners, tagged with the Bank_DonateDetail_Event id.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 转账记录结果事件
    /// </summary>
    public class HNRequestDetailResultEvent : HNTipEvent
    {
        /// <summary>
        /// Check this before reading list, which is null on failure.
        /// </summary>
        public bool isSuccess;
        /// <summary>
        /// One page of transfer records; null when the request failed.
        /// </summary>
        public System.Collections.Generic.List<ClientPlat.NET_HALL_BANK_TRANSLOG_RESULT> list;

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Bank_DonateDetail_Event;
            }
        }

        /// <summary>
        /// Must name the same id as EventType, as its string form.
        /// </summary>
        public override string enumType
        {
            get
            {
                return HNHallEventID.Bank_DonateDetail_Event.ToString();
            }
        }
        #endregion
    }
}
