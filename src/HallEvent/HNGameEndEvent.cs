/*
 * Represents a game-end notice as an event with no data: EventType always returns
 * HNHallEventID.Game_End_Event, and ToSring renders that value after an "EventType:" prefix.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，游戏结束事件
    /// </summary>
    public class HNGameEndEvent:IEvent,IDestroy
    {
        public HNGameEndEvent()
        {

        }

        #region IEvent implementation

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Game_End_Event;
            }
        }

        #endregion

        #region IDestroy implementation

        /// <summary>
        /// Holds nothing, so there is nothing to release.
        /// </summary>
        public void DestroySelf()
        {
        }

        #endregion

        #region IEvent Members

        public string ToSring()
        {
            return "EventType:" + HNHallEventID.Game_End_Event;

        }

        #endregion
    }
}
