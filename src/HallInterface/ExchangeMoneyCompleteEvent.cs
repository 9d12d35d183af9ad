/*
 * Carries one successful coin exchange result to listeners under the exchange-complete hall event
 * id; ShopContent decodes the server reply and sets result in an object initializer.
 */
using Common;
using EventHandleModel;
using HallEvent;
using System;

namespace HallInterface
{
    public class ExchangeMoneyCompleteEvent : IDestroy,IEvent
    {
        public MSG_GP_MoneyExchage_Succeed result;
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_ExchangeMoneyComplete_Event;
            }
        }

        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.Hall_ExchangeMoneyComplete_Event);
            return str;
        }
    }
}
