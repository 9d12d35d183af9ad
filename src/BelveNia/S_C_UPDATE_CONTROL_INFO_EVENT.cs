/*
 * Carries one ControlInfo record. GameLogicTable raises one per record of a packed control-info
 * packet, all under DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT, with no closing event after the
 * last. DestroySelf has nothing to release.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_UPDATE_CONTROL_INFO_EVENT : IDestroy, EventHandleModel.IEvent
    {
        public ControlInfo data;
        public S_C_UPDATE_CONTROL_INFO_EVENT(ControlInfo config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
