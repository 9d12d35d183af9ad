/*
 * Event with no fields, tagged GameEventID.ScreenView_AwardTime. It carries nothing but its ID, so
 * a handler has to read any numbers it needs from other state.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 恭喜发财次数
    /// </summary>
    public class SVAwardTimeResult : IDestroy, IEvent
    {
        public SVAwardTimeResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_AwardTime; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_AwardTime.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
