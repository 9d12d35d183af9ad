/*
 * Packed, padding-free layout whose fields recur unchanged as the leading part of the Bet,
 * OpenCard and ShowResult layouts, so the same reading code can handle that part in all four.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct TagGameStation_Base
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

		/// <summary>
		/// These are signed bytes, so each stored value ranges from -128 to 127, and the whole
		/// layout totals 1161 bytes.
		/// </summary>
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
	}
}
