using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 转账金额不足 (151/4, HandleCode 114 / 115): the least amount allowed. 8 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BankTransfer_Less
    {
        public long i64Money;
    }
}
