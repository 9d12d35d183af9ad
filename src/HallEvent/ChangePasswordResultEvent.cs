/*
 * A tip event for a password change result. It only sets its id to HNHallEventID.ChangePassword
 * and its type string to that member's name, and inherits the rest from HNTipEvent.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 修改密码结果事件
    /// </summary>
    public class ChangePasswordResultEvent : HNTipEvent
    {

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.ChangePassword;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.ChangePassword.ToString();
            }
        }
        #endregion
    }
}
