/*
 * Defines the two result events that the card-exchange flow publishes through the event center.
 * Each carries the server's handle code and the money granted, and reports its event id both as an
 * enum and as that enum's name string.
 */
using System;

namespace HallEvent
{
    /// <summary>
    /// 充值卡
    /// </summary>
    public class HNHallCardChargeResultEvent : HNTipEvent
    {
        public int errorCode;
        public long money;

        public override System.Enum EventType
        {
            get
            {
                return HNHallEventID.ChargeCardInput_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.ChargeCardInput_Event.ToString();
            }
        }
    }

    /// <summary>
    /// 新手充值
    /// </summary>
    public class HNHallNewPlayerChargeResultEvent : HNTipEvent
    {
        public int errorCode;
        public long money;

        /// <summary>
        /// The new-player result is published under InvitationCardInput_Event, which ExchangeView
        /// subscribes to for its new-player handler.
        /// </summary>
        public override System.Enum EventType
        {
            get
            {
                return HNHallEventID.InvitationCardInput_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.InvitationCardInput_Event.ToString();
            }
        }
    }
}
