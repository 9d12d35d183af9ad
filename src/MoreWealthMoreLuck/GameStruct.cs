/*
 * Fixed-layout wire structs for this slot game's server notices and client requests. With Pack = 1
 * the fields sit end to end with no padding, so each struct's byte size is the plain sum of its
 * fields and must match the peer's layout exactly. Fields are converted in declared order, so
 * reordering, adding or retyping a field shifts every later byte. Name fields use ByValArray so
 * their bytes lie inline in the record instead of behind a reference.
 */
using System;
using System.Runtime.InteropServices;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 游戏场景 (GS_WAIT_ARGEE)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_GameStation
    {
        /// <summary>
        /// Field order is wire order: the station is 1 + 4 + 1 + 8 + 8 + 4 + 4 = 30 bytes, so
        /// changing any field here moves every field after it.
        /// </summary>
        public byte byGameStation;              //游戏状态
        public Int32 iLineCount;                //支付线数量
        public byte isAdmini;                   //0:非管理员
        public Int64 i64UserMoney;              //玩家剩余分数
        public Int64 i64Pond;                   //奖池
        public Int32 iMultiple;                 //当前倍数
        public Int32 iBaseMultipler;            //底分
    }

    /// <summary>
    /// 游戏开始 (51); 没有字段被读取
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_GameBegin
    {
    }

    /// <summary>
    /// 比倍结果 (72); 没有字段被读取
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_DaXioRelult
    {
    }

    /// <summary>
    /// 库存信息 (65); 没有字段被读取
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_STOREMSG
    {
    }

    /// <summary>
    /// 奖池更新 (83)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_Pond
    {
        /// <summary>
        /// The Int64 is the whole body, so this message is 8 bytes.
        /// </summary>
        public Int64 i64Pond;
    }

    /// <summary>
    /// 加减倍数结果 (66)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_ADD_BeiShu
    {
        /// <summary>
        /// Two Int32 fields with no gap, 8 bytes in all.
        /// </summary>
        public Int32 curBeiShu;                 //当前倍数
        public Int32 scrollScore;               //总下注
    }

    /// <summary>
    /// 奖池赢家 (67 当前赢家, 100 排行列表的一行)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_Pond_Win_User
    {
        public Int32 userId;                    //0: 没有赢家
        public Int32 iLogoID;
        public Int32 winPondValue;              //赢得奖池
        public Int64 iTime;                     //时间 (毫秒)
        /// <summary>
        /// The 64 name bytes are stored inline, making the record 4 + 4 + 4 + 8 + 64 = 84 bytes;
        /// the array needs 64 entries to be marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName;
    }

    /// <summary>
    /// 更新玩家金币 (101)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_Update_UserMoney
    {
        /// <summary>
        /// Pack = 1 leaves no gap between the Int32 and the Int64, so the body is 4 + 8 = 12 bytes.
        /// </summary>
        public Int32 userId;
        public Int64 i64Money;
    }

    /// <summary>
    /// 有玩家进入 (3)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_Desk_UserData
    {
        public Int32 userId;
        public Int64 i64Money;
        public Int32 logoID;
        public Int32 memberValue;               //会员类型
        /// <summary>
        /// With the inline name this record is 4 + 8 + 4 + 4 + 64 = 84 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName;
    }

    /// <summary>
    /// 开始滚动请求 (82)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_StartRoll
    {
        /// <summary>
        /// A single byte, so the request body is 1 byte long.
        /// </summary>
        public byte Byte;
    }

    /// <summary>
    /// 加减倍数请求 (66)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_ADD_BeiShu
    {
        /// <summary>
        /// Sent as a 4-byte Int32 rather than a flag byte, so the request body is exactly 4 bytes.
        /// </summary>
        public Int32 iAdd;                      //1 加 / 其它 减
    }

    /// <summary>
    /// 同步倍数 (96)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_SyncGameData
    {
        public Int32 iBaseMultipler;
    }

    /// <summary>
    /// 请求奖池排行 (100)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_Pond_Rank_List
    {
        /// <summary>
        /// One byte, so this request body is 1 byte despite the S in its name.
        /// </summary>
        public byte byStation;
    }

    /// <summary>
    /// 比倍请求; 没有字段被读取
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_DaXiaoStart
    {
    }
}
