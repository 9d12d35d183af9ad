/*
 * Signal-only event tagged GameEventID.ScreenView_BetSingleRate. The parameterless constructor
 * sets nothing, so handlers learn only which event fired, and ToSring logs just that ID.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 单次下注金额
    /// </summary>
    public class SVBetSingleRateResult : IDestroy, IEvent
    {
        public SVBetSingleRateResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_BetSingleRate; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_BetSingleRate.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
