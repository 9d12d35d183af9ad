/*
 * Reports the outcome of a hall connection attempt. ConnectState and the socket Type are public
 * fields that the sender fills in, and ToSring logs both next to the fixed event ID.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，连接事件类
    /// </summary>
    public class HNHallConnectEvent : IEvent, IDestroy
    {
        /// <summary>
        /// There is no constructor, so this stays false and Type stays at its default value until
        /// the sender assigns them.
        /// </summary>
        public bool ConnectState;
        public Common.HNSocketType Type;
        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_Connect_Event;
            }
        }
        public string ToSring()
        {
            string format = string.Format("EventType:{0},ConnectState:{1},Type:{2}",
                  HNHallEventID.Hall_Connect_Event.ToString(),
                  ConnectState,Type);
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
