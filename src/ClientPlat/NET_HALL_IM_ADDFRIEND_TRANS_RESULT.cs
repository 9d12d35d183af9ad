/*
 * Matches the friend request layout byte for byte in 126 bytes, but its trailing uint carries the
 * source user ID instead of the destination.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_IM_ADDFRIEND_TRANS_RESULT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szSrcNick;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public sbyte[] szContent;
        public uint uSrcUserID;
    }
}
