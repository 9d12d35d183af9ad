/*
 * Tags a decimal-to-decimal delegate with CSharpCallLua so that Lua functions can be bound to it.
 */
using UnityEngine;
using XLua;

namespace XLuaTest
{
    [XLua.CSharpCallLua]
    public delegate decimal DecimalParam(decimal p);
    
}
