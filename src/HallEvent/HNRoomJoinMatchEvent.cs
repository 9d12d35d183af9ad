/*
 * Wraps the server's contest-application result in an event. The res payload is carried as it is,
 * and EventType is fixed to Room_JoinMatch_Event.
 */
using System;
using Common;
using EventHandleModel;
using ClientPlat;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，报名比赛结果事件
    /// </summary>
    public class HNRoomJoinMatchEvent : IEvent, IDestroy
    {
        public MSG_GR_ContestApplyResult res;
        public HNRoomJoinMatchEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_JoinMatch_Event;
            }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            // Returns only the enum name, without the "EventType:" prefix the other events use and
            // without any part of res.
            return HNHallEventID.Room_JoinMatch_Event.ToString();
        }

        #endregion
    }
}
