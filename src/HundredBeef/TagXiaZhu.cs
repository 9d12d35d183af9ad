/*
 * Packed record of three bytes, three ints and two longs, followed by long arrays of 5, 4 and 4
 * entries, 135 bytes in all.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct TagXiaZhu
	{
		public byte bReachMax;

		public byte bIsAi;

		public byte byStation;

		public int iBetArea;

		public int iChouMaType;

		public int iMoney;

		public long iMaxZhu;

		public long iZhongZhu;

		/// <summary>
		/// Has five entries, one more than each of the two 4-entry arrays after it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] iUserXiaZhu;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iQuYuZhu;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iQuYuZhuTrue;
	}
}
