/*
 * Wire layout of the seven-day list reply: seven item records followed by two 124-byte text
 * buffers. It is packed without padding, so the field order and sizes must match the received
 * bytes exactly.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

namespace RewardsInterface
{
    namespace Login7DaysReward
    {
        /// <summary>
        /// 7日登陆数据
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class MSG_GP_S_7DAY_LOGIN_LIST
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public MSG_GP_7DAY_LOGIN_ITEM[] mItem;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 124)]
            public byte[] szTimeDoc = new byte[124];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 124)]
            public byte[] szDoc = new byte[124];
        }
    }
}
