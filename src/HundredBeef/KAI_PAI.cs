/*
 * Packed binary record of a 25-byte array followed by three int arrays of 5, 5 and 4 entries, 81
 * bytes in all.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct KAI_PAI
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
		public byte[] pai;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] paiShape;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] iCardCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public int[] iComputePoint;
	}
}
