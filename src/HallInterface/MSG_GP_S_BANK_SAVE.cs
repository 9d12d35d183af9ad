/*
 * Deposit request body that holds only the amount, as one packed 64-bit value with no user id.
 */
using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 存钱 (151/2). 8 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_BANK_SAVE
    {
        public long i64Money;
    }
}
