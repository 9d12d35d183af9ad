// Stand-in for the XLua plugin: marks a delegate or interface that C# calls Lua through (XLua
// generates adapters for it; MoonSharp needs none).
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Property | AttributeTargets.Field)]
    public class CSharpCallLuaAttribute : Attribute
    {
    }
}
