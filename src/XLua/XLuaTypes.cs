/*
 * Shared enums, delegates and an interface for the Lua binding layer. OptimizeFlag and HotfixFlag
 * are [Flags] with power-of-two values, so their members combine with bitwise OR.
 * GenFlag.GCOptimize is marked obsolete.
 */
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
        [Obsolete("use GCOptimizeAttribute instead")]
        GCOptimize = 1
    }

    [Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1
    }

    [Flags]
    public enum HotfixFlag
    {
        /// <summary>
        /// A zero flag adds no bits, so HasFlag(Stateless) is true for any HotfixFlag value.
        /// </summary>
        Stateless = 0,
        Stateful = 1,
        ValueTypeBoxing = 2,
        IgnoreProperty = 4,
        IgnoreNotPublic = 8,
        Inline = 16,
        IntKey = 32
    }

    public enum LazyMemberTypes
    {
        Method = 0,
        FieldGet = 1,
        FieldSet = 2,
        PropertyGet = 3,
        PropertySet = 4,
        Event = 5
    }

    public delegate bool ObjectCheck(IntPtr L, int idx);

    public delegate object ObjectCast(IntPtr L, int idx, object target);

    public interface RawObject
    {
        object Target { get; }
    }
}
