/*
 * Delivers a VIP card purchase result. ShopContent sets message to an error text for known failure
 * codes or leaves it empty, and sets data to the decoded reply.
 */
using Common;
using EventHandleModel;
using HallEvent;
using System;

namespace HallInterface
{
    public class VIPChangeEvent : IDestroy ,IEvent
    {
        public string message;
        public MSG_GP_S_MemberCard_Recieve data;

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_VipBuyRecieve_Event;
            }
        }

        public VIPChangeEvent()
        {

        }

        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.Hall_VipBuyRecieve_Event);
            return str;
        }
    }
}
