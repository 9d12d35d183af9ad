using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 转账记录 (151/5) head: the first 9 bytes of MSG_GP_SC_BankTranRecords.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BankTranRecords_part1
    {
        public byte byCount;

        public int totalCount;

        public int Page;
    }
}
