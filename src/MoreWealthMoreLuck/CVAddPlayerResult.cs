/*
 * Wraps one PlayerInfoData as an event tagged GameEventID.CVAddPlayer. The constructor stores the
 * value, EventType reports the tag, and ToSring formats the tag for logging.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 玩家加入,返回玩家显示信息
    /// </summary>
    public class CVAddPlayerResult : IDestroy, IEvent
    {
        public PlayerInfoData data;

        public CVAddPlayerResult(PlayerInfoData tmp)
        {
            this.data = tmp;
        }

        public Enum EventType
        {
            get { return GameEventID.CVAddPlayer; }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the text; the text holds only the event ID, not any
        /// player data.
        /// </summary>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.CVAddPlayer.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
