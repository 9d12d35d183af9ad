/*
 * Lays out a 126-byte friend request: a 22-byte sender nickname buffer, a 100-byte content buffer
 * and the target user ID.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_IM_ADDFRIEND
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szSrcNick;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public sbyte[] szContent;
        public uint uDestUserID;
    }
}
