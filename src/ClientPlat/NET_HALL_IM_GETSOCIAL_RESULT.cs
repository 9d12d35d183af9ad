/*
 * Describes one social group reply in 188 bytes: three fixed text buffers, four uint values and an
 * Int64 time value.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_IM_GETSOCIAL_RESULT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szCreatorNick;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szSocialName;
        /// <summary>
        /// This 120-byte buffer is the largest field and places uSocialID at offset 164 (22 + 22 +
        /// 120).
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
        public sbyte[] szNotice;
        public uint uSocialID;
        public uint uCreatorID;
        public uint uMemCount;
        public uint uMaxCount;
        public Int64 llCreateTime;
    }
}
