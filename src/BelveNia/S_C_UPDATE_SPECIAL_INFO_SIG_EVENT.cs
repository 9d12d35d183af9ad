/*
 * Carries one SpecialUser record. GameLogicTable raises one per record, in buffer order, under
 * DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT, followed by one S_C_UPDATE_SPECIAL_INFO_SIG_END
 * event. DestroySelf has nothing to release.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    public class S_C_UPDATE_SPECIAL_INFO_SIG_EVENT : IDestroy, EventHandleModel.IEvent
    {
        public SpecialUser data;
        public S_C_UPDATE_SPECIAL_INFO_SIG_EVENT(SpecialUser config)
        {
            this.data = config;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
