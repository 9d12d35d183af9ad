/*
 * Reports a server login outcome: LoginState and the socket Type are filled in by the sender, and
 * ToSring logs them with the fixed Hall_LoginSever_Event ID.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，登陆事件类
    /// </summary>
    public class HNHallLoginSeverEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Stays false until it is assigned, since the class has no constructor that sets it.
        /// </summary>
        public bool LoginState;
        public Common.HNSocketType Type;
        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_LoginSever_Event;
            }
        }
        public string ToSring()
        {
            string format = string.Format("EventType:{0},LoginState:{1},Type:{2}",
                  HNHallEventID.Hall_LoginSever_Event.ToString(),
                  LoginState,Type);
            return format;

        }
        #endregion
        #region IDestroy implementation

        public void DestroySelf()
        {
        }

        #endregion
    }
}
