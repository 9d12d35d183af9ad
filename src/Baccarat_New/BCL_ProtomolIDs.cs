/*
 * Defines constants, message IDs, state codes, a view-binding interface and packed structs for a
 * five-area baccarat protocol. The three data structs are sequential with Pack = 1 and use inline
 * arrays, so field order and array sizes fix each packet's byte layout.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

  
namespace Baccarat_New
{
    public struct GameConstData
    {
        //游戏常量
        public const int MaxPlayerCount = 180;  //玩家个数   
        public const int GameMaxCount = 50; //游戏局数 露珠
        /// <summary>
        /// Five areas, so each per-area long[] below is 40 bytes and each per-area int[] is 20
        /// bytes.
        /// </summary>
        public const int BetAreas = 5;        //下注区域
        public const int DeskSeatCount = 8; //桌子旁观座位
        public const int GameStateCount = 4;//游戏阶段数
        public const int ChipsCount = 5;    //筹码数
        /// <summary>
        /// Gives historyData in SettleData 64 ints, 256 bytes.
        /// </summary>
        public const int MaxHistoryCount = 64;  //路子历史记录总数
    }

    public struct BJL_ProtocolID
    {
        public const int C_S_XIA_ZHU = 92;                      //请求下注
        public const int S_C_XIA_ZHU_RESULT = 93;               // 下注结果
        public const int S_C_XIA_ZHU_ERROR = 94;                //下注错误
        public const int S_C_DESK_PLAYER_CHANGE = 94;               // 桌子上玩家状态的改变
        public const int S_C_PLAYER_LIST_CHANGE = 95;               //玩家信息的改变
        public const int S_C_FREE = 100;                    // 空闲
        public const int S_C_BETING = 101;                      //下注 
        public const int S_C_DEING = 102;                       // 发牌    
        public const int S_C_DEAL = 104;                        // 等待下局  
        public const int S_C_SETTLE = 105;                      // 结算
    };


    //电脑状态
    public enum GameState : byte
    {
        /// <summary>
        /// Values are sparse (0, 5, 6, 20 to 23, 60), and all fit the byte backing type.
        /// </summary>
        GS_Free = 0,                // 空闲
        GS_DeskUserChange = 5,
        GS_PlayerListChange = 6,
        GS_Bet = 20,                    //下注
        GS_Deing = 21,                  //等待摊牌
        GS_Settle = 22,                 //比牌阶段
        GS_WaitNext = 23,               //等待下局
        GS_Deal = 60,                   //等待开始
    }

    /// <summary>
    /// 接口委托
    /// </summary>
    public delegate void InitView();
    /// <summary>
    /// Declares binding and event hooks; being internal, it is visible only within this assembly.
    /// </summary>
    internal interface IView
    {
        void BindObjects();
        void BindEvents();
        void RemoveEvents();
    }

    /// <summary>
    /// Totals 20 + 40 + 24 + 12 + 256 + 1 + 8 + 1440 = 1801 bytes, most of it the 180-entry
    /// playuserCurrentMoney array at the end.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    /// 结算数据
    public struct SettleData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.BetAreas)]
        public int[] winArea;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.BetAreas)]
        public long[] myAreaChangeMoney; //各下注区域玩家获得或失去的金额    
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public long[] TopThreeMoneyChange; //排行榜前三玩家获得或失去的金额
        /// <summary>
        /// Same length, 3, as TopThreeMoneyChange.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] TopThreeLogicNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.MaxHistoryCount)]
        public int[] historyData; //路子数据
        public byte winOrLose; //胜负结果
        public long myMoneychange; //我的金额的变化
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.MaxPlayerCount)]
        public long[] playuserCurrentMoney; //当前玩家的金额数量

    };
    /// <summary>
    /// Three long[5] arrays, 40 bytes each, 120 bytes in all.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    /// 下注数据
    public struct BetData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.BetAreas)]
        public long[] TotalBet; // 全部玩家在桌子上的下注(实际筹码设置的话还需要减去自己的下注数据)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.BetAreas)]
        public long[] TotalPlayerBet;// 全部玩家的下注数据合计
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConstData.BetAreas)]
        public long[] MyBet;// 自己的下注数据
    };

    /// <summary>
    /// Totals 6 + 16 + 16 + 4 = 42 bytes; these array sizes are literals rather than GameConstData
    /// values.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    /// 摆牌数据
    public struct Deing
    {
        //用户点数(0位为庄家)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] CardPoints;
        //庄牌牌型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] ZhuangCardType;
        //闲牌牌型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] XianCardType;
        //剩余牌数
        public int RemainCardNum;
    };
}
