/*
 * Carries a user detail query result. EventType starts as the by-ID query id and can be set, and
 * ToSring returns the name of whichever id is current.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 用户信息查询结果事件
    /// The sender re-tags EventType for a query by nickname.
    /// </summary>
    public class GetUserInfoResultEvent : IEvent, IDestroy
    {
        /// <summary>
        /// Listeners must match on the id actually set, because one class serves both lookup kinds.
        /// </summary>
        public Enum EventType { get; set; } = HNHallEventID.Hall_GetUserInfoByID_Event;

        public ClientPlat.MSG_GP_UsrInfo_Detail data;

        public GetUserInfoResultEvent(ClientPlat.MSG_GP_UsrInfo_Detail data)
        {
            this.data = data;
        }

        public string ToSring()
        {
            return EventType.ToString();
        }

        public void DestroySelf()
        {
        }
    }
}
