using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 取钱 (151/3) with the MD5 of the bank password. 8 + 64 = 72 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_BANK_GET
    {
        public long i64Money;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMD5Pass = new sbyte[64];
    }
}
