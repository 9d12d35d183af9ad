using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace FourBeef
{
    /// <summary>
    /// Each value names a client-side event; the summary of each member gives the type carried as
    /// its data payload, so a handler must cast to exactly that type.
    /// </summary>
    public enum DataEventID
    {
        /// <summary>
        /// 客户端准备数据　data = TCPOutPacket
        /// </summary>
        UserReady = 0,
        /// <summary>
        /// 客户端抢庄时间到　data = TCPOutPacket
        /// </summary>
        UserAskZhuang = 1,
        /// <summary>
        /// 客户端摊牌数据 data = TCPOutPacket
        /// </summary>
        UserTanPai = 2,
        /// <summary>
        /// 游戏等玩家进入 data=TagGameStation_Free
        /// </summary>
        GameWaitPlayer = 3,
        /// <summary>
        /// 游戏空闲时间 data = TagGameStation_Free
        /// </summary>
        GameFree = 4,
        /// <summary>
        /// 游戏准备时间 data = TagGameStation_Ready
        /// </summary>
        GameReady = 5,
        /// <summary>
        /// 游戏抢庄时间 data = TagGameStation_Zhuang
        /// </summary>
        GameZhuang = 6,
        /// <summary>
        /// 游戏摊牌时间,系统分牌_消息包 data = tagKaiPai
        /// </summary>
        GameOpenCard = 7,
        /// <summary>
        /// 游戏结束当前分数 data = tagResult
        /// </summary>
        GameResult = 8,
        /// <summary>
        /// 空闲界面 data = TagGameStation_Free
        /// </summary>
        GameStation_Free = 9,
        /// <summary>
        /// 游戏准备界面　data = TagGameStation_Ready
        /// </summary>
        GameStation_Ready = 10,
        /// <summary>
        /// 游戏抢庄界面　data = TagGameStation_Zhuang
        /// </summary>
        GameStation_Zhuang = 11,
        /// <summary>
        /// 游戏摊牌界面　data = TagGameStation_Card
        /// </summary>
        GameStation_Card = 12,
        /// <summary>
        /// 游戏结算界面 data = TagGameStation_Result
        /// </summary>
        GameStation_Result = 13,
    }
    /// <summary>
    /// Table size shared by the FourBeef packets: every per-player array below has SizeConst 4 to
    /// match this count.
    /// </summary>
    public struct GameConst
    {
        /// <summary>
        /// Changing this alone does not resize the packed arrays; their SizeConst values are
        /// literals and must be changed with it and with the server.
        /// </summary>
        public const Int32 PlayerCount = 4;
    }
    /// <summary>
    /// 玩家状态 服务器端
    /// </summary>
    public enum GameState : byte
    {
        /// <summary>
        /// 等待用户进入
        /// </summary>
        GS_GAME_WAIT_PLAYER = 22,
        /// <summary>
        /// 空闲
        /// </summary>
        GS_GAME_FREE = 23,
        /// <summary>
        /// 准备
        /// </summary>
        GS_GAME_READY,
        /// <summary>
        /// 抢庄
        /// </summary>
        GS_GAME_ZHUANG,
        /// <summary>
        /// 摊牌
        /// </summary>
        GS_OPEN_CARD,
        /// <summary>
        /// 计算得分
        /// </summary>
        GS_SETTLE_MONEY,
    }
    /// <summary>
    /// Values start at 1000 and count up by one, so each shape's number is its offset from 1000
    /// plus 1000; inserting a member shifts every later value.
    /// </summary>
    public enum PaiShape
    {

        /// <summary>配牌形态 对应客户端-100 || 牌型复杂</summary>
        EBCT_TYPE_NO_POINT = 1000,
        /// <summary>
        /// 牛一 9 8
        /// </summary>
        EBCT_TYPE_BULL_ONE,
        /// <summary>
        /// 牛二 10 8
        /// </summary>
        EBCT_TYPE_BULL_TWO,
        /// <summary>
        /// 牛三 J 7
        /// </summary>
        EBCT_TYPE_BULL_THREE,
        /// <summary>
        /// 牛四 A 4
        /// </summary>
        EBCT_TYPE_BULL_FOUR,
        /// <summary>
        /// 牛五 K 5
        /// </summary>
        EBCT_TYPE_BULL_FIVE,
        /// <summary>
        /// 牛六 9 6
        /// </summary>
        EBCT_TYPE_BULL_SIX,
        /// <summary>
        /// 牛七  A 7
        /// </summary>
        EBCT_TYPE_BULL_SEVEN,
        /// <summary>
        /// 牛八 J 8
        /// </summary>
        EBCT_TYPE_BULL_EIGHT,
        /// <summary>
        /// 牛九 K 9
        /// </summary>
        EBCT_TYPE_BULL_NINE,
        /// <summary>
        /// 牛牛 9 9
        /// </summary>
        EBCT_TYPE_BULL_joker,
        /// <summary>
        /// 五花牛 J Q
        /// </summary>
        EBCT_TYPE_BULL_JOKER,
        /// <summary>
        /// 炸弹牛 Q Q
        /// </summary>
        EBCT_TYPE_BULL_BULL,
    }
    // 神秘的协议ID
    public struct ProtocolID
    {
        /// <summary>
        /// Ids 137 to 140 are the player requests and 112 to 116 the server replies; the numbers
        /// must equal the server's, so never renumber them.
        /// </summary>
        public const Int32 ASS_USER_ASK_READY = 137;//用户玩家准备
        public const Int32 ASS_USER_ASK_ZHUANG = 138;//用户玩家抢庄
        public const Int32 ASS_GAME_ZHUANG = 139;//用户玩家确认庄家
        public const Int32 ASS_USER_TAN_PAI = 140;//用户玩家摊牌
        public const Int32 ASS_KAI_PAI = 112;//服务器端开牌
        public const Int32 ASS_RESULT = 113;//服务器端返回结果
        public const Int32 ASS_FREE_TIME = 114;//服务器端返回空闲
        public const Int32 ASS_GAME_READY = 115;//服务器端返回准备
        public const Int32 ASS_GAME_WAIT_PLAYER = 116;//服务器端返回等待进入
    }

    /// <summary>
    /// 数据
    /// </summary>
    /// 
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct TagGameStation_Card
    {
        /// <summary>
        /// With Pack = 1 there is no padding, so this byte is followed directly by iDownTime at
        /// offset 1, giving a fixed header of 1 + 4 + 4 = 9 bytes before iready.
        /// </summary>
        public byte byGameStaion;
        public int iDownTime;						/*倒计时时间*/
        public int iZhuang;
        /// <summary>PLAY_COUNT=4 bool iready[400] 准备信息</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iready;
        /// <summary>bool  pai[20] 牛牛牌</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] pai;
        /// <summary>PLAY_COUNT=4 牌形</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] paiShape;
        /// <summary>PLAY_COUNT=4 牌数</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iCardCount;


        /// <summary>
        /// Four ints, one per player, laid out right after iCardCount with no padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iComputePoint;

        /// <summary>
        /// Eight ints, twice the player count; this size must match the server layout byte for
        /// byte.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] iCardCornerMark;
        /// <summary>
        /// NIUOBJECT_CONUT = 11, EBCT_TYPE_COUNT	=	20牛牌倍数
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public int[] iNiuOdds;
    }
    /// <summary>
    /// Same leading byte plus int as the other station structs, so the station byte and countdown
    /// sit at the same offsets in each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct TagGameStation_Ready
    {
        /// <summary>
        /// One byte then an int; with Pack = 1 the int starts at offset 1, not 4.
        /// </summary>
        public byte byGameStaion;
        public int iDownTime;						/*倒计时时间*/

        /// <summary>PLAY_COUNT=4 bool iready[400] 准备信息</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iready;

        /// <summary>
        /// NIUOBJECT_CONUT = 11, EBCT_TYPE_COUNT	=	20牛牌倍数
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public int[] iNiuOdds;
    }
    /// <summary>
    /// Per-player amounts here are 8-byte longs, so this struct is larger than the int-based ones:
    /// iUserFen and iUserCurrentMoney take 32 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct TagGameStation_Result
    {
        /// <summary>
        /// Station byte at offset 0, countdown at 1, iZhuang at 5, iready at 9.
        /// </summary>
        public byte byGameStaion;

        /// <summary>倒计时时间</summary>
        public int iDownTime;
        /// <summary>
        /// Banker seat; read as a 4-byte int.
        /// </summary>
        public int iZhuang;

        /// <summary>PLAY_COUNT=4 bool iready[400] 准备信息</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iready;

        /// <summary>PLAY_COUNT=4 每局玩家输赢分数</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public long[] iUserFen;

        /// <summary>PLAY_COUNT=4 玩家当前身上有的钱</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public long[] iUserCurrentMoney;

        /// <summary>
        /// NIUOBJECT_CONUT = 11, EBCT_TYPE_COUNT	=	20牛牌倍数
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public int[] iNiuOdds;
    }
    /// <summary>
    /// iGameZhuangs is one byte per player, so each multiplier must fit in 0 to 255.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct TagGameStation_Zhuang
    {
        /// <summary>
        /// Layout begins like TagGameStation_Ready, then iGameZhuangs sits between iready and
        /// iNiuOdds.
        /// </summary>
        public byte byGameStaion;
        public int iDownTime;						/*倒计时时间*/

        /// <summary>PLAY_COUNT=4 bool iready[400] 准备信息</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iready;

        /// <summary>PLAY_COUNT=4 玩家抢庄倍数</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iGameZhuangs;

        /// <summary>
        /// NIUOBJECT_CONUT = 11, EBCT_TYPE_COUNT	=	20牛牌倍数
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public int[] iNiuOdds;
    }
    /// <summary>
    /// 自定义TCP结构体 【ASS_KAI_PAI = 112//服务器端开牌】【消息包】
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct tagKaiPai
    {
        /// <summary>BYTE pai[20] 牛牛牌</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] pai;
        /// <summary>PLAY_COUNT=4 牌形</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] paiShape;
        /// <summary>PLAY_COUNT=4 牌数</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iCardCount;
        /// <summary>
        /// Field order differs from TagGameStation_Card: here iDownTime and iZhuang come after the
        /// arrays, so the two structs cannot share a reader.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] iCardCornerMark;
        /// <summary>int iDownTime	倒计时时间</summary>
        public int iDownTime;
        /// <summary>
        /// int			iZhuang			庄
        /// </summary>
        public int iZhuang;
    }
    /// <summary>
    /// 游戏结束 消息包
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct tagResult
    {
        /// <summary>
        /// int iZhuang
        /// </summary>
        public int iZhuang;
        /// <summary>bool iready[400] 准备信息</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] iready;

        /// <summary>PLAY_COUNT=4 玩家身上输赢金额,[0,0,-100,100] = C0</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public long[] iUserFen;

        /// <summary>PLAY_COUNT=4 身上现有金额,初始 4000000, 便于计算 服务器返回4005800 </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public long[] iUserCurrentMoney;
        /// <summary>
        /// Explicit 4-byte marshaling keeps this field an int32 at the end of the packet, after 4 +
        /// 4 + 32 + 32 = 72 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int iDownTime;
    }
}
