/*
 * Fixed-layout message bodies for this game. Sequential with Pack=1 puts fields in declared order
 * with no padding, so each struct's byte size is the sum of its fields. Reordering fields or
 * resizing arrays changes the bytes they map to.
 */
using System;
using System.Runtime.InteropServices;

namespace VelveVia
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameHandoff//更换筹码
    {
        public Int32 iNoteNum;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameNote//下注状态
    {
        public Int32 itime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GamePlay//开牌状态; 没有字段被读取
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GamePlayResult//开牌结果; 没有字段被读取
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct SuperState//超端状态
    {
        public byte bEnable;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_Pond//奖池
    {
        public Int64 i64Pond;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_PondRankList//奖池排行 / 玩家入场
    {
        public Int32 UserId;
        public Int64 Money;
        public Int32 bLogoID;
        /// <summary>
        /// The struct gives szName no array, so it is null in a default value until assigned. With
        /// it filled, the struct is 4 + 8 + 4 + 64 = 80 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_UpdateMoney//更新玩家金币
    {
        /// <summary>
        /// UserId sits at offset 0 and iUserMoney at offset 4, 12 bytes in all, because Pack=1
        /// leaves no gap before the Int64.
        /// </summary>
        public Int32 UserId;
        public Int64 iUserMoney;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_UpdateBet//更新玩家下注
    {
        public Int32 UserId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameStation_Waite//等待/下注状态
    {
        /// <summary>
        /// Nested by value, so the outer struct's bytes begin with GameStation_0's, and the Int64
        /// follows right after them.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public GameStation_0 ab;
        public Int64 iMyMoney;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameStation_KaiJiang//开奖状态; 没有字段被读取
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameStation_GameFinish//结算状态
    {
        [MarshalAs(UnmanagedType.Struct)]
        public GameStation_0 ab;
        public Int64 iRealMoney;
    }

    /// <summary>
    /// 金鲨/银鲨 在 imultiplying 中的序号
    /// </summary>
    public enum DirctorPoint
    {
        SMALL_RIGHT_10_POINT = 8,
        /// <summary>
        /// 11 is the last index of GameConfig's 12-element imultiplying array, and 8 lies inside it
        /// too.
        /// </summary>
        BIG_RIGHT_10_POINT = 11,
    }
}
