/*
 * Fish-game network payloads with sequential layout and one-byte packing, so fields lie back to
 * back in declaration order with no padding. Firing and catching each come in a client form
 * (CMD_C) and a server broadcast form (CMD_S), and the broadcasts add the chair and score fields.
 * The other structs carry stock queries, super-user and control switches, online user rows, and
 * special-fish settings per user. Fixed arrays are marshalled inline at their SizeConst length, so
 * every struct has one fixed size.
 */
using System;
using System.Runtime.InteropServices;

namespace BelveNia
{
    /// <summary>
    /// 坐标 (服务器 1400x900)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FPoint
    {
        public float x;
        public float y;
    }

    /// <summary>
    /// 场景信息: 配置与状态
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStation
    {
        /// <summary>
        /// Nested structs are marshalled inline, so GameStation's bytes are the config bytes
        /// followed directly by the status bytes.
        /// </summary>
        public CMD_S_GameConfig gameConfig;
        public CMD_S_GameStatus GameStatus;
    }

    /// <summary>
    /// 广播开炮 (SUB_S_USER_FIRE)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_UserFire
    {
        public short chair_id;                                  //座位号
        public int bullet_kind;                                 //子弹种类
        public int bullet_id;                                   //子弹ID
        /// <summary>
        /// With Pack = 1 the double follows the short and the two ints directly, starting at byte
        /// offset 2 + 4 + 4 = 10.
        /// </summary>
        public double angle;                                    //角度(弧度)
        public int bullet_mulriple;                             //子弹倍数
        public byte bIsRobot;                                   //是否机器人
        public int lock_fishid;                                 //锁定的鱼, 0 无
        public long fish_score;                                 //玩家鱼分
    }

    /// <summary>
    /// 开炮 (SUB_C_USER_FIRE)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_UserFire
    {
        /// <summary>
        /// Same fields as the broadcast without chair_id and fish_score, so angle here starts at
        /// byte offset 8.
        /// </summary>
        public int bullet_kind;                                 //子弹种类
        public int bullet_id;                                   //子弹ID
        public double angle;                                    //角度(弧度)
        public int bullet_mulriple;                             //子弹倍数
        public byte bIsRobot;                                   //是否机器人
        public int lock_fishid;                                 //锁定的鱼, 0 无
    }

    /// <summary>
    /// 广播捕获鱼 (SUB_S_CATCH_FISH)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_CatchFish
    {
        public short chair_id;                                  //座位号
        public int fish_id;                                     //鱼ID
        public int fish_kind;                                   //鱼的种类
        public long fish_score;                                 //本次得分
        public long i64UserFishScore_;                          //玩家鱼分
        public byte bullet_ion;                                 //1 得到能量炮
    }

    /// <summary>
    /// 子弹打中鱼 (SUB_C_CATCH_FISH)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_CatchFish
    {
        public short chair_id;                                  //座位号
        public int fish_id;                                     //鱼ID
        public int bullet_kind;                                 //子弹种类
        public int bullet_id;                                   //子弹ID
        public int bullet_mulriple;                             //子弹倍数
    }

    /// <summary>
    /// 打中炸弹鱼, 开始扫射 (SUB_S_CATCH_SWEEP_FISH)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_CatchSweepFish
    {
        /// <summary>
        /// chair_id is an int here, while the fire and catch messages use a short, so the sweep
        /// layouts differ from those by two bytes at the start.
        /// </summary>
        public int chair_id;                                    //座位号
        public int fish_id;                                     //炸弹鱼ID
        public long i64FishSocre;                               //炸弹鱼得分
    }

    /// <summary>
    /// 炸弹炸到的鱼 (SUB_C_CATCH_SWEEP_FISH)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_CatchSweepFish
    {
        public int chair_id;                                    //座位号
        public int fish_id;                                     //炸弹鱼ID
        public int catch_fish_count;                            //捕获数量
        /// <summary>
        /// Always 200 ints, 800 bytes, on the wire whatever the count. catch_fish_count is sent
        /// next to it as the number of caught fish.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public int[] catch_fish_id;                             //捕获的鱼ID
    }

    /// <summary>
    /// 库存操作: 0 查询 1 清除 2 增加
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_StockOperate
    {
        public byte operate_code;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_StockOperateResult
    {
        public long stock_score;                                //当前库存
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_SUPER_CONFIG
    {
        public byte bSuperUser;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_SWITCH_INFO
    {
        public byte control_switch_;                            //点控开关
        public byte special_switch_;                            //鱼控开关
    }

    /// <summary>
    /// 鱼名; 没有字段被读取
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_FISH_NAME
    {
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OnLineUserInfo
    {
        public int userID;
        /// <summary>
        /// A fixed 61 signed-byte field, so the whole struct is 4 + 61 + 4 + 8 = 77 bytes with no
        /// padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] nickName;
        public int deskNo;
        public long i64UserMoney;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ControlInfo
    {
        public int user_id_;
        public long limit_score_;                               //限制分数
        public int catch_rate_;                                 //捕获概率
        /// <summary>
        /// A single byte, so ControlInfo totals 4 + 8 + 4 + 1 = 17 bytes.
        /// </summary>
        public byte win_or_lose_;                               //0 输 1 赢
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SpecialFish
    {
        public int fish_kind_;
        public int catch_rate_;
        public int left_num_;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SpecialUser
    {
        public int user_id_;
        /// <summary>
        /// Four SpecialFish of 12 bytes each are inlined, so SpecialUser is 4 + 48 = 52 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public SpecialFish[] special_infos_;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_ADD_SPECIAL
    {
        /// <summary>
        /// Adds one special-fish entry for a user. The fields are those of SpecialFish with the
        /// user id in front.
        /// </summary>
        public int user_id_;
        public int fish_kind_;
        public int catch_rate_;
        public int left_num_;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_DELETE_SPECIAL
    {
        /// <summary>
        /// Deletion names the user and the fish kind only, without the rate or count.
        /// </summary>
        public int user_id_;
        public int fish_kind_;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_DELETE_CONTROL_INFO
    {
        /// <summary>
        /// Only the user id is sent; it names the user whose control entry is removed.
        /// </summary>
        public int user_id_;
    }
}
