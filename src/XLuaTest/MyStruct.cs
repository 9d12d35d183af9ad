namespace XLuaTest
{
    /// <summary>
    /// A value type passed to and from Lua through CustomValueTypeParam.
    /// </summary>
    public struct MyStruct
    {
    }
}
