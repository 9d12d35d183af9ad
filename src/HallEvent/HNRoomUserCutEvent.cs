/*
 * Reports that a user's connection was cut at a desk seat. The user, desk and seat are set through
 * the constructor, and ToSring logs them.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，用户断线事件
    /// </summary>
    public class HNRoomUserCutEvent : IEvent, IDestroy
    {
        public int UserID;
        public int DeskNo;
        public int LogicSeat;
        /// <summary>
        /// The parameter DeskNO differs from the field DeskNo only in case, and C# treats them as
        /// separate names.
        /// </summary>
        public HNRoomUserCutEvent(int UserID,int DeskNO,int LogicSeat)
        {
            this.UserID = UserID;
            this.DeskNo = DeskNO;
            this.LogicSeat = LogicSeat;
        }

        #region IEvent implementation

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_User_Cut_Event;
            }
        }

        #endregion

        #region IEvent Members

        public string ToSring()
        {
            // The log order is desk, seat, user, which differs from the constructor's user, desk,
            // seat order.
            string format = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",
                    HNHallEventID.Room_User_Cut_Event.ToString(),
                    DeskNo,LogicSeat,UserID);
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
