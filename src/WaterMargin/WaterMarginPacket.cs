using System;
using System.Runtime.InteropServices;

namespace WaterMargin
{
    /// <summary>
    /// 游戏开始 (51); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameBegin_Data
    {
    }

    /// <summary>
    /// 场景 (GS_WAIT_ARGEE).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStation_Base
    {
        public byte bIsAdministrator;       //超端
        public long i64UserMoney;           //玩家金币
        public int iBetMin;                 //最小单线下注
        public int iLineCount;              //线数
    }

    /// <summary>
    /// 加减注 (81, bUp 1 加 0 减) and its result (61: new bet per line, player's money).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_AddScore
    {
        public byte bUp;
        public int iAddScore;
        public long iUserScore;
    }

    /// <summary>
    /// 购买数量结果 (60); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_BulletCount
    {
    }

    /// <summary>
    /// 滚动结果 (62).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_TypeScroll
    {
        public long iUserScore;             //玩家金币
        public long iWinScore;              //赢分
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public int[] iTypeImgid;            //图标
    }

    /// <summary>
    /// 玛丽 (63); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_MaLi
    {
    }

    /// <summary>
    /// 可以比倍 (64): the last ten cards.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_BiBeiData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] iBiBeiData;
    }

    /// <summary>
    /// 得分 (65): the win taken and the player's money.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_WinScore
    {
        public long iWinScore;
        public long i64UserMoney;
    }

    /// <summary>
    /// 比倍结果 (66): the card, the last ten cards and the win (0 when lost).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_DaXioRelult
    {
        public int iCard;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] iCardRecord;
        public long iWinMoney;
    }

    /// <summary>
    /// 超端玩家信息 (90); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_SpuerUpdate
    {
    }

    /// <summary>
    /// 超端控制参数 (91); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_SuperUadateControl
    {
    }

    /// <summary>
    /// 得分 (85): 0 takes the win.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_GetScore
    {
        public ushort iGetType;
    }

    /// <summary>
    /// 请求比倍 (84).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_GetBiBei
    {
    }

    /// <summary>
    /// 比大小 (86): 0 small, 1 big, 2 middle.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_DaXiaoStart
    {
        public int iMaxOrOther;
    }

    /// <summary>
    /// 同步 (93).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_CS_SyncGameData
    {
        public int BetBaseNum;
    }
}
