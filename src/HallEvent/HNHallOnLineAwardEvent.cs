/*
 * Defines two online-reward result events: one for a status query, one for a claim. Each carries
 * unsigned amount and time fields set by the sender, reports a fixed HNHallEventID value, and
 * formats every field into its ToSring log line.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 在线奖励查询结果事件
    /// </summary>
    public class HNHallOnLineAwardCheckResultEvent : IEvent, IDestroy
    {
        /// <summary>
        /// The unsigned type keeps the values at zero or above; the unit of time is set by whoever
        /// fills the field.
        /// </summary>
        public uint LeftTime;
        public uint AwardMoney;

        public HNHallOnLineAwardCheckResultEvent()
        {

        }

        #region IEvent Members

        public Enum EventType
        {
            get { return HNHallEventID.Hall_OnLineAwardCheckResult_Event; }
        }

        /// <summary>
        /// Logs the enum name followed by both fields, for example LeftTime:30 and AwardMoney:500.
        /// </summary>
        public string ToSring()
        {
            string lineInfo = string.Format("EventType:{0},LeftTime:{1},AwardMoney:{2}", HNHallEventID.Hall_OnLineAwardCheckResult_Event.ToString(), LeftTime, AwardMoney);
            return lineInfo;
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 领取在线奖励结果事件
    /// </summary>
    public class HNHallOnLineAwardDoResultEvent : IEvent, IDestroy
    {
        /// <summary>
        /// These three fields describe the amount just received and the next reward's time and
        /// amount; all default to 0.
        /// </summary>
        public uint CurrentGetMoney;
        public uint NextTime;
        public uint NextMoney;

        public HNHallOnLineAwardDoResultEvent()
        {

        }

        #region IEvent Members

        public Enum EventType
        {
            get { return HNHallEventID.Hall_OnLineAwardDoResult_Event; }
        }

        public string ToSring()
        {
            // All three values appear in the log, in declaration order.
            string lineInfo = string.Format("EventType:{0},CurrentGetMoney:{1},NextTime:{2},NextMoney:{3}", HNHallEventID.Hall_OnLineAwardDoResult_Event.ToString(), CurrentGetMoney, NextTime, NextMoney);
            return lineInfo;
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        #endregion
    }
}
