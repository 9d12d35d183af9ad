/*
 * Byte-packed, sequential record for one task in a server reply; TaskContent splits the raw buffer
 * into an array of these, and TaskItem copies each one into readable fields.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    ///MSG_GP_TASK_ITEM
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_TASK_ITEM
    {         
        public int taskId;//任务ID
        public int taskType;//任务类型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public SByte[] taskName;//任务名称
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public SByte[] taskDoc;//任务描述

        public int taskTarget;//任务目标
        public int curTarget;//任务当前达成值
        public int taskReward;//任务奖励（已改为货币数量）
        public byte taskState;//任务状态
        public int iconID;//奖励图标ID
        public int taskKinds;//任务种类 0为每日任务，1为充值任务

        #region 初始化变长
        /// <summary>
        /// Gives both text arrays their declared marshaled length of 50 before the struct's type is
        /// used to split a buffer.
        /// </summary>
        public void Init()
        {       
            this.taskName = new SByte[50];
            this.taskDoc = new SByte[50];
        }
        #endregion
    }
}
