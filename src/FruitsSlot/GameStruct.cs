using System;
using System.Runtime.InteropServices;

namespace FruitsSlot
{
    /// <summary>
    /// 游戏开始 (ASS_S_GAME_BEGIN, 51); no field is read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameBegin_Data
    {
    }

    /// <summary>
    /// 加减倍数: sent with ASS_C_ADD_NOTE (81), isEnough 1 up, 0 down; the reply
    /// ASS_S_ADD_NOTE_RESULT (61) holds isEnough 0 when refused, else the new multiple in iAddScore.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_AddScore
    {
        public byte byDeskStation;
        public byte isEnough;
        public Int32 iAddScore;
    }

    /// <summary>
    /// 得分结果 (ASS_S_GETSCORE_RESULT, 65).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_WinScore
    {
        public Int32 iWinScore;
        public Int64 iUser64Money;
    }

    /// <summary>
    /// 选线结果 (ASS_S_SELECT_LINE_RESULT 67, ASS_S_FULL_LINE_RESULT 68); no field is read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_C_SelectLine
    {
    }

    /// <summary>
    /// 重置结果 (ASS_S_RESET_RESULT, 69); no field is read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_C_Reset
    {
    }

    /// <summary>
    /// 最大投注结果 (ASS_S_MAX_BET_RESULT, 70); the request ASS_C_MAX_BET (90) has no body.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_C_MaxBet
    {
        public byte byDeskStation;
        public Int32 iBetMoney;
        public Int32 iLineCount;
    }

    /// <summary>
    /// 奖池 (ASS_S_UPDATE_POND, 91).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_Pond
    {
        public Int64 i64Pond;
    }

    /// <summary>
    /// 有玩家进入 (ASS_GR_Desk_UserInfo_Join, 3).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct MSG_GP_Desk_UserData
    {
        public Int32 userId;
        public Int64 i64Money;
        public Int32 logoID;
        public Int32 memberValue;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName;
    }

    /// <summary>
    /// 更新玩家金币 (ASS_S_Win_Update_UserMoney, 101).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_Update_UserMoney
    {
        public Int32 userId;
        public Int64 i64Money;
    }

    /// <summary>
    /// 开始滚动 (ASS_C_START_ROLL, 82).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_C_StartRoll
    {
        public byte byDeskStation;
        public Int32 LineNum;
        public Int32 Straightbet;
    }

    /// <summary>
    /// 断线同步 (ASS_C_SYNC_GAMEDATA, 91).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_CS_SyncData
    {
        public Int32 iBetBaseMoney;
    }

    /// <summary>
    /// 领取得分 (ASS_C_GET_SCORE, 85).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_C_GetScore
    {
        public Int32 iGetType;
    }

    /// <summary>
    /// 小玛丽 (ASS_C_GET_MALI, 83); no field is sent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_C_GetMaLi
    {
    }
}
