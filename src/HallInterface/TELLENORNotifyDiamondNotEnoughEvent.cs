/*
 * Carries no data; only its NotifyDiamondNotEnough id signals to listeners that diamonds ran
 * short, and ToSring reports that id alone.
 */
using System;
using Common;
using EventHandleModel;
using HallEvent;

namespace HallInterface
{
    /// <summary>
    /// 钻石不足事件
    /// </summary>
    public class TELLENORNotifyDiamondNotEnoughEvent : IDestroy,IEvent
    {
        public Enum EventType
        {
            get
            {
                return HNHallEventID.NotifyDiamondNotEnough;
            }
        }

        public void DestroySelf()
        {
            
        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.NotifyDiamondNotEnough);
            return str;
        }

    }
}
