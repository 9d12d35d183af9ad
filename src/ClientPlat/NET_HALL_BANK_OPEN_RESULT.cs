/*
 * Holds a bank-open reply as a packed 100-byte block: a 64-byte buffer, three uint values and
 * three Int64 amounts.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct NET_HALL_BANK_OPEN_RESULT
    {
        /// <summary>
        /// Raw signed bytes, not a string, so callers convert them before use.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szPswd;
        public uint uTransMoneyLimit;
        public uint uTransTax;
        public uint uTransMaxTax;
        public Int64 llWallet;
        public Int64 llBank;
        public Int64 llDragon;
    }
}
