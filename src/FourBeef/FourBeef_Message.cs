/*
 * Declares the four-beef message ids and the packed wire layouts exchanged with the server. Each
 * request shares its assistant id with the matching broadcast, so only the direction tells a
 * client request from a server message. Every struct uses sequential layout with Pack = 1, so
 * fields carry no padding, and their order and sizes must match the server byte for byte.
 */
using System;
using System.Runtime.InteropServices;

namespace FourBeef
{
    /// <summary>
    /// 消息ID: 请求与服务器广播用同一个助手ID (见 ProtocolID)
    /// </summary>
    public enum NNCowMessage : uint
    {
        /// <summary>
        /// HN_C_* and HN_S_* members with the same ProtocolID are equal enum values, so a switch
        /// cannot list both as cases, and ToString may return either name.
        /// </summary>
        HN_C_USER_READY = ProtocolID.ASS_USER_ASK_READY,
        HN_C_USER_ASK_ZHUANG = ProtocolID.ASS_USER_ASK_ZHUANG,
        HN_C_TAN_PAI_HANDLE = ProtocolID.ASS_USER_TAN_PAI,

        HN_S_ALL_USER_READY = ProtocolID.ASS_USER_ASK_READY,
        HN_S_ALL_USER_ASK_ZHUANG = ProtocolID.ASS_USER_ASK_ZHUANG,
        HN_S_ALL_GM_ZHUANG = ProtocolID.ASS_GAME_ZHUANG,
        HN_S_TAN_PAI_HANDLE_RESULT = ProtocolID.ASS_USER_TAN_PAI,
        HN_S_ALL_GM_KAIPAI = ProtocolID.ASS_KAI_PAI,
        HN_S_ALL_GM_RESULT = ProtocolID.ASS_RESULT,
        HN_S_ALL_GM_FREE = ProtocolID.ASS_FREE_TIME,
        HN_S_ALL_GM_READY = ProtocolID.ASS_GAME_READY,
        HN_S_ALL_GM_RUN = ProtocolID.ASS_GAME_WAIT_PLAYER,
    }

    /// <summary>
    /// 空闲/等待玩家 数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct TagGameStation_Free
    {
        /// <summary>
        /// With Pack = 1 this struct is 1 + 4 + 11 × 4 = 49 bytes, and iNiuOdds must hold exactly
        /// 11 entries to marshal.
        /// </summary>
        public byte byGameStaion;
        public int iDownTime;						/*倒计时时间*/
        /// <summary>
        /// NIUOBJECT_CONUT = 11 牛牌倍数
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public int[] iNiuOdds;
    }

    /// <summary>
    /// 服务器端返回空闲 消息包
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct tagFree
    {
        /// <summary>
        /// A single four-byte countdown; the ready and game-start packets below have the same
        /// shape.
        /// </summary>
        public int iDownTime;
    }

    /// <summary>
    /// 服务器端返回准备 消息包
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct tagReadyData
    {
        public int iDownTime;
    }

    /// <summary>
    /// 抢庄开始 消息包
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct S_C_GameStart
    {
        public int iDownTime;
    }

    /// <summary>
    /// 用户准备 (请求与广播)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct S_C_UserAskReady
    {
        /// <summary>
        /// A four-byte seat followed by a one-byte ready flag, 5 bytes in all.
        /// </summary>
        public int byStation;
        public byte isReady;
    }

    /// <summary>
    /// 用户抢庄 (请求与广播)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct S_C_UserAskZhuangs
    {
        public int byStation;
    }

    /// <summary>
    /// 用户摊牌 (请求与广播)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct S_C_UserTanPai
    {
        public int byStation;
    }
}
