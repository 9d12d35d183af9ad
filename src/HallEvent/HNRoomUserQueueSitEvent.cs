/*
 * Reports a queue-based seating: the desk number and a FindSelf flag set by the sender. EventType
 * is fixed, and ToSring logs both fields.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，用户排队坐下事件
    /// </summary>
    public class HNRoomUserQueueSitEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Defaults to 0 and false until the sender assigns these.
        /// </summary>
        public int DeskNo;
        public bool FindSelf;
        public HNRoomUserQueueSitEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get 
            {
                return HNHallEventID.Room_User_QueueSit_Event; 
            }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        #endregion

        #region IEvent Members

        public string ToSring()
        {
            string format = string.Format("EventType:{0},DeskNo:{1},FindSelf:{2}",
                   HNHallEventID.Room_User_QueueSit_Event,
                   DeskNo, FindSelf);
            return format;
        }

        #endregion
    }
}
