/*
 * Carries one decoded S_C_FISH_NAME record from GameLogicTable to listeners of
 * DataEventID.S_C_FISH_NAME_EVENT. The event is created only after the packet passes the
 * AssertSize call, and DestroySelf has nothing to release.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_FISH_NAME_EVENT : IDestroy, EventHandleModel.IEvent
    {
        public S_C_FISH_NAME data;
        public S_C_FISH_NAME_EVENT(S_C_FISH_NAME config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_FISH_NAME_EVENT;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.S_C_FISH_NAME_EVENT.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
