/*
 * Defines the lock-timeout packet layout and the event ProcessGameLogic raises for it. The event
 * reports DataEventID.UnLockFish but carries no fields, because the handler pushes it without
 * decoding the packet.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    /// <summary>
    /// Two sequential ints, 8 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet= CharSet.Ansi)]
    public struct SUB_S_LOCK_TimeOut
    {
        public int dwChairID;//定锁玩家椅子号
        public int dwFishID;//锁定的鱼，无效鱼ID
    }

    
    public class SUB_S_LOCK_TimeOutEvent : IDestroy, EventHandleModel.IEvent
    {
        public SUB_S_LOCK_TimeOutEvent()
        {
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.UnLockFish;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.UnLockFish.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
