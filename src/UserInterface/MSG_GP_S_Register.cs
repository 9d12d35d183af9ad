/*
 * Registration request used for guest, phone and WeChat sign-up. Every field keeps a fixed slot,
 * so the two byte flags sit at offsets 0 and 1 and szHardID starts at 2.
 */
namespace UserInterface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 注册 / 游客 / 微信注册 (99/0); the reply with HandleCode 1 echoes it with szName and szPswd set.
    /// byFastRegister: 0 游客, 1 手机注册, 2 微信. Pack=1: 1 + 1 + 64 + 64 + 64 + 4 + 64 + 1 + 256 + 64 + 16 + 16 + 4 = 619 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_Register
    {
        public byte byFromPhone;

        public byte byFastRegister;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szHardID = new sbyte[64];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName = new sbyte[64];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szPswd = new sbyte[64];

        /// <summary>
        /// LogonTimes is a 4-byte int at offset 194, which is 1 + 1 + 64 + 64 + 64.
        /// </summary>
        public int LogonTimes;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szWeiXinName = new sbyte[64];

        public byte byBoy;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public sbyte[] szHeadUrl = new sbyte[256];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szUionID = new sbyte[64];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] vertifyCode = new sbyte[16];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] inviteCode = new sbyte[16];

        /// <summary>
        /// Unlike in the logon requests, iHardType is the last field here, at offset 615, after the
        /// two 16-element codes.
        /// </summary>
        public uint iHardType;
    }
}
