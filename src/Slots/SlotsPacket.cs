using System;
using System.Runtime.InteropServices;

namespace Slots
{
    /// <summary>
    /// 加减线 (87): bUp 1 加线, 0 减线.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_SelectLine
    {
        public byte bUp;
    }

    /// <summary>
    /// 全线 (88).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_FullLine
    {
        public byte byDeskStation;
    }

    /// <summary>
    /// 重置 (89); the request goes out without a body.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_Reset
    {
        public byte byDeskStation;
    }

    /// <summary>
    /// 最大投注 (90); the request goes out without a body. The table's station and its answers to
    /// the line and bet requests (61, 67, 68, 69, 70) carry the bet a line and the lines it holds.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_MaxBet
    {
        public byte byDeskStation;
        public Int32 iBetMoney;
        public Int32 iLineCount;
    }

    /// <summary>
    /// 切注 (81).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_AddScore
    {
        public byte byDeskStation;
    }

    /// <summary>
    /// 滚动结果 (62): the win of the spin and the free spins left.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_TypeScroll
    {
        public Int64 i64UserMoney;
        public Int32 iWinScore;
        public Int32 freeCount;
    }
}
