/*
 * Event object whose event type and text are both the hall's ancillary-panel-close event ID, and
 * whose DestroySelf does nothing.
 */
using System;
using Common;
using EventHandleModel;

namespace CellInteraction
{
    public class AncillaryEvent : IDestroy, IEvent
    {
        #region IEvent 成员

        public Enum EventType
        {
            get { return HallEvent.HNHallEventID.Hall_ancillaryPanelCloseEvent; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return HallEvent.HNHallEventID.Hall_ancillaryPanelCloseEvent.ToString();
        }

        #endregion
    }
}
