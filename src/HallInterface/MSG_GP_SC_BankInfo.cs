/*
 * Reply body holding the wallet balance and then the bank balance, as two packed 64-bit fields
 * with no padding.
 */
using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 打开银行结果 (151/1, HandleCode 0). 8 + 8 = 16 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BankInfo
    {
        public long i64Wallet;

        public long i64Bank;
    }
}
