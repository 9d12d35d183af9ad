/*
 * Request body that opens the bank for one user, sent as a single packed 4-byte user id.
 */
using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 打开银行 (151/1). 4 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_BANK_QUERY
    {
        public int dwUserID;
    }
}
