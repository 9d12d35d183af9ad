/*
 * Phone-code login request laid out like the name login, with a 16-element code buffer where that
 * one has a 64-element password. Field order and array sizes fix the bytes sent.
 */
namespace UserInterface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 手机验证码登录 (MDM_GP_LOGON / MSG_GP_S_LOGON_BY_PHONE). Pack=1: 64 + 16 + 4 + 64 = 148 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_LogonByPhoneStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName = new sbyte[64];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] szCode = new sbyte[16];

        public uint iHardType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMathineCode = new sbyte[64];
    }
}
