/*
 * Delivers the decoded S_C_SWITCH_INFO packet to listeners of DataEventID.S_C_SWITCH_INFO_EVENT.
 * GameLogicTable creates it only when the packet passes the AssertSize call, and DestroySelf has
 * nothing to release.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_SWITCH_INFO_EVENT : IDestroy, EventHandleModel.IEvent
    {
        public S_C_SWITCH_INFO data;
        public S_C_SWITCH_INFO_EVENT(S_C_SWITCH_INFO config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_SWITCH_INFO_EVENT;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.S_C_SWITCH_INFO_EVENT.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
