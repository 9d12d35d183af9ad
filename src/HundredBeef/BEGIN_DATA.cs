/*
 * Packed binary record whose fields follow declaration order with no padding, so it can be
 * marshaled directly against raw message bytes.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct BEGIN_DATA
	{
		public byte bReSendCard;

		public byte iMaxBase;

		/// <summary>
		/// Arrays are inline at their fixed SizeConst lengths, so the full size is
		/// 2+32+24+48+724+28 = 858 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] iNTdata;

		public long iShangZhuangLimit;

		public long iQiangZhuangMoney;

		public long iMaxZhu;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] i64ChoumaValue;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 362)]
		public short[] iNTlist;

		public int iGameBeen;

		public int iZhuangBaShu;

		public int iNowNtStation;

		public int iGameCount;

		public int iXiaZhuTime;

		public int iKaiPaiTime;

		public int iFreeTime;
	}
}
