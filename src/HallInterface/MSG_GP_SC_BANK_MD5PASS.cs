using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 设置银行密码结果 (151/6, HandleCode 0); the body is not read. 64 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BANK_MD5PASS
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szNewMD5Pass = new sbyte[64];
    }
}
