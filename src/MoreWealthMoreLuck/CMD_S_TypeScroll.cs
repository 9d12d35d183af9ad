/*
 * Packed result packet for a 3×5 grid of image IDs with hit flags, line data, pond, free-game and
 * money fields. With Pack = 1 it totals 4+60+8+4+4+100+8+15+4 = 207 bytes, and field order fixes
 * every offset.
 */
using System;
using System.Runtime.InteropServices;
using JMGame;
using MoreWealthMoreLuck;
using UnityEngine;

namespace MoreWealthMoreLuck
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_TypeScroll
    {
        public int iWinMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public Int32[] iTypeImgid; //3*5

        public Int64 i64WinPond;
        public int iFreeGames;
        public int iWinType;       //中奖线路索引

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public Int32[] iLine;      //线的滚动类型

        public Int64	   lUserMoney; //总人员钱数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public byte[] iHitImgid; //3*5

        public int ExtraAward; //Game_Result结算后额外中奖
    }
}
