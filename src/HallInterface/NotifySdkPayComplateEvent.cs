/*
 * Carries an SDK payment completion with order id, product id and receipt data; each string starts
 * as empty rather than null, so readers can use it without a null check.
 */
using Common;
using EventHandleModel;
using HallEvent;
using System;

namespace HallInterface
{
    public class NotifySdkPayComplateEvent : IDestroy, IEvent
    {
        public string OderId = string.Empty;
        public string PrductId = string.Empty;
        public string Receipt_data = string.Empty;
        public Enum EventType
        {
            get
            {
                return HNHallEventID.NotifySDKPayComplate;
            }
        }

        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.NotifySDKPayComplate);
            return str;
        }
    }
}
