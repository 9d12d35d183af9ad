/*
 * Matches the TagGameStation_Base layout byte for byte for its first 1161 bytes, then adds one
 * long and three 4-long arrays, for 1265 bytes in total.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct TagGameStation_Bet
	{
		public byte byGameStaion;

		public byte bMaxBase;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
		public byte[] bCardShapeBase;

		public int iXiaZhuTime;

		public int iKaiPaiTime;

		public int iFreeTime;

		public int iRemaindTime;

		public int iNowNtStation;

		public int iGameBeen;

		public int iZhuangBaShu;

		public int iGameCount;

		public long i64NtWin;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 288)]
		public sbyte[] iResultInfo;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 362)]
		public short[] idzhuangstation;

		public long i64ShangZhuangLimit;

		public long i64MaxNote;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] i64RectNoteMax;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] i64ChoumaValue;

		/// <summary>
		/// The fields from here on are the ones this layout adds, and OpenCard and ShowResult
		/// repeat everything up to iMyZhu unchanged.
		/// </summary>
		public long iZhongZhu;

		/// <summary>
		/// These three arrays all have 4 entries, whereas TagXiaZhu's iUserXiaZhu has 5, so an
		/// index loop over one can't be reused for the other unchanged.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iQuYuZhu;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iQuYuZhuTrue;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iMyZhu;
	}
}
