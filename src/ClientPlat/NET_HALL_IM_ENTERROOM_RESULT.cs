/*
 * Extends the room-entry layout to 66 bytes by putting a friend ID before the kind, name and room
 * identifiers.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_IM_ENTERROOM_RESULT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public sbyte[] szGameName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public sbyte[] szRoomName;
        public uint uFriendID;
        public uint uKindID;
        public uint uNameID;
        public uint uRoomID;
    }
}
