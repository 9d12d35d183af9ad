/*
 * Delivers the super-user config under DataEventID.SuperConfig. By the time GameLogicTable queues
 * it, FishGameManager.instance.admin already holds the record's bSuperUser value. DestroySelf has
 * nothing to release.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_Super_ConfigEvent : IDestroy, EventHandleModel.IEvent
    {
        public S_C_SUPER_CONFIG data;
        public S_C_Super_ConfigEvent(S_C_SUPER_CONFIG config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.SuperConfig;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.SuperConfig.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
