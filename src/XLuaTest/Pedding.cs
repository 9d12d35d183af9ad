/*
 * A one-byte struct exposed to Lua with the default GC-optimize flag.
 */
using UnityEngine;
using XLua;


namespace XLuaTest
{
    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize(OptimizeFlag.Default)]
    public struct Pedding
    {
        public byte c;
    }
}
