/*
 * Event raised when a player leaves, carrying only that player's user ID.
 */
namespace XSHZ
{
    using Common;
    using EventHandleModel;
    using System;
    using System.Runtime.CompilerServices;

    public class PlayerLeaveEvent : IDestroy, IEvent
    {
        public int userId;

        public void DestroySelf()
        {
        }

        public virtual string ToSring()
        {
            return GameEventID.PlayerLeaveEvent.ToString();
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.PlayerLeaveEvent;
            }
        }
    }
}
