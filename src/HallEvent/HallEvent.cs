/*
 * Defines two hall events, one for money changes and one for diamond changes. Each has an
 * EventType that starts at its own HNHallEventID value but can be reassigned, an empty
 * DestroySelf, and a ToSring that returns the event type's name.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    public class MoneyChangeEvent : IDestroy, IEvent
    {
        private Enum eventType = HNHallEventID.Hall_MoneyChange_Event;

        public Enum EventType
        {
            get
            {
                return eventType;
            }

            set
            {
                eventType = value;
            }
        }

        public void DestroySelf()
        {

        }

        /// <summary>
        /// Reports the current event type, so a type reassigned through the setter is reported as
        /// reassigned.
        /// </summary>
        public string ToSring()
        {
            return eventType.ToString();
        }
    }

    public class DiamondChangeEvent : IDestroy, IEvent
    {
        private Enum eventType = HNHallEventID.Hall_DiamondChange_Event;

        public Enum EventType
        {
            get
            {
                return eventType;
            }

            set
            {
                eventType = value;
            }
        }

        public void DestroySelf()
        {

        }

        public string ToSring()
        {
            return eventType.ToString();
        }
    }
}
