/*
 * Signals that the account has logged in elsewhere, carrying a phone string. EventType is fixed to
 * Hall_OffsetLogin_Event.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    public class OffsetLoginEvent : IEvent, IDestroy
    {
        public string phone = string.Empty;

        public OffsetLoginEvent()
        {
            
        }

        #region IEvent Members

        public Enum EventType
        {
            get { return HNHallEventID.Hall_OffsetLogin_Event; }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        #endregion

        #region IEvent Members

        public string ToSring()
        {
            // Only the enum name is logged; phone is left out.
            return HNHallEventID.Hall_OffsetLogin_Event.ToString();
        }

        #endregion
    }
}
