/*
 * Re-login request: the int user id comes first, so szMD5Pass starts at byte 4 and szSession at
 * byte 68, with no padding between them.
 */
namespace UserInterface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 断线重登 (MDM_GP_LOGON / MDM_GP_RELOGON). Pack=1: 4 + 64 + 64 = 132 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_ReConnect
    {
        public int userID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMD5Pass = new sbyte[64];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szSession = new sbyte[64];
    }
}
