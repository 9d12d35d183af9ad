/*
 * Packed record of an int, a 30-int array, a 5-int array and a long, 4+120+20+8 = 152 bytes.
 */
using System.Runtime.InteropServices;

namespace JMGame
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct S_C_Game_Config
	{
		public int iGameState;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public int[] Kind_Odds;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] nKindNote;

		public long i64GameMoney;
	}
}
