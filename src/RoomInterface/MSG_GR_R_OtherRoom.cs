using System;
using System.Runtime.InteropServices;

namespace RoomInterface
{
    /// <summary>
    /// 用户已在别的房间 (100/3): the name of that room. 61 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_R_OtherRoom
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] szGameRoomName = new sbyte[61];
    }
}
