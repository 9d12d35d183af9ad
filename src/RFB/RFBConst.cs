/*
 * Gathers the RFB game's state and event codes, size constants, message IDs and the packed history
 * record. GameEvent and GameStates both number the five stages 0–4 and again 5–9 in the same
 * order. The byte-backed GameState jumps to 20 after Free. InitHistoryData takes its array sizes
 * from GameConstData, so changing MaxHistoryCount changes its packed size.
 */
using System;
using System.Runtime.InteropServices;
using Localization;
using UnityEngine;

namespace RFB
{
    //游戏状态
    public enum GameEvent : byte
    {
        GS_Free,
        GS_Bet,
        GS_Card,
        GS_Settle,
        GS_Jackpot,

        //--------------
        Free = 5,
        Bet,
        Card,
        Settle,
        Jackpot,
        //--------------

        AddPlayerList,//玩家进入
        AddRewardRecord,//结算完成

        UserBet,//玩家下注
        UserBetError,//玩家下注失败
        DeskPlayerIn,
        UserUp, //在线玩家个数改变

        RefreshDeskPlayerMoney, // 刷新桌面玩家的钱

        RecycleChips,//还钱和没钱事件

        ShowBlackBG,   //显示场景黑色背景

        AutoBet,//续压

        ShowJackpot,//结算界面的显示的奖池数据

        ShowJackpotNum,//改变结算界面的显示的奖池数据数字

        AddDayRankRecord,//日榜

        AddWekRankRecord,//周榜
    };

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct InitHistoryData
    {
        /// <summary>
        /// The unary plus has no effect; this gives 120 entries at one byte each.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = +GameConstData.MaxHistoryCount)]
        public byte[]	historyMap;

        /// <summary>
        /// 120 / 6 = 20 entries, so the struct packs to 140 bytes; integer division would drop any
        /// remainder if MaxHistoryCount were not a multiple of 6.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = +GameConstData.MaxHistoryCount/6)]
        public byte[]	cardShape;				//牌型
    }

    public struct GameConstData
    {
        public const int MaxPlayerCount = 180;                               //最大游戏人员（多少人可以进入场景）
        public const int BetAreas = 3;								  //下注区域
        public const int DeskSeatCount = 8;                          //桌上玩家数
        public const int GameStateCount = 5;								  //游戏状态数
        public const int ChipsCount = 3;									  //三种筹码
        public const int MaxHistoryCount = 120;						  //历史走韧数量
        public const int TimeLength = 12;							  // 时间
        public const int UserNameLength = 64;
    }

    /// <summary>
    /// Uses the same numbers as GameEvent's first ten members, but here the plain names are 0–4 and
    /// the GS_-prefixed names are 5–9.
    /// </summary>
    public enum GameStates
    {
        Free ,
        Bet,					//下注
        Card,	                //发牌动画
        Settle,                 //结算动画
        Jackpot,                //奖池动画

        GS_Free = 5,
        GS_Bet,
        GS_Card,
        GS_Settle,
        GS_Jackpot
    };

    public struct  RFB_ProtocolID
    {
        public const int C_S_XIA_ZHU =92;
        public const int S_C_XIA_ZHU_RESULT =93;
        public const int S_C_XIA_ZHU_ERROR =94;
        public const int S_C_DESK_PLAYER_IN =95;
        public const int S_C_PLAYER_LIST_REFRESH =96;
        public const int S_C_REFRESH_DESK_PLAYER_MONEY =97;
        public const int S_C_ADD_REWARD_RECORD =98;

        /// <summary>
        /// The five stage messages 100–104 run in the same order as the stages Free, Bet, Card,
        /// Settle and Jackpot.
        /// </summary>
        public const int S_C_FREE=100;
        public const int S_C_BET=101;
        public const int S_C_CARD=102;
        public const int S_C_SETTLE=103;
        public const int S_C_JACKPORT=104;
        public const int BT_AUTO_BET=105;
    }

    /// <summary>
    /// Free is 0 and Bet is 20; the next three members take 21, 22 and 23 by implicit increment.
    /// </summary>
    public enum GameState : byte
    {
        //游戏空闲状态
        Free = 0,

        //游戏下注状态
        Bet = 20,

        //游戏发牌动画状态
        Deing,

        //游戏结算状态
        Settle,

        //游戏jackpot结算状态
        Jackpot
    };
}
