/*
 * Reports a failed attempt to sit down, with Result and Tip from HNTipEvent. Both identifying
 * members return the same Room_UserSitError_Event value.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，用户坐下失败事件
    /// </summary>
    public class HNRoomUserSitErrorEvent : HNTipEvent
    {
        public HNRoomUserSitErrorEvent()
            : base()
        {
        }

        #region IEvent Members

        public override string enumType
        {
            get { return HNHallEventID.Room_UserSitError_Event.ToString(); }
        }

        public override Enum EventType
        {
            get { return HNHallEventID.Room_UserSitError_Event; }
        }

        #endregion

        #region IDestroy implementation

        /// <summary>
        /// Does not call the base, so Tip survives DestroySelf.
        /// </summary>
        public override void DestroySelf()
        {
        }

        #endregion
    }


}
