/*
 * Closes a special-user update: GameLogicTable pushes it with data = 1 after the per-record
 * events, even when the packet held no whole record. It reports
 * DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_UPDATE_SPECIAL_INFO_SIG_END : IDestroy, EventHandleModel.IEvent
    {
        public int data;
        public S_C_UPDATE_SPECIAL_INFO_SIG_END(int config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
