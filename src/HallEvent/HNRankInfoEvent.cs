/*
 * Delivers a leaderboard reply under the RankInfo_Event id: a success flag and the list of rows to
 * display.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 排行榜结果事件
    /// </summary>
    public class HNRankInfoEvent : IEvent, IDestroy
    {
        public bool IsSuccess;
        /// <summary>
        /// Created empty, so the list is not null before the raiser fills it; a failed reply can
        /// leave it with no items.
        /// </summary>
        public System.Collections.Generic.List<RankItemInfo> RankItems = new System.Collections.Generic.List<RankItemInfo>();

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.RankInfo_Event;
            }
        }

        public string ToSring()
        {
            return HNHallEventID.RankInfo_Event.ToString();
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion
    }
}
