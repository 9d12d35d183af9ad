/*
 * Signals that a game list request returned. bHasList is set by the sender, and EventType is fixed
 * to Hall_RequestGameListFinished_Event.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，请求游戏列表回来的事件
    /// </summary>
    public class HNHallRequestGameListFinishedEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Not included in ToSring, so the log does not show whether a list arrived.
        /// </summary>
        public bool bHasList;
        public HNHallRequestGameListFinishedEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get { return HNHallEventID.Hall_RequestGameListFinished_Event; }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return "EventType:"+HNHallEventID.Hall_RequestGameListFinished_Event.ToString();
        }

        #endregion
    }
}
