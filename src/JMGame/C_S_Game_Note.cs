using System.Runtime.InteropServices;

namespace JMGame
{
	/// <summary>
	/// Bet request and its reply (assistant ID 52): the client sends IsAdd and NoteType, the
	/// server answers with the five per-kind bets in nKindNote.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
	public struct C_S_Game_Note
	{
		public byte IsAdd;

		public int NoteType;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] nKindNote;
	}
}
