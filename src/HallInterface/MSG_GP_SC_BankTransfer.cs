using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 转账结果 (151/4, HandleCode 0): the amount taken from the bank and the amount that arrived. 8 + 8 = 16 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BankTransfer
    {
        public long i64TranMoney;

        public long i64ActualTransfer;
    }
}
