/*
 * Event tagged GameEventID.ScreenView_FrontPond with no payload. It holds no amount, so the value
 * to display must come from state outside the event.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    public class SVFrontPondResult : IDestroy, IEvent
    {
        public SVFrontPondResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_FrontPond; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_FrontPond.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
