/*
 * Packed settlement records for byte-level marshalling. Pack=1 removes padding, so field order and
 * field sizes fix the byte layout.
 */
namespace RFB
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	[Serializable]
	public struct S_C_Settle
	{
		public byte userIcon;
		/// <summary>
		/// Marshalled as exactly 64 inline entries, so the array must have that length when
		/// converted to bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
		public sbyte[] userName;
		[MarshalAs(UnmanagedType.Struct)]
		public HistoryData history;
		//赢的获得金币
		public long userWinMoney;
		public long myCurrentMoney;
	}

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	[Serializable]
	public struct S_C_GS_Settle
	{
		/// <summary>
		/// Nested structs are marshalled inline, so their size counts toward this record's layout.
		/// </summary>
		[MarshalAs(UnmanagedType.Struct)]
		public S_C_GS_Card baseCard;
		public byte userIcon;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
		public sbyte[] userName;
		public long userWinMoney;
	}
}
