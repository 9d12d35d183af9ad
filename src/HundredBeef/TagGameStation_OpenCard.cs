/*
 * Extends the TagGameStation_Bet layout byte for byte (1265 bytes) with a card byte array,
 * per-entry counts and two int arrays, reaching 1331 bytes.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct TagGameStation_OpenCard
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

		public long iZhongZhu;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iQuYuZhu;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iQuYuZhuTrue;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iMyZhu;

		/// <summary>
		/// This is the same 25-byte card array as KAI_PAI's pai, but the fields after it differ in
		/// order and width.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
		public byte[] byCard;

		/// <summary>
		/// Counts are single bytes here, while KAI_PAI stores them as ints, so copying between the
		/// two needs a conversion for each element.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] byCardCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public int[] iComputePoint;

		/// <summary>
		/// This comes last here, whereas KAI_PAI places paiShape right after the cards, and the
		/// total works out as 1295 + 16 + 20 = 1331 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] paiShape;
	}
}
