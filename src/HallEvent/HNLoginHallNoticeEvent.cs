/*
 * Reports the outcome of the hall login to listeners, under the login-hall event id: IsSuccess
 * holds the result and CodeTip holds a message.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 大厅登录结果事件
    /// </summary>
    public class HNLoginHallNoticeEvent : IEvent, IDestroy
    {
        public bool IsSuccess;
        /// <summary>
        /// Starts as an empty string rather than null, so a listener can show it even when no tip
        /// was set.
        /// </summary>
        public string CodeTip = string.Empty;

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_LoginHall_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.Hall_LoginHall_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
