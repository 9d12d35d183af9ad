/*
 * Login-by-name request with a fixed byte layout. Fields are marshalled in declared order with no
 * padding, so changing any order or array length changes what the server receives.
 */
namespace UserInterface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 账号登录 (MDM_GP_LOGON / MDM_GP_LOGON_BY_NAME). Pack=1: 64 + 64 + 4 + 64 = 196 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_LogonByNameStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName = new sbyte[64];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMD5Pass = new sbyte[64];

        public uint iHardType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMathineCode = new sbyte[64];
    }
}
