/*
 * Shares the TagGameStation_Bet layout and the OpenCard card fields up to byCardCount (1295
 * bytes), then ends with four longs instead of the point and shape arrays.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct TagGameStation_ShowResult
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

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
		public byte[] byCard;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] byCardCount;

		/// <summary>
		/// The four trailing longs add 32 bytes, so the full packed size is 1327 bytes, four fewer
		/// than OpenCard.
		/// </summary>
		public long iZhuangFen;

		public long iXianFen;

		public long iUserFen;

		/// <summary>
		/// The order matches tagResult's iZhuangFen, iXianFen, iUserFen sequence, but tagResult
		/// puts iNtWin and iGradeInfo before its iUserCurrentMoney.
		/// </summary>
		public long iUserCurrentMoney;
	}
}
