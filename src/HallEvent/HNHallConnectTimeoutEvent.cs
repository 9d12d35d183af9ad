/*
 * Reports that a connection attempt on the socket named by Type timed out. EventType is fixed to
 * Hall_ConnectTimeout_Event, and ToSring logs that ID with the socket type.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，连接超时事件类
    /// </summary>
    public class HNHallConnectTimeoutEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Left at the enum's default value unless the sender sets it.
        /// </summary>
        public Common.HNSocketType Type;
        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_ConnectTimeout_Event;
            }
        }
        public string ToSring()
        {
            string format = string.Format("EventType:{0},Type:{1}",
                  HNHallEventID.Hall_ConnectTimeout_Event.ToString(),
                  Type);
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
