/*
 * Holds a bank transfer reply as a packed 80-byte block: two 22-byte name buffers, one uint, then
 * four Int64 amounts.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_BANK_TRANS_RESULT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szSrcName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public sbyte[] szDestName;
        public uint uTaxMoney;
        /// <summary>
        /// Starts at byte offset 48 (22 + 22 + 4), because Pack=1 leaves no padding after the uint.
        /// </summary>
        public Int64 llMoney;
        public Int64 llSrcBank;
        public Int64 llDestBank;
        public Int64 llActualMoney;
    }
}
