namespace ShareData
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 列表项头 (each kind / name / room record of the 101 lists starts with it): record size and data type. 8 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AssistantHead
    {
        public uint uSize;
        public uint bDataType;
    }
}
