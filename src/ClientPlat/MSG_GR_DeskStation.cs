/*
 * Describes per-desk state as a packed 700-byte block made of four fixed arrays with 100 entries
 * each.
 */
using System;
using System.Runtime.InteropServices;
namespace ClientPlat
{
	// 桌子状态
	[Serializable]
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct MSG_GR_DeskStation
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]
		public byte[] bDeskStation;         // 桌子状态数组
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]
		public byte[] bDeskLock;            // 桌子锁定数组
		/// <summary>
		/// Each entry is four bytes, so this array takes 400 of the struct's 700 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]
		public int[] iBasePoint;             // 本桌底分
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]
		public byte[] bVirtualDesk;         // 是否是虚拟用户所在桌子. 需要CMD_GR_VUserIn_Desk回应
	}
}
