namespace ClientPlat
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 比赛报名结果 (room MDM_GR_MATCH): iApplyResult 1..8 join/cancel results. 4 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_ContestApplyResult
    {
        public int iApplyResult;
    }
}
