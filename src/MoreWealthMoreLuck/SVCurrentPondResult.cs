/*
 * Event tagged GameEventID.ScreenView_CurrentPond, with an empty constructor and no fields. Unlike
 * CVUpdatePondResult, it carries no pond amount, only the fact that it fired.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 当前奖池金额
    /// </summary>
    public class SVCurrentPondResult : IDestroy, IEvent
    {
        public SVCurrentPondResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_CurrentPond; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_CurrentPond.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
