/*
 * Broadcasts contest status: whether the match has begun and how many people are in it. EventType
 * is fixed to Room_MatchInfoBroadcast_Event, and ToSring logs both fields.
 */
using System;
using Common;
using EventHandleModel;
using ClientPlat;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，比赛信息广播事件
    /// </summary>
    public class HNRoomMatchInfoBroadcastEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Both fields default to false and 0 until the sender sets them.
        /// </summary>
        public bool isBegin;
        public int PeopleNum;
        public HNRoomMatchInfoBroadcastEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_MatchInfoBroadcast_Event;
            }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            string info = string.Format("EventType:{0},isBegin:{1},PeopleNum:{2}", HNHallEventID.Room_MatchInfoBroadcast_Event, isBegin, PeopleNum);
            return info;
        }

        #endregion
    }
}
