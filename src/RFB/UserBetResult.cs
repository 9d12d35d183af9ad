/*
 * Packed per-bet record. Pack=1 leaves no padding, so the byte layout follows field order and size
 * exactly.
 */
namespace RFB
{
	using System;
	using System.Runtime.InteropServices;

	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct UserBetResult
	{
		public byte betUserSeatNo;
		public byte isAI;
		public long betMoney;
		public byte betArea;
		public int betX;
		public int betY;
		/// <summary>
		/// Both arrays are fixed at three inline entries, and arrays of another length won't
		/// marshal.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] areaTotalBetMoney;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] areaMyBetMoney;
	}
}
