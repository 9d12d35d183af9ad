/*
 * A tip event for a bank deposit or withdrawal result. Both kinds share the
 * Bank_StoreAndDrawResult_Event id and its name as the type string, and the rest comes from
 * HNTipEvent.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 银行存取结果事件
    /// </summary>
    public class HNBankSoreAndDrawResultEvent : HNTipEvent
    {

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Bank_StoreAndDrawResult_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.Bank_StoreAndDrawResult_Event.ToString();
            }
        }
        #endregion
    }
}
