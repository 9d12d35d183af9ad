using System;
using System.Runtime.InteropServices;

namespace RoomInterface
{
    /// <summary>
    /// 坐下 / 起立结果 (102/2 and 102/1, HandleCode 50/69/71 or 50/70/71): who, which desk, which seat
    /// and the new user state. 4 + 1 + 1 + 1 = 7 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_R_UserSit
    {
        public int dwUserID;
        public byte bDeskIndex;
        public byte bDeskStation;
        public byte bUserState;
    }
}
