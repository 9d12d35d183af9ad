/*
 * A tip event for the agency verification result. It only supplies AgencyRightful_Event as its id
 * and that member's name as its type string, leaving the rest to HNTipEvent.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 代理商验证结果事件
    /// </summary>
    public class HNAgencyRightfulEvent : HNTipEvent
    {

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.AgencyRightful_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.AgencyRightful_Event.ToString();
            }
        }
        #endregion
    }
}
