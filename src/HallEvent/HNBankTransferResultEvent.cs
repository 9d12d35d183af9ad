/*
 * A tip event for a bank transfer result. It returns Bank_TransferResult_Event as its id and that
 * member's name as its type string, and inherits everything else from HNTipEvent.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 转账结果事件
    /// </summary>
    public class HNBankTransferResultEvent : HNTipEvent
    {

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Bank_TransferResult_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.Bank_TransferResult_Event.ToString();
            }
        }
        #endregion
    }
}
