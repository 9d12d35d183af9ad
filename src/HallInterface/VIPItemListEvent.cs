/*
 * Carries the VIP card offers that ShopContent collects from item replies until the end-of-list
 * reply. The list is created in the constructor so the sender can append to it directly.
 */
using Common;
using EventHandleModel;
using HallEvent;
using System;
using System.Collections.Generic;

namespace HallInterface
{
    public class VIPItemListEvent : IDestroy,IEvent
    {
        public List<MSG_GP_S_MemberCard_Item> _exchangeList;

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_VIPItemRecieve_Event;
            }
        }

        public VIPItemListEvent()
        {
            _exchangeList = new List<MSG_GP_S_MemberCard_Item>();
        }
        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.Hall_VIPItemRecieve_Event);
            return str;
        }
    }
}
