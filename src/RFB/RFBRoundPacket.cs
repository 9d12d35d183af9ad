/*
 * Wire structs for the RFB round: the client's bet, the bet error, phase notices, history entries,
 * the jackpot with its top three and the reconnect snapshots and rank rows. Pack = 1 lays fields
 * end to end, and nested structs marked UnmanagedType.Struct are copied inline, so a snapshot's
 * size is the sum of its parts in declared order. Name arrays take their length from
 * GameConstData.UserNameLength.
 */
using System;
using System.Runtime.InteropServices;

namespace RFB
{
    //玩家下注 (92); betArea 3 为续压
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_UserBetInfo
    {
        /// <summary>
        /// The bet message is 1 + 8 + 1 + 4 + 4 = 18 bytes.
        /// </summary>
        public byte betArea;                    //下注区域
        public Int64 betMoney;                  //下注金额
        public byte betUserSeatNo;              //座位号
        /// <summary>
        /// Positions go out as Int32 scaled by 1000, so x = 0.25 is sent as 250 and fractions below
        /// 0.001 are lost.
        /// </summary>
        public Int32 betX;                      //下注位置 x*1000
        public Int32 betY;                      //下注位置 y*1000
    }

    //下注失败 (94)
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserBetError
    {
        public Int32 Error;                     //错误码
    }

    //空闲 (100)
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_Free
    {
    }

    //开始下注 (101)
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_Bet
    {
        public Int64 rewardMoney;               //奖池金额
        public Int32 totalPlayer;               //在线人员数
    }

    //一局的路单
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HistoryData
    {
        public byte historyMap;                 //红黑
        public byte cardShape;                  //牌型
    }

    //开奖前三名
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TopThreeUserInfo
    {
        public byte userIcon;
        public byte isVip;
        public Int64 userWinMoney;              //-1 为空位
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.UserNameLength)]
        public sbyte[] userName;
    }

    //开奖 (104)
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_Jackpot
    {
        /// <summary>
        /// Three entries are always laid out inline, empty slots included, so the jackpot is 3
        /// top-three records + 8 + 8 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public TopThreeUserInfo[] topThree;
        public Int64 myWinMoney;
        public Int64 totalMoney;
    }

    //断线重连 开牌阶段
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_GS_Card
    {
        /// <summary>
        /// The card-phase snapshot is the bet-phase snapshot followed by the card data, in that
        /// order.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public S_C_GS_Bet baseBet;
        [MarshalAs(UnmanagedType.Struct)]
        public S_C_Card cardData;
    }

    //断线重连 开奖阶段
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_GS_Jackpot
    {
        /// <summary>
        /// The jackpot-phase snapshot is the settlement snapshot followed by the jackpot payload.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public S_C_GS_Settle settleData;
        [MarshalAs(UnmanagedType.Struct)]
        public S_C_Jackpot jackpotData;
    }

    //排行榜记录
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RankInfo
    {
        public byte mysteriousCode;             //1 一批开始 2 一批结束
        public Int32 rankNum;
        public byte icon;
        public byte isVip;
        public Int64 winMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.UserNameLength)]
        public sbyte[] name;
    }

    //黑色背景 1上 2下
    public struct CG_BG_STATE
    {
        /// <summary>
        /// Declared as const bytes so they compare with a byte state without a cast.
        /// </summary>
        public const byte BG_OPEN = 1;
        public const byte BG_CLOSE = 2;
    }
}
