/*
 * Request for transfer records: the user id followed by a count, packed as two 4-byte ints with no
 * padding.
 */
using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 转账记录请求 (151/7; 151/5 old). 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_BankTranRecordReq
    {
        public int dwUserID;

        public int dwCount;
    }
}
