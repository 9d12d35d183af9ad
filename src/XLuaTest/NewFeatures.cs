/*
 * Test types for the Lua binding. MyEnum is exposed through LuaCallCSharp(GenFlag.No). The
 * delegates and IExchanger are tagged CSharpCallLua and cover int, enum, Vector3, MyStruct and
 * Array parameters.
 */
using System;
using System.Reflection.Emit;
using UnityEngine;
using XLua;

namespace XLuaTest 
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public enum MyEnum
    {
        E1 = 0,
        E2 = 1
    }

    [XLua.CSharpCallLua]
    public delegate int IntParam(int p);
    [XLua.CSharpCallLua]
    public delegate MyEnum EnumParam(MyEnum p);
    [XLua.CSharpCallLua]
    public delegate Vector3 Vector3Param(Vector3 p);
    [XLua.CSharpCallLua]
    public delegate MyStruct CustomValueTypeParam(MyStruct p);
    [XLua.CSharpCallLua]
    public delegate void ArrayAccess(Array arr);

    [XLua.CSharpCallLua]
    public interface IExchanger
    {
        void exchange(Array arr);
    }

}
