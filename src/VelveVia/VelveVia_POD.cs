/*
 * Shared definitions for one betting game: event and state enums, constants, fixed-layout message
 * structs, a task queue contract and protocol IDs. The structs use sequential layout with Pack = 1
 * and inline arrays of fixed length, so each marshals to an exact byte size with no padding, and
 * its arrays must be allocated to the declared length. Some array lengths equal enum counts: the
 * eleven-entry per-area note arrays match BetArea's betArea0 to betArea10, and the six-entry
 * iBetValue matches BetType's betType0 to betType5.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
namespace VelveVia
{
    public enum GameEventID
    {
        //obsol
        GameBeginBet = 0,
        Game_wait = 1,
        Game_kaijiang = 2,
        Game_finish = 3,
        Game_XiaZhuResultBack = 4,
        Game_Handoff = 5,
        Game_Begin = 6,

        Game_Xia_Zhu = 7,
        Game_Start_Play =8,
        Game_Show_Result =9,
        Game_End_Msg =10,//动画跑完后的消息
        Game_SuperState =11,//超端设置数据
        Game_StockResult =12,//超端当前库存
        /// <summary>
        /// Implicit values start here, so this member is 13, Game_PondResult is 14, and so on up to
        /// VTV_Chip at 35. Inserting or reordering any member from here down renumbers every later
        /// one.
        /// </summary>
        Game_NoneRepeat,
        Game_PondResult,//奖池
        Game_PondRankListResult,//奖池排行榜
        /// <summary>
        /// 服务器推送游戏中的用户金額
        /// </summary>
        Game_UpdateMoney,
        Game_UpdateBet,
        Game_UserJion,
        Game_UserUpResult,
        /// <summary>
        /// 输赢结果二
        /// </summary>
        Property_MyMoney,
        /// <summary>
        /// 赢的分数
        /// </summary>
        Property_MyWinSocre,
        Property_Pond,
        Secondary_HelpPanel,
        Secondary_RankPanel,
        Secondary_WinPanel,
        CTV_Start,
        CTV_Rate,
        CTV_History,
        CTV_UpdatePond,
        CTV_BetValueChange,
        CTV_PlayerJionResult,//玩家加入结果
        CTV_UpdateBet,
        CTV_UpdateMoney,
        CTV_PlayerUpResult,
        /// <summary>
        /// 有多枚筹码震动添加或者移除逻辑
        /// </summary>
        VTV_Chip,//vtv
    }

    /// <summary>
    /// Backed by byte, so a value can be cast straight from a one-byte field such as bGameStation.
    /// The values jump from 0 to 20, and casting an unlisted byte gives an unnamed enum value
    /// rather than an error.
    /// </summary>
    public enum GameState : byte
    {
        GS_WAIT_SETGAME = 0,//等待游戏设置
        GS_XIAZHU = 20,//同意状态
        GS_XIAZHU_FINISH = 21,//等待返回结果
        GS_KAIJIANG = 22,//游戏结束,等待下一轮开始
        GS_GAME_FINISH = 23,//结算
        GS_WAIT_NEXT = 24,//结算 -用户GS_GAME_FINISH
        GS_PAUSE = 25,//暂停
    }

    public struct GameConst
    {
        public const Int32 PlayerCount = 180;
    }

    /// <summary>
    /// Marshals to 221 bytes: 1 + 8 + 8 + 48 + 4 + 40 + 44 + 24 + 44. With Pack = 1 the two longs
    /// sit at offsets 1 and 9 without alignment padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameStation_0
    {
        public byte bGameStation;//游戏状态
        public long iMyMoney;//最大默认数量
        public long iSingleNoteLimit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Int32[] imultiplying;//倍率
        public Int32 itime;
        /// <summary>
        /// Same ten-entry length as GameEndMsg.iHistory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Int32[] iHistory;//开奖历史
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public Int32[] iOwnNotes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public Int32[] iBetValue;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public Int32[] iAllNotes;
    }


    /// <summary>
    /// Marshals to 108 bytes: four longs (32), twelve multipliers (48), itime (4) and six bet
    /// values (24).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameBeginStruct//游戏开始状态结构
    {
        public long iBaseNote;
        public long iLimitNote;
        public long iMyMoney;
        public long iSingleNoteLimit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Int32[] imultiplying;
        public Int32 itime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public Int32[] iBetValue;
    }


    /// <summary>
    /// Marshals to 73 bytes. The single-byte bIsShowResult puts iWinType at offset 57 rather than
    /// 60, because Pack = 1 adds no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameEndMsg//游戏结束结构
    {
        // 奖池算法运行成功

        public int iDesktionChageMoney;  // 服务器发送 的 iMyMoney += iDesktionChageMoney;桌面改变量

        // 压在各个区域的分数
        public int iOwnAllNote;

        // 总历史 开牌结果
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Int32[] iHistory;

        // 钱或者筹码
        public long iRealMoney;

        // 显示
        public byte bIsShowResult;

        // 赢的类型 ，怪物牛牛， 5条吉祥草 or 其他
        public Int32 iWinType;

        // 动物类型：可能就是索引: 12个区域
        public Int32 iAnimalType;

        /// <summary>依据iRealMoney, 取的数</summary>
        public Int64 i64UserMoney;
    }
    /// <summary>
    /// Marshals to 110 bytes. The single-byte bError and bDeskStation leave iType at offset 1 and
    /// iOwnNotes at offset 10.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameXiaZhuRsp//游戏开奖后返回服务器消息的结构
    {
        public byte bError; //用户下注 压 的 注数，不是金额
        public Int32 iType; //限额状态 例如：不足10，无下注
        public Int32 iOwnAllCountNote;
        public byte bDeskStation;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public Int32[] iOwnNotes;
        public Int32 iNoteNum;
        public Int64 iUserMoney;

        /// <summary>MAX_NOTEINDEX = 11 2016-08-24 11:20:11 新加协议下注的分数/筹码 12个区域下注的分数 </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public Int32[] iNotebyregion;
    }
    public interface ITaskQeuen
    {
        void AddTask(Task task);
        void AddTask(System.Action<long, long> work, long tmpNum, long tmpNum2);
        void StartTask();
        int GetLength();
        void NextTask();
        void Clear();
    }

    /// <summary>
    /// 下注区域
    /// </summary> 
    public enum BetArea
    {
        betArea0 = 0,
        betArea1 = 1,
        betArea2 = 2,
        betArea3 = 3,
        betArea4 = 4,
        betArea5 = 5,
        betArea6 = 6,
        betArea7 = 7,
        betArea8 = 8,
        betArea9 = 9,
        betArea10 = 10,
        /// <summary>
        /// NULL equals the number of areas, one past betArea10, so indexing an eleven-entry note
        /// array with it throws IndexOutOfRangeException.
        /// </summary>
        NULL = 11,
    }

    public enum BetType//筹码种类
    {
        betType0 = 0,
        betType1 = 1,
        betType2 = 2,
        betType3 = 3,
        betType4 = 4,
        betType5 = 5,

        /// <summary>
        /// NULL is one past betType5, which is also the length of the six-entry iBetValue arrays.
        /// </summary>
        NULL = 6,
    }
    /// <summary>筹码类型 6</summary>
    public enum BetPerson
    {
        self = 0,
        total = 1,
    }

    // 神秘的协议ID
    public struct ProtocolID
    {
        #region server
        /// <summary> 游戏开始 </summary>
        public const Int32 ASS_BEGIN = 55;
        /// <summary> 响应用户下注 </summary>
        public const Int32 ASS_XIAZHU = 56;
        /// <summary> 玩家.x.x游戏中 </summary>
        public const Int32 ASS_PLAY_GAME = 57;
        /// <summary> 等待返回结果 - 服务器端未开奖 </summary>
        public const Int32 ASS_SHOW_RESULT = 58;
        /// <summary> 赛车游戏结束,等待下一轮开始 - 服务器端开奖逻辑 </summary>
        public const Int32 ASS_NEWTURN_START = 59;
        /// <summary> 赛车游戏结算 </summary>
        public const Int32 ASS_CONTINUE_END = 60;
        /// <summary> 奖池排行榜 </summary>
        public const Int32 ASS_PondRankList = 120;
        /// <summary> 奖池处理推送 </summary>
        public const Int32 ASS_SC_PondUpdate = 99;
        /// <summary>
        /// No two constants here share a value: server IDs are 55 to 60, 99 and 120 to 123, and
        /// client IDs are 61 to 64 and 68.
        /// </summary>
        public const Int32 ASS_SC_PLAYER_JOIN = 121;
        /// <summary> 更新下注 </summary>
        public const Int32 ASS_SC_UPDATE_BET = 122;
        /// <summary> 更新玩家金额 </summary>
        public const Int32 ASS_SC_UPDATE_MONEY = 123;
         #endregion


        #region client
        /// <summary> 游戏玩家下注 </summary>
        public const Int32 ASS_XIAZHU_RESULT = 61;
        /// <summary> 响应玩家起立-此身子用于玩家留下记录 </summary>
        public const Int32 ASS_HANDOFF = 62;
        /// <summary> 响应超端设置 </summary>
        public const Int32 ASS_SUPER_SETTING = 63;
        /// <summary> 游戏暂停 </summary>
        public const Int32 ASS_GAME_PAUSE = 64;
        /// <summary> 超端当前库存 </summary>
        public const Int32 ASS_SUPER_STATE = 68;
        #endregion
    }
}
