/*
 * Returns the result of a room password check for one room ID. There is no constructor, so RoomId
 * and Result start at 0 and false.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，进入房间密码结果
    /// </summary>
    public class HNRoomPsdResEvent : IEvent, IDestroy
    {
        public uint RoomId;
        public bool Result;

        #region IEvent Members

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_CheckRoomPsdRes_Event;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            // Both fields follow the event name in the log.
            string format = string.Format("EventType:{0},RoomId:{1},Result:{2}",
                HNHallEventID.Hall_CheckRoomPsdRes_Event, RoomId, Result);
            return format;
        }

        #endregion
    }
}
