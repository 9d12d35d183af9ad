/*
 * Reports that desk information has arrived, using the Result and Tip fields of HNTipEvent. The
 * same enum value serves both EventType and the enumType string that the inherited ToSring prints.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，桌子信息到达事件
    /// </summary>
    public class HNRoomDeskInfoComeEvent : HNTipEvent
    {
        public HNRoomDeskInfoComeEvent()
            : base()
        {
        }

        #region IEvent Members

        public override string enumType
        {
            get { return HNHallEventID.Room_DeskInfoCome_Event.ToString(); }
        }

        public override Enum EventType
        {
            get { return HNHallEventID.Room_DeskInfoCome_Event; }
        }

        #endregion

        #region IDestroy implementation

        /// <summary>
        /// Does not call the base, so Tip is kept.
        /// </summary>
        public override void DestroySelf()
        {
        }

        #endregion
    }


}
