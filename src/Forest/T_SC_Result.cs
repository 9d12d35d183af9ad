/*
 * Fixed binary layout of one result message: sequential and packed with no padding, with every
 * array marshalled inline at its declared length, which a filled instance must match.
 */
using System;
using System.Runtime.InteropServices;

namespace Forest
{
    /// <summary>
    /// 开奖结果 消息包
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct T_SC_Result
    {
        public int byplaytime;
        public byte bySetpType;
        public byte byResultNum;
        public byte bySelectNum;
        public byte byMultiple;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] byfirstAnimal;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] byStopRunAinamalNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] byFinger;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public byte[] bywinArea;
        public byte ByWinAreaNum;
        public byte byHistoryLen;
        /// <summary>
        /// Begins at byte 57: the int and four single bytes take 8, then three 12-byte arrays and
        /// one 11-byte array take 47, then two single bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public THistory[] tHistory;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public byte[] byResultAnimal;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public byte[] byResultColor;
    }
}
