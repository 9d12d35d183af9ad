/*
 * Byte-exact payloads for the RALNEVO table's phase notices, bet failure, banker change, player
 * join, money updates and robot banker, plus the client's bet request. Pack = 1 removes padding,
 * so each struct's size is the sum of its fields and must equal the received data length. Arrays
 * use ByValArray so their bytes lie inline.
 */
using System;
using System.Runtime.InteropServices;

namespace RALNEVO
{
    /// <summary>
    /// 空闲阶段
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GAME_FREE
    {
        public byte iZhuang;                    //庄家座位号 (255 无庄)
    }

    /// <summary>
    /// 下注阶段
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GAME_BET
    {
        public byte remindKick;                 //1: 本局不下注将被请出
    }

    /// <summary>
    /// 开牌阶段
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GAME_CARD
    {
        /// <summary>
        /// The message is 25 + 1 = 26 bytes; at five cards per hand, bpai[0..4] is the banker and
        /// area n (1 to 4) starts at index 5 * n.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[] bpai;                     //扑克内容 庄家在前,再四门各五张
        public byte playerHasBet;               //玩家是否自己下过注
    }

    /// <summary>
    /// 下注失败
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_BET_ERROR
    {
        /// <summary>
        /// Signed so the negative codes fit in a single byte.
        /// </summary>
        public sbyte iError;                    //-1 金币不足 -2 庄家金币不足 -3 已达下注上限
    }

    /// <summary>
    /// 换庄
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_ZHUANG_CHANGE
    {
        public byte byNowNtStation;             //庄家座位号
        /// <summary>
        /// The length follows GameConst.PlayerCount, so this struct is 1 + PlayerCount bytes and
        /// changes size with that constant.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] bZhuangList;              //上庄玩家列表
    }

    /// <summary>
    /// 玩家加入
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_PlayerIn
    {
        /// <summary>
        /// An int followed by a long, 12 bytes with no gap.
        /// </summary>
        public int UserId;
        public long Money;
    }

    /// <summary>
    /// 玩家分数更新
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_UpdateListMoney
    {
        public int iuserID;
        public long i64userMoney;
    }

    /// <summary>
    /// 机器人上庄 / 更新机器人钱
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_ROBOT_ZHUANG
    {
        /// <summary>
        /// 8 + 4 + 64 = 76 bytes; the same layout serves both robot messages.
        /// </summary>
        public long iUserMoney;
        public int HeadId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] iName;
    }

    /// <summary>
    /// 玩家下注
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CS_MSG_USER_BET
    {
        /// <summary>
        /// Two one-byte indexes, 2 bytes in all.
        /// </summary>
        public byte betAreaIndex;               //下注区域
        public byte chipsIndex;                 //筹码序号
    }
}
