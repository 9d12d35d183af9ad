using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 转账记录 (151/5, HandleCode 0): the 9-byte head, then 10 MSG_GP_SC_BankTranRecord of 152 bytes
    /// (byCount of them used). 9 + 1520 = 1529 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BankTranRecords
    {
        public byte byCount;

        public int totalCount;

        public int Page;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1520)]
        public byte[] records = new byte[1520];
    }
}
