// Stand-in for the XLua plugin: marks a value type passed to Lua without boxing, and how.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field)]
    public class GCOptimizeAttribute : Attribute
    {
        readonly OptimizeFlag flag;

        public OptimizeFlag Flag
        {
            get { return flag; }
        }

        public GCOptimizeAttribute(OptimizeFlag flag = OptimizeFlag.Default)
        {
            this.flag = flag;
        }
    }
}
