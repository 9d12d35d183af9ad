using System;
using VelveVia;
using System.Runtime.InteropServices;

namespace GoldenDragon
{
    /// <summary>
    /// Pack = 1 gives a byte-exact layout with no padding, so field order and sizes must match the
    /// server's packet exactly.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_GameStation
    {
        /// <summary>
        /// Holds a GameState value in this namespace.
        /// </summary>
        public byte byGameStation;//游戏状态
        public Int32 iLineCount;//所有支付线数量
        public byte isAdmini;// 0,为非管理员或未开奖，  非0为管理员开奖
        public Int64 i64UserMoney;//该玩家剩余分数
        /// <summary>
        /// Fixed at three entries; the array must have exactly this length when the struct is
        /// marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public Int64[] i64Pond;//水池
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public Int32[] iDiFen;//底分
        public Int32 iMinMultiple;//最小底注  
        public Int32 iMaxMultiple;//最大底注
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_TypeScroll
    {
        public Int32 iWinMoney;//所赢的钱
        /// <summary>
        /// Fifteen symbol ids, read as a fixed-size grid of reel symbols.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public Int32[] iTypeImgid;//图形矩阵

        /// <summary>
        /// A sudden drop to zero in this value starts the jackpot animation.
        /// </summary>
        public Int64 i64WinPond;//水池总钱数（服务器发下来的突然变成0了，则触发大奖动画）

        public Int32 iFreeGames;//免费系统次数

        public Int32 iPondType;//游戏状态值 0，无 1，进小游戏
        /// <summary>
        /// Twenty-five pay-line entries; changing the count shifts every later field in the packet.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public Int32[] iLine;//支付线
        public Int64 lUserMoney;//该玩家剩余分数
    }

    public struct GameConst
    {
        public const int PlayerCount = 180;//玩家座位个数
    }

    /// <summary>
    /// Message numbers repeat across directions: ASS_S_UPDATE_POND and C_S_UPDATE_USERINTO are both
    /// 83, so the direction decides which one is meant.
    /// </summary>
    public struct ProtocolID
    {
        public const int ASS_S_GAME_BEGIN = 51;//游戏开始
        /// <summary>
        /// 摇动结果返回
        /// </summary>
        public const int ASS_S_ROLL_RESULT = 62;
        /// <summary>
        /// 设置系统参数
        /// </summary>
        public const int S_C_MSG_SETTING = 64;
        /// <summary>
        /// 库存回复
        /// </summary>
        public const int S_C_MSG_STORE = 65;
        /// <summary>
        /// 小游戏结果返回
        /// </summary>
        public const int ASS_S_SMALLGAME_RESULT = 72;
        /// <summary>
        /// 奖池金额改变
        /// </summary>
        public const int ASS_S_UPDATE_POND = 83;
        /// <summary>
        /// 下注信息
        /// </summary>
        public const int ASS_C_START_ROLL = 82;
        /// <summary>
        /// 大小结果
        /// </summary>
        public const int ASS_C_DAXIAO_RESULT = 92;
        /// <summary>
        /// 玩家进入游戏刷新上局
        /// </summary>
        public const int C_S_UPDATE_USERINTO = 83;
        /// <summary>
        /// 请求库存数据
        /// </summary>
        public const int C_S_QUERY_STORE = 89;
        /// <summary>
        /// 系统参数数据
        /// </summary>
        public const int C_S_QUERY_SETTING = 90;
        /// <summary>
        /// 清除库存
        /// </summary>
        public const int C_S_CLEAR_STORE = 91;
        /// <summary>
        /// 增加库存
        /// </summary>
        public const int C_S_ADD_STORE = 94;
        /// <summary>
        /// 减少库存
        /// </summary>
        public const int C_S_SUB_STORE = 93;
        /// <summary>
        /// 设置点控
        /// </summary>
        public const int C_S_PEIPAI = 95;//设置点控
    }


}
