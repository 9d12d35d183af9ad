/*
 * Carries a sign-in reply to listeners under the sign-result hall id: a result code and a money
 * amount, both filled in by whoever raises the event. The event holds nothing to release, so
 * DestroySelf is empty.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 签到结果事件 (iRs 1 is a win of iGetMoney)
    /// </summary>
    public class HNHallSignResultEvent : IEvent, IDestroy
    {
        public int iRs;
        public int iGetMoney;

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_SignResult_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Hall_SignResult_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
