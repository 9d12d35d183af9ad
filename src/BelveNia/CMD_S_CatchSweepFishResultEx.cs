using System;
using System.Runtime.InteropServices;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    /// <summary>
    /// Fields are marshalled in this order with no padding override, so the field order and types
    /// must match the server packet byte for byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet= CharSet.Ansi)]
    public struct CMD_S_CatchSweepFishResultEx
    {
        public int dwFireUser;									//玩家座椅号
        public int cbLockFishGroup;							//扫射鱼ID
        public int lFishScore;									//炸鱼得分，分炸鱼道具奖励和捕鱼本身得分。
        /// <summary>
        /// A one-byte signed field; moving or widening it changes the struct size checked by
        /// AssertSize, and the packet would be rejected.
        /// </summary>
        public sbyte bFishLvID;						//鱼种Id
    }
    /// <summary>
    /// 捕到扫射时的广播通知
    /// </summary>
    public class CMD_S_CatchSweepFishResultExEvent : IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_CatchSweepFishResultEx data;
        /// <summary>
        /// Wraps the packet for the sweep-catch broadcast.
        /// </summary>
        public CMD_S_CatchSweepFishResultExEvent(CMD_S_CatchSweepFishResultEx d)
        {
            this.data = d;
        }

        #region IEvent 成员

        /// <summary>
        /// Listeners subscribe by this id, so it must stay unique to this event.
        /// </summary>
        public Enum EventType
        {
            get
            {
                return DataEventID.SweepFishEx;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.SweepFishEx.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
