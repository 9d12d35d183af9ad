namespace ShareData
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 救济金 (inline in MSG_GR_R_LogonResult; no caller reads its fields): whether it was given, times
    /// given today and the amount. 1 + 4 + 8 = 13 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RECEIVEMONEY
    {
        public byte bNeedReceive;
        public int iReceiveCount;
        public long i64Money;
    }
}
