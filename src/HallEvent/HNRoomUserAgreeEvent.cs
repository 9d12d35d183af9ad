/*
 * Reports that the player in a desk seat agreed or declined to start. The values are fixed by the
 * constructor, EventType is Room_User_Agree_Event, and ToSring logs them.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，用户同意开始事件
    /// </summary>
    public class HNRoomUserAgreeEvent : IEvent, IDestroy
    {
        public int DeskNo;
        public int LogicSeat;
        public bool IsAgree;
        /// <summary>
        /// The parameters share the fields' names, so the assignments need this. to reach the
        /// fields.
        /// </summary>
        public HNRoomUserAgreeEvent(int DeskNo,int LogicSeat,bool IsAgree)
        {
            this.DeskNo = DeskNo;
            this.LogicSeat = LogicSeat;
            this.IsAgree = IsAgree;
        }

        #region IEvent implementation

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_User_Agree_Event;
            }
        }

        #endregion

        #region IEvent Members

        public string ToSring()
        {
            // Logs desk, seat and agreement after the event name, in the constructor's order.
            string format = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},IsAgree:{3}",
                    HNHallEventID.Room_User_Agree_Event.ToString(),
                    DeskNo, LogicSeat, IsAgree);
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
