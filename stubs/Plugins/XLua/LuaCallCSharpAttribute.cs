// Stand-in for the XLua plugin: marks a type Lua may call, with how its wrappers are made.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Property | AttributeTargets.Field)]
    public class LuaCallCSharpAttribute : Attribute
    {
        readonly GenFlag flag;

        public GenFlag Flag
        {
            get { return flag; }
        }

        public LuaCallCSharpAttribute(GenFlag gencode = GenFlag.No)
        {
            flag = gencode;
        }
    }
}
