/*
 * Packed layout of a roll or continue result, parsed byte-for-byte by GameLogicTable.
 */
namespace XSHZ
{
    using Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public class CMD_S_TypeScroll
    {
        public long iWinMoney;
        public int iFreeGames;
        public int iPondType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
        public byte[] iTypeImgid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
        public byte[] iRemoveImgid;
        /// <summary>
        /// Thirty entries, the same as GameConfig.LineCount.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=30)]
        public int[] iLine;
        public long lUserMoney;
        public byte byIsFirstIntoFree;
    }
}
