/*
 * Carries one batch of diamond offers to listeners. ShopContent copies its buffered items into
 * diamondInfo when the server signals the end of the diamond list, then pushes the event.
 */
using Common;
using EventHandleModel;
using HallEvent;
using System;
using System.Collections.Generic;

namespace HallInterface
{
    public class DiamondInfoRecieveEvent : IDestroy, IEvent
    {
        public List<MSG_SC_DiamondInfo> diamondInfo;

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_DiamondInfo_Recieve_Event;
            }
        }

        public DiamondInfoRecieveEvent()
        {
            // Created empty so the sender can AddRange into it right after construction.
            diamondInfo = new List<MSG_SC_DiamondInfo>();
        }
        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.Hall_DiamondInfo_Recieve_Event);
            return str;
        }
    }
}
