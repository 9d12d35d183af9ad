/*
 * Reply body pairing a user id with a fixed 32-slot nickname buffer. The array is preallocated, so
 * a new instance already has the length the marshaller expects.
 */
using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 玩家名 (154/1, HandleCode 0). 4 + 32 = 36 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_UserName
    {
        public int dwUserID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public sbyte[] nickName = new sbyte[32];
    }
}
