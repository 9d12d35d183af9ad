/*
 * Packed record with no padding, so its marshaled size is 4+1+1+8+724+1+4 = 743 bytes, with the
 * 362 shorts taking 724 of them.
 */
using System.Runtime.InteropServices;

namespace HundredBeef
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct SHANG_ZHUANG
	{
		public int station;

		public byte shang;

		public byte qiang;

		public long iQiangZhuangMoney;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 362)]
		public short[] dzhuangstation;

		public byte success;

		public int bIsAi;
	}
}
