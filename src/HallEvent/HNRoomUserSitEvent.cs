/*
 * Carries a user's seat change in a room. The base class reports sitting down, and
 * HNRoomUserUpEvent reuses every field and the constructor to report standing up, changing only
 * the event ID and its log text.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，用户坐下事件
    /// </summary>
    public class HNRoomUserSitEvent : IEvent, IDestroy
    {
        public int UserID;
        public int DeskNo;
        public int LogicSeat;
        public int UserState;
        public bool bSuccess;
        public uint errCode;
        /// <summary>
        /// bSuccess is set to true for any error value passed in; the outcome is carried by errCode
        /// alone.
        /// </summary>
        public HNRoomUserSitEvent(int UserID, int DeskNo, int LogicSeat, int UserState,uint error)
        {
            this.UserID = UserID;
            this.DeskNo = DeskNo;
            this.LogicSeat = LogicSeat;
            this.UserState = UserState;
            this.bSuccess = true;
            this.errCode = error;
        }

        #region IEvent Members

        /// <summary>
        /// Declared virtual, so a HNRoomUserUpEvent seen through IEvent reports Room_User_Up_Event
        /// and not the sit ID.
        /// </summary>
        public virtual Enum EventType
        {
            get 
            {
                return HNHallEventID.Room_UserSit_Event; 
            }
        }

        #endregion

        #region IEvent Members

        public virtual string ToSring()
        {
            // UserState, bSuccess and errCode are left out of the log text.
            string format = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",
                   HNHallEventID.Room_UserSit_Event.ToString(),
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

    public class HNRoomUserUpEvent : HNRoomUserSitEvent
    {
        /// <summary>
        /// Passes every argument straight to the base constructor, so bSuccess is true here as
        /// well.
        /// </summary>
        public HNRoomUserUpEvent(int UserID, int DeskNo, int LogicSeat, int UserState,uint error) : base(UserID, DeskNo, LogicSeat, UserState,error) { }
        public override Enum EventType
        {
            get{
                return HNHallEventID.Room_User_Up_Event;
            }
        }

        /// <summary>
        /// Same layout as the base, with only the event name changed.
        /// </summary>
        public override string ToSring()
        {
            string format = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",
                   HNHallEventID.Room_User_Up_Event.ToString(),
                   DeskNo, LogicSeat, UserID);
            return format;
        }
    }
}
