/*
 * Describes one friend entry as a packed 61-byte block.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_IM_GETFRIEND_RESULT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szNick;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szSocialName;
        /// <summary>
        /// A single byte, so with Pack=1 the next uint sits unaligned at offset 45 and the layout
        /// has to stay byte-exact.
        /// </summary>
        public sbyte byOnline;
        public uint uGroupID;
        public uint uSocialID;
        public uint uLogoID;
        public uint uFriendID;
    }
}
