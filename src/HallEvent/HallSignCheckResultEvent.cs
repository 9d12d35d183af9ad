/*
 * Carries a sign-in query reply under the sign-check-result id: whether the player has already
 * signed, an amount, a day count and the amount for each wheel segment.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 签到查询结果事件
    /// </summary>
    public class HallSignCheckResultEvent : IEvent, IDestroy
    {
        public bool isSigned;
        public int iGetMoney;
        public int byCountDay;
        /// <summary>
        /// One amount per wheel segment.
        /// </summary>
        public int[] money;

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_SignCheckResult_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Hall_SignCheckResult_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
