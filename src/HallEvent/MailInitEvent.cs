/*
 * Defines the hall events used by the mail feature: each reports a fixed HNHallEventID as its
 * EventType, carries a decoded packet in a public field for listeners to read, and has an empty
 * DestroySelf.
 */
using System;
using UnityEngine;
using Common;
using EventHandleModel;
using ClientPlat;

namespace HallEvent
{
    public class MailInitEvent : IDestroy,IEvent
    {
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_MailInit_Event;
            }
        }

        /// <summary>
        /// Filled by MailSocket from one mail-list reply; HallMailView builds one row from each
        /// event.
        /// </summary>
        public MSG_SC_MailEntity mail;
        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            return HNHallEventID.Hall_MailInit_Event.ToString();
        }
    }

    public class MailReadEvent : IDestroy,IEvent
    {
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_MailRead_Event;
            }
        }

        /// <summary>
        /// Every active MailItem receives this event and compares reward.mailId with its own id.
        /// </summary>
        public MSG_SC_MailReward reward;
        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            return HNHallEventID.Hall_MailRead_Event.ToString();
        }
    }

    public class MailNullEvent : IDestroy, IEvent
    {
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_MailNull_Event;
            }
        }

        public MSG_SC_MailReward reward;
        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            return HNHallEventID.Hall_MailNull_Event.ToString();
        }
    }
}
