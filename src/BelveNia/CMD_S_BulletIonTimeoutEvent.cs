/*
 * Carries the server's notice that a player's bullet multiple has ended. ProcessGameLogic checks
 * the packet size, marshals the packet into CMD_S_BulletIonTimeout and wraps it in
 * CMD_S_BulletIonTimeoutEvent. Listeners tell that event apart by DataEventID.BulletIonTimeout.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using EventHandleModel;
using Common;
namespace BelveNia
{
    /// <summary>
    /// 子弹倍数失效
    /// </summary>
    [StructLayout(LayoutKind.Sequential,CharSet = CharSet.Ansi)]
    public struct CMD_S_BulletIonTimeout
    {
        /// <summary>
        /// Sequential layout with a single int makes Marshal.SizeOf 4, so the payload is read as
        /// one 4-byte player value.
        /// </summary>
        public int dwFireUser;	//玩家
    }

    /// <summary>
    /// 子弹倍数失效转发事件包
    /// </summary>
    public class CMD_S_BulletIonTimeoutEvent : IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_BulletIonTimeout data;
        public CMD_S_BulletIonTimeoutEvent(CMD_S_BulletIonTimeout d)
        {
            this.data = d;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.BulletIonTimeout;
            }
        }

        #endregion

        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.BulletIonTimeout.ToString();
        }
        #region IDestroy 成员

        public void DestroySelf()
        {
        }
        #endregion
    }
}
