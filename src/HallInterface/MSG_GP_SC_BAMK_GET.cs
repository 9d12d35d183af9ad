using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 取钱结果 (151/3, HandleCode 0): wallet and bank after the withdrawal. 4 + 8 + 8 = 20 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_BAMK_GET
    {
        public int error;

        public long i64Money;

        public long i64Bank;
    }
}
