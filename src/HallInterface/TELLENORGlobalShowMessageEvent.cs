/*
 * Asks listeners to show a message. The text is white and stays for one second unless the sender
 * sets color or showTime.
 */
using System;
using Common;
using EventHandleModel;
using HallEvent;
using UnityEngine;

namespace HallInterface
{
    public class TELLENORGlobalShowMessageEvent : IDestroy ,IEvent
    {
        public string Msg;
        public Color color = Color.white;
        public float showTime = 1f;
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Global_ShowMessage_Event;
            }
        }

        public void DestroySelf()
        {
            
        }

        public string ToSring()
        {
            string str = string.Format("EventType:{0}", HNHallEventID.Global_ShowMessage_Event);
            return str;
        }
    }
}
