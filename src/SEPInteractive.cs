/*
 * Declares XLua interop types: a struct passed to Lua as a table, a delegate for calling Lua, and
 * an entry interface.
 */
using UnityEngine;
using System;
using XLua;
using CellInteraction;

[GCOptimize(OptimizeFlag.PackAsTable)]
public struct PushAsTableStruct
{
    public int x;
    public int y;
}

//Test Delegate
[CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);

internal interface IFunction
{
    UIPageBase RequestEnter(object o);
    Transform CreateEntry(object o);
}
