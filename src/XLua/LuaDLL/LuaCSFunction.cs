/*
 * Delegate shape for C# callbacks that receive a raw Lua state pointer L and return an int.
 */
using System;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);
}
