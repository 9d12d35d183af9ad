/*
 * Event without fields, tagged GameEventID.ScreenView_BetTotalRate. It carries no data beyond its
 * event ID, and DestroySelf has nothing to release.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    public class SVBetTotalRateResult : IDestroy, IEvent
    {
        public SVBetTotalRateResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_BetTotalRate; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_BetTotalRate.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
