/*
 * Defines enums and packed message structs for the forest game's state, bets, history and jackpot
 * replies. The structs use Pack = 1 sequential layout, so their byte sizes and offsets follow
 * directly from field order.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Forest
{
    /// <summary>
    /// Because of [Flags], green = 3 carries both the red and yellow bits, so a
    /// HasFlag(ColorType.red) test is also true for green.
    /// </summary>
    [Flags]
    public enum ColorType : byte
    {
        none = 0,
        red = 1,
        yellow = 2,
        green = 3,
    }

    public enum ChipKind
    {
        Chip0 = 0,
        Chip1,
        Chip2,
        Chip3,
        Chip4,
        Chip5,
        Repeat,
        Unknow,
    }

    /// <summary>
    /// ASS_GM_GAME_INFO is set explicitly to 1, so the three command codes are 1, 2 and 3 rather
    /// than continuing from 180.
    /// </summary>
    public enum PlatformConstant
    {
        MDM_GM_GAME_FRAME = 150,		//游戏框架消息
        MDM_GM_GAME_NOTIFY = 180,       //游戏通知_匹配

        // 游戏框架命令码
        ASS_GM_GAME_INFO = 1,			//游戏信息
        ASS_GM_GAME_STATION = 2,		//游戏状态
        ASS_GM_FORCE_QUIT = 3,			//强行退出
    }

    public enum SeverGameState : byte
    {
        GS_WAIT_SETGAME = 0,

        /// <summary>
        /// GS_COLLECTION_BET, GS_PLAY_GAME and GS_WAIT_NEXT follow as 21, 22 and 23.
        /// </summary>
        GS_BET = 20,
        GS_COLLECTION_BET,
        GS_PLAY_GAME,
        GS_WAIT_NEXT
    };

    /// <summary>
    /// Starts at 1, so 0 has no name; the twelve values 1–12 match the 12-entry iMultiplying and
    /// i64Money arrays in count.
    /// </summary>
    public enum AwardResult : byte
    {
        ar_tz_r = 1,
        ar_tz_g,
        ar_tz_y,
        ar_hz_r,
        ar_hz_g,
        ar_hz_y,
        ar_xm_r,
        ar_xm_g,
        ar_xm_y,
        ar_sz_r,
        ar_sz_g,
        ar_sz_y,
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    struct T_SC_BetPackageResult_Error
    {
        public Int32 ierror;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct T_SC_GameStationBase
    {
        public byte byVersion;			//版本(主)
        public byte byVersion2;			//版本(副)

        public byte byBeginTime;		//开始时间
        public byte byBetTime;			//下注时间
        public byte byWaitTime;			//等待时间
        public byte byPlayTime;			//动画时间
        public byte byResultTime;		//结算时间
        /// <summary>
        /// An Int32 despite its prefix; the seven single bytes before it put it at offset 7.
        /// </summary>
        public Int32 byRestTime;		//剩余时间

        /// <summary>
        /// Per the field comment, a value of 0x4B splits into color 0x4B &amp; 7 = 3, stars (0x4B
        /// &gt;&gt; 3) &amp; 7 = 1 and direction 0x4B &gt;&gt; 6 = 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] byColor;			//颜色16进制【bit】{0-2}颜色，{3-5}星星，{6-7}方向->[00:全红灯亮;01:左-右;10:右-左}

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] byAnimal;			//动物

        public byte HistoryLength;		//历史记录长度
        public Int32 iAreaNoteLimit;	//玩家下注限制
        public Int32 iRateMoney;		//每次兑换玩家钱
        public Int32 iRateBet;			//游戏币最小单位

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Int32[] iMultiplying;	//倍率num of animal

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public Int32[] iNoteValue;		//下注值

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public THistory[] tHistory;		//历史记录

        public byte byRunRound;			//总游戏轮数{0-99},用于获奖概率

        public byte byRunRestTime;		//表盘剩余时间，用于断线重连游戏维持表盘

        public Int64 currentMoney;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    internal struct S_C_JackpotsResult
    {
        /// <summary>
        /// Five bytes in total, since Pack = 1 leaves no padding after the byte.
        /// </summary>
        public Byte bSuccess;
        public Int32 iError;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    internal struct S_C_GetAllInforResult
    {

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Int64[] i64Money;
        public Int64 i64Jackpots;
        public Int32 iAttenuation;
        public Int32 iError;
    }
}
