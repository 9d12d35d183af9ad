/*
 * Two rank-record events with the same shape, one RankInfo each, told apart only by EventType:
 * AddDayRankRecord for the day list and AddWekRankRecord for the week list.
 */
using Common;

namespace RFB
{
    /// <summary>
    /// UI Record菜单栏的龙虎斗用户日、周榜的更新数据
    /// </summary>
    //用戶日排行
    public class ADD_DAYRANK_RECORD : IDestroy, EventHandleModel.IEvent
    {
        //用户日排行
        public RankInfo data;

        public ADD_DAYRANK_RECORD(RankInfo _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.AddDayRankRecord; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //用戶周排行
    public class ADD_WEKRANK_RECORD : IDestroy, EventHandleModel.IEvent
    {
        //用戶周排行
        public RankInfo data;

        public ADD_WEKRANK_RECORD(RankInfo _data)
        {
            data = _data;
        }

        /// <summary>
        /// Fields and constructor match ADD_DAYRANK_RECORD, so this returned value is the only
        /// thing that separates the two.
        /// </summary>
        public System.Enum EventType
        {
            get { return GameEvent.AddWekRankRecord; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
}
