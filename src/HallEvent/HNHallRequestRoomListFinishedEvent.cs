/*
 * Signals that a room list request returned, with bHasList set by the sender. EventType is fixed,
 * and ToSring logs only the event name.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，请求房间列表回来的事件
    /// </summary>
    public class HNHallRequestRoomListFinishedEvent : IEvent, IDestroy
    {
        public bool bHasList;
        public HNHallRequestRoomListFinishedEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get { return HNHallEventID.Hall_RequestRoomListFinished_Event; }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            // string.Format calls the enum's ToString, so the name is printed rather than the
            // number.
            string format = string.Format("EventType:{0}",
                HNHallEventID.Hall_RequestRoomListFinished_Event);
            return format;
        }

        #endregion
    }
}
