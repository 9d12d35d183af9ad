/*
 * Packed payloads that hold fixed inline int arrays: the chip face values, ChipsCount long, and
 * the countdown time of each game state, GameStateCount long.
 */
using System;
using System.Runtime.InteropServices;

namespace Baccarat_New
{
    /// <summary>
    /// 筹码面值
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChipsNum
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.ChipsCount)]
        public int[] chipNum;
    }

    /// <summary>
    /// 各阶段倒计时
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CountingTime
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.GameStateCount)]
        public int[] countTime;
    }
}
