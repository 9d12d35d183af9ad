/*
 * Carries one OnLineUserInfo record. GameLogicTable raises one per record of a packed online-user
 * packet, in buffer order, all under DataEventID.UpdateOnLineUserInfo. DestroySelf has nothing to
 * release.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_ON_LINE_UserEvent : IDestroy, EventHandleModel.IEvent
    {
        public OnLineUserInfo data;
        public S_C_ON_LINE_UserEvent(OnLineUserInfo config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.UpdateOnLineUserInfo;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.UpdateOnLineUserInfo.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
