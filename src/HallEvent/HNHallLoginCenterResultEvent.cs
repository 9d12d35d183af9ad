/*
 * Reports the login result from the center server through HNTipEvent. The inherited ToSring prints
 * the enumType name together with the Result and Tip fields.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，登陆事件类
    /// </summary>
    public class HNHallLoginCenterResultEvent : HNTipEvent
    {
        public HNHallLoginCenterResultEvent()
        {

        }

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_LoginCenterSeverResult_Event;
            }
        }
        /// <summary>
        /// Must match EventType, because the base class ToSring logs this string instead.
        /// </summary>
        public override string enumType
        {
            get 
            {
                return HNHallEventID.Hall_LoginCenterSeverResult_Event.ToString();
            }
        }
        #endregion

        #region IDestroy implementation

        /// <summary>
        /// Does not call base.DestroySelf, so Tip keeps its text.
        /// </summary>
        public override void DestroySelf()
        {
        }

        #endregion
    }
}
