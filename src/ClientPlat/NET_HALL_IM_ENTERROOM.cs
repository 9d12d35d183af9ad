/*
 * Describes a 62-byte room-entry message: fixed 20- and 30-byte name buffers followed by three
 * uint identifiers for kind, name and room.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_IM_ENTERROOM
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public sbyte[] szGameName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public sbyte[] szRoomName;
        public uint uKindID;
        public uint uNameID;
        public uint uRoomID;
    }
}
