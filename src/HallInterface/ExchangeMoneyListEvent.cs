/*
 * Carries the full list of coin exchange offers. ShopContent collects one offer per item reply,
 * then copies them into _exchangeList and pushes this event on the end-of-list reply.
 */
using Common;
using EventHandleModel;
using HallEvent;
using System;
using System.Collections.Generic;

namespace HallInterface
{
    public class ExchangeMoneyListEvent : IDestroy,IEvent
    {
        public List<MSG_GP_MoneyExchage_List> _exchangeList;

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event;
            }
        }

        public ExchangeMoneyListEvent()
        {
            // Starts empty so the sender can append the buffered offers directly.
            _exchangeList = new List<MSG_GP_MoneyExchage_List>();
        }
        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event);
            return str;
        }
    }
}
