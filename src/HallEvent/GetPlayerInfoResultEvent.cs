/*
 * Carries a player info query result to hall listeners. The constructor stores the
 * MSG_GP_PLAYER_INFO payload, and the event always reports the fixed Hall_GetPlayerInfo_Event id
 * and its name.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 玩家信息查询结果事件
    /// </summary>
    public class GetPlayerInfoResultEvent : IEvent, IDestroy
    {
        public ClientPlat.MSG_GP_PLAYER_INFO data;

        public GetPlayerInfoResultEvent(ClientPlat.MSG_GP_PLAYER_INFO data)
        {
            this.data = data;
        }

        public Enum EventType
        {
            get { return HNHallEventID.Hall_GetPlayerInfo_Event; }
        }

        public string ToSring()
        {
            return HNHallEventID.Hall_GetPlayerInfo_Event.ToString();
        }

        /// <summary>
        /// The event holds nothing that needs releasing, so this is empty.
        /// </summary>
        public void DestroySelf()
        {
        }
    }
}
