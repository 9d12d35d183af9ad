/*
 * Reports the end of a match for one user with the award amount and award type. EventType is fixed
 * to Room_MatchOverEvent, and ToSring logs all three values.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，比赛结束
    /// </summary>
    public class HNRoomMatchOverEvent : IEvent, IDestroy
    {
        /// <summary>
        /// All three values default to 0 until the sender sets them.
        /// </summary>
        public int UserId;
        public int Award;
        public int AwardType;
        public HNRoomMatchOverEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_MatchOverEvent;
            }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            string info = string.Format("EventType:{0},UserId:{1},Award:{2},AwardType:{3}"
                , HNHallEventID.Room_MatchOverEvent, UserId, Award,AwardType);
            return info;
        }
        #endregion
    }
}
