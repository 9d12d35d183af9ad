/*
 * Event tagged GameEventID.Secondary_RankPanel, with an empty constructor and no data, so raising
 * it conveys only which event occurred.
 */
using Common;
using EventHandleModel;
using System;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 二级菜单中的历史排行榜面板
    /// </summary>
    public class SecondaryRankPanelkResult : IDestroy, IEvent
    {
        public SecondaryRankPanelkResult() { }

        public Enum EventType
        {
            get { return GameEventID.Secondary_RankPanel; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Secondary_RankPanel.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
