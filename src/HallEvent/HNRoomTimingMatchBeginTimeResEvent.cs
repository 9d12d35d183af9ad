/*
 * Returns the start time of a scheduled match session for a game and match ID. EventType is fixed
 * to Room_TimingMatchBeginTimeRes_Event, and ToSring logs all three values.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，请求定时赛 场次开始时间
    /// </summary>
    public class HNRoomTimingMatchBeginTimeResEvent : IEvent, IDestroy
    {
        public uint GameId;
        public int MatchId;
        /// <summary>
        /// Holds DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime BeginTime;
        public HNRoomTimingMatchBeginTimeResEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_TimingMatchBeginTimeRes_Event;
            }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            // DateTime.ToString() with no format uses the current culture, so the logged date
            // layout depends on the device.
            string info = string.Format("EventType:{0},GameId:{1},MatchId:{2},BeginTime:{3}", 
                HNHallEventID.Room_TimingMatchBeginTimeRes_Event, GameId,MatchId,BeginTime.ToString());
            return info;
        }

        #endregion
    }
}
