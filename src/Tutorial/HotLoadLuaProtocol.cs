/*
 * Types marked for Lua access with GenFlag.No, plus a plain parameter struct.
 */
namespace Tutorial
{
	using XLua;

	[LuaCallCSharp(GenFlag.No)]
	public interface Calc
	{
		int @add(int a, int b);
	}

	[LuaCallCSharp(GenFlag.No)]
	public enum TestEnum
	{
		E1,
		E2
	}

	public struct Param1
	{
		public int x;
		public string y;
	}
}
