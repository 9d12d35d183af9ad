/*
 * Event carrying another player's desk info; isUpdate mirrors whether the message's handleCode was
 * non-zero.
 */
namespace XSHZ
{
    using Common;
    using EventHandleModel;
    using System;
    using System.Runtime.CompilerServices;

    public class PlayerInfoUpdateEvent : IDestroy, IEvent
    {
        public DeskPlayerInfo data;
        public bool isUpdate;

        public PlayerInfoUpdateEvent(DeskPlayerInfo info)
        {
            this.data = info;
        }

        public void DestroySelf()
        {
        }

        public virtual string ToSring()
        {
            return GameEventID.PlayerInfoUpdateEvent.ToString();
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.PlayerInfoUpdateEvent;
            }
        }
    }
}
