/*
 * A tip event for the result of changing the bank password. It returns Bank_MondifyPSD_Event as
 * its id and that member's name as its type string, and leaves the rest to HNTipEvent.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 修改银行密码结果事件
    /// </summary>
    public class HNBankModifyPsdEvent : HNTipEvent
    {

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Bank_MondifyPSD_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.Bank_MondifyPSD_Event.ToString();
            }
        }
        #endregion
    }
}
