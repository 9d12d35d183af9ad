/*
 * Three ints with no StructLayout attribute, so it takes the default sequential layout of 12
 * bytes.
 */
namespace HundredBeef
{
	public struct C_S_UserNoteResult_Error
	{
		public int iChouMaType;

		public int iNoteArea;

		public int iError;
	}
}
