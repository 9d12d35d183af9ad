using System.Runtime.InteropServices;

namespace JMGame
{
	/// <summary>
	/// Start request (assistant ID 51) carrying the five per-kind bets.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct C_S_Game_Begin
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] nKindNote;
	}
}
