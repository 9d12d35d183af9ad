/*
 * Sequential, one-byte-packed layout of the game-station message that BytesToStruct fills from raw
 * bytes.
 */
namespace XSHZ
{
    using Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
    public class CMD_SC_GameStation
    {
        public long i64UserMoney;
        public int iScore;
        /// <summary>
        /// Fixed 31 (0x1f) ints, matching the size of GameConfig.TotalBets.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1f)]
        public int[] byOdds;
    }
}
