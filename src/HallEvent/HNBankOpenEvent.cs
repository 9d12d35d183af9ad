/*
 * A tip event for the result of opening the bank. It only fixes its id as Bank_Open_Event and its
 * type string as that name, and inherits the rest from HNTipEvent.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 打开银行结果事件
    /// </summary>
    public class HNBankOpenEvent : HNTipEvent
    {

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Bank_Open_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.Bank_Open_Event.ToString();
            }
        }
        #endregion
    }
}
