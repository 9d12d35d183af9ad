/*
 * Marks the last online-user packet: GameLogicTable pushes this payload-free event, reported as
 * DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT, without reading the packet body. The
 * constructor and DestroySelf do nothing.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT : IDestroy, EventHandleModel.IEvent
    {
        public S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT()
        {
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
