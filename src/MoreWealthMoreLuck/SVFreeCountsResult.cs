/*
 * Event tagged GameEventID.ScreenView_FreeCounts that carries no data. The ID alone identifies it,
 * and ToSring prints just that ID for logging.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 免费次数
    /// </summary>
    public class SVFreeCountsResult : IDestroy, IEvent
    {
        public SVFreeCountsResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_FreeCounts; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_FreeCounts.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
