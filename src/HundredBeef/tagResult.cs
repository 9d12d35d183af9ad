/*
 * Packed record of a 288-byte array, a 4-byte array and a 288-entry sbyte array, then four longs,
 * a 4-long array and a final long, 652 bytes in all.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct tagResult
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 288)]
		public byte[] byNoteInfo;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public byte[] byUserDeskStation;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 288)]
		public sbyte[] iResultInfo;

		public long iZhuangFen;

		public long iXianFen;

		public long iUserFen;

		public long iNtWin;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iGradeInfo;

		public long iUserCurrentMoney;
	}
}
