using System;
using System.Runtime.InteropServices;

namespace GoldenDragon
{
    /// <summary>
    /// 游戏开始 (ASS_S_GAME_BEGIN, 51); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_GameBegin
    {
    }

    /// <summary>
    /// 比倍结果 (ASS_S_SMALLGAME_RESULT, 72): the card drawn, the last ten cards and the win (0 when lost).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_DaXioRelult
    {
        public Int32 iCard;//开出的牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Int32[] iCardRecord;//历史记录
        public Int64 iWinMoney;//赢得分数
    }

    /// <summary>
    /// 水池 (ASS_S_UPDATE_POND, 83).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_Pond
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public Int64[] i64Pond;//水池
    }

    /// <summary>
    /// 库存信息 (S_C_MSG_STORE, 65); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_STOREMSG
    {
    }

    /// <summary>
    /// 开始滚动 (ASS_C_START_ROLL, 82): index of the base stake in iDiFen, multiple and lines.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_StartRoll
    {
        public Int32 byDeposit;//底分序号
        public Int32 byBeiShu;//倍数
        public byte byLines;//线数
    }

    /// <summary>
    /// 比倍 (ASS_C_DAXIAO_RESULT, 92): 0 small, 1 big, 2 middle.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_DaXiaoStart
    {
        public Int32 iMaxOrOther;
    }
}
