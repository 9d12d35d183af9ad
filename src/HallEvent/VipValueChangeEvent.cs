/*
 * Three hall events for the event system. Each implements IEvent with its hall event id as
 * EventType, and DestroySelf does nothing. RunStateChangeEvent carries the new BLMGameRunState and
 * RecieveNoticeEvent carries a GameRecordData, both set by the constructor. ToSring gives the
 * event type name, except on the VIP event, where it is empty.
 */
using EventHandleModel;
using System;

namespace HallEvent
{
    public class VipValueChangeEvent :  Common.IDestroy,IEvent
    {
        public Enum EventType
        {
            get { return HNHallEventID.Hall_VipValueChange_Event; }
        }

        public void DestroySelf()
        { }

        public string ToSring()
        {
            return string.Empty;
        }
    }

    public class RunStateChangeEvent : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Settable, unlike the VIP event's fixed getter, so the id can be replaced after
        /// construction.
        /// </summary>
        public Enum EventType { get; set; } = HNHallEventID.Hall_RunStateChange_Event;

        public BLMGameRunState currentState;

        public RunStateChangeEvent(BLMGameRunState state)
        {
            currentState = state;
        }

        public void DestroySelf()
        { }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class RecieveNoticeEvent : Common.IDestroy, IEvent
    {
        public Enum EventType { get; set; } = HNHallEventID.HallRecieveNoticeEvent;

        public GameRecordData data;

        public RecieveNoticeEvent(GameRecordData data)
        {
            this.data = data;
        }

        public void DestroySelf()
        { }

        /// <summary>
        /// Logging text is only the event id. The carried data is not included.
        /// </summary>
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
}
