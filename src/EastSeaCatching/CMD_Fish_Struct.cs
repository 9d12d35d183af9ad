/*
 * Defines the packed binary layouts of the fish game's messages for firing, catching, bomb sweeps,
 * stock queries and per-player control settings. Every struct uses sequential layout with Pack =
 * 1, so fields sit back to back with no padding and the marshaled size is the plain sum of the
 * field sizes. Fixed-length arrays use ByValArray with a SizeConst, which makes them inline blocks
 * of exactly that many elements; they must be allocated to that length before marshaling. Several
 * messages come in pairs, where the broadcast form repeats the request's fields and adds a seat
 * and a score, as with the two fire messages.
 */
using System;
using System.Runtime.InteropServices;

namespace EastSeaCatching
{
    /// <summary>
    /// 坐标
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FPoint
    {
        /// <summary>
        /// Two 4-byte floats, 8 bytes in all; FishManager receives fish start points in this form
        /// and mirrors them with ViewSeatTranFishPos.
        /// </summary>
        public float x;
        public float y;
    }

    /// <summary>
    /// 场景信息 (GS_WAIT_SETGAME): 配置与状态
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStation
    {
        /// <summary>
        /// The config block comes first and the status block directly after it with no gap, so the
        /// order of these two fields decides which bytes each one is read from.
        /// </summary>
        public CMD_S_GameConfig gameConfig;
        public CMD_S_GameStatus GameStatus;
    }

    /// <summary>
    /// 广播子弹发射 (SUB_S_USER_FIRE)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_UserFire
    {
        /// <summary>
        /// With Pack = 1 this struct marshals to 39 bytes: 2 for the seat, 4 each for the six int
        /// and float fields through bullet_mulriple, 1 for the robot flag, 4 for the lock target
        /// and 8 for the score.
        /// </summary>
        public short chair_id;                                  //座位号
        public int bullet_kind;                                 //子弹种类
        public int bullet_id;                                   //子弹ID
        public float angle;                                     //角度(弧度)
        public float vector_x;                                  //方向
        public float vector_y;
        public int bullet_mulriple;                             //子弹倍数
        public byte bIsRobot;                                   //是否机器人
        public int lock_fishid;                                 //锁定的鱼, 0 无
        public long fish_score;                                 //玩家鱼分
    }

    /// <summary>
    /// 发射子弹 (SUB_C_USER_FIRE)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_UserFire
    {
        /// <summary>
        /// The same fields as the broadcast form, without its leading seat and trailing score,
        /// giving 29 packed bytes.
        /// </summary>
        public int bullet_kind;                                 //子弹种类
        public int bullet_id;                                   //子弹ID
        public float angle;                                     //角度(弧度)
        public float vector_x;                                  //方向
        public float vector_y;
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
        /// <summary>
        /// Packs to 27 bytes; the leading short is not padded, so fish_id starts at byte offset 2.
        /// </summary>
        public short chair_id;                                  //座位号
        public int fish_id;                                     //鱼ID
        public int fish_kind;                                   //鱼的种类
        public long fish_score;                                 //本次得分
        /// <summary>
        /// Total fish score after this catch; FishManager.KillFishReq passes it to KillFish, which
        /// stores it as the seat's fish score.
        /// </summary>
        public long i64UserFishScore_;                          //玩家鱼分
        /// <summary>
        /// FishManager compares this to exactly 1; any other value leaves the cannon as it is.
        /// </summary>
        public byte bullet_ion;                                 //1 得到能量炮
    }

    /// <summary>
    /// 捕获鱼 (SUB_C_CATCH_FISH)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_CatchFish
    {
        /// <summary>
        /// Packs to 19 bytes: a 2-byte seat, four ints and a 1-byte flag.
        /// </summary>
        public short chair_id;                                  //座位号
        public int fish_id;                                     //鱼ID
        public int bullet_kind;                                 //子弹种类
        public int bullet_id;                                   //子弹ID
        public int bullet_mulriple;                             //子弹倍数
        public byte bIsCatch;                                   //是否捕获
    }

    /// <summary>
    /// 扫射炸弹 (SUB_S_CATCH_SWEEP_FISH)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_CatchSweepFish
    {
        public short chair_id;                                  //座位号
        public int fish_id;                                     //炸弹鱼ID
        /// <summary>
        /// A 14-byte message; FishManager's sweep handler reads the seat, the bomb fish id and this
        /// score from its event to kill the bomb fish before it sends any sweep request.
        /// </summary>
        public long i64FishSocre;                               //炸弹鱼得分
    }

    /// <summary>
    /// 炸弹捕获 (SUB_C_CATCH_SWEEP_FISH)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_CatchSweepFish
    {
        /// <summary>
        /// Only the first catch_fish_count entries of catch_fish_id are meaningful; the id block
        /// always occupies 200 ints, or 800 bytes, so the whole struct packs to 810 bytes.
        /// </summary>
        public short chair_id;                                  //座位号
        public int fish_id;                                     //炸弹鱼ID
        public int catch_fish_count;                            //捕获数量
        /// <summary>
        /// ByValArray with SizeConst 200 inlines exactly 200 ints; a default instance holds a null
        /// array here, so it has to be allocated before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public int[] catch_fish_id;                             //捕获的鱼ID

        /// <summary>
        /// Call this after creating the struct and before filling catch_fish_id; it allocates the
        /// full 200 slots, and every entry past catch_fish_count stays zero.
        /// </summary>
        public void Init()
        {
            catch_fish_id = new int[200];
        }
    }

    /// <summary>
    /// 能量炮超时 (SUB_S_BULLET_ION_TIMEOUT)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_BulletIonTimeout
    {
        /// <summary>
        /// A 2-byte message that carries nothing but the seat whose ion cannon timed out.
        /// </summary>
        public short chair_id;                                  //座位号
    }

    /// <summary>
    /// 库存操作 (SUB_C_STOCK_OPERATE): 0 查询 1 清除 2 增加
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_StockOperate
    {
        public byte operate_code;
    }

    /// <summary>
    /// 库存操作结果 (SUB_S_STOCK_OPERATE_RESULT)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_StockOperateResult
    {
        /// <summary>
        /// Signed 64-bit, so the reported stock can be negative.
        /// </summary>
        public long stock_score;                                //当前库存
    }

    /// <summary>
    /// 超端权限 (S_C_SUPER_CONFIG_SIG): 1 超级用户
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_SUPER_CONFIG
    {
        public byte bSuperUser;
    }

    /// <summary>
    /// 开关信息 (S_C_SWITCH_INFO_SIG): 非0 开
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_SWITCH_INFO
    {
        /// <summary>
        /// Each switch is its own byte, and any non-zero value means on, so test these against
        /// zero, not against 1.
        /// </summary>
        public byte control_switch_;                            //点控开关
        public byte special_switch_;                            //鱼控开关
    }

    /// <summary>
    /// 可控鱼种 (S_C_UPDATE_FISH_NAME_SIG): 起始鱼种
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_FISH_NAME
    {
        public byte byFishKind;
    }

    /// <summary>
    /// 在线玩家
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OnLineUserInfo
    {
        public int userID;
        /// <summary>
        /// A fixed 61-byte signed-char block for the nickname; the struct packs to 77 bytes (4 + 61
        /// + 4 + 8), so deskNo sits at offset 65 with no alignment.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] nickName;
        public int deskNo;
        public long i64UserMoney;
    }

    /// <summary>
    /// 玩家点控 (C_S_ADD_CONTROL_INFO_SIG)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ControlInfo
    {
        public int user_id_;
        /// <summary>
        /// ControlInfo packs to 17 bytes: 4 + 8 + 4 + 1.
        /// </summary>
        public long limit_score_;                               //限制分数
        public int catch_rate_;                                 //捕获概率
        public byte win_or_lose_;                               //0 输 1 赢
    }

    /// <summary>
    /// 特殊鱼概率
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SpecialFish
    {
        /// <summary>
        /// Each entry is three ints, 12 bytes; SpecialUser carries four of them inline.
        /// </summary>
        public int fish_kind_;
        public int catch_rate_;
        public int left_num_;
    }

    /// <summary>
    /// 鱼控玩家 (S_C_UPDATE_SPECIAL_INFO_SIG), 一人一条
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SpecialUser
    {
        public int user_id_;
        /// <summary>
        /// Exactly four SpecialFish entries are stored inline, 48 bytes, which makes SpecialUser 52
        /// bytes; the array must hold four elements when it is marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public SpecialFish[] special_infos_;
    }

    /// <summary>
    /// 增加鱼控 (C_S_ADD_SPECIAL_SIG)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_ADD_SPECIAL
    {
        /// <summary>
        /// The same three values as one SpecialFish entry, prefixed by the user they apply to.
        /// </summary>
        public int user_id_;
        public int fish_kind_;
        public int catch_rate_;
        public int left_num_;
    }

    /// <summary>
    /// 删除鱼控 (C_S_DELETE_SPECIAL_SIG)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_DELETE_SPECIAL
    {
        /// <summary>
        /// Names one entry by the user and fish kind pair that C_S_ADD_SPECIAL sets.
        /// </summary>
        public int user_id_;
        public int fish_kind_;
    }

    /// <summary>
    /// 删除点控 (C_S_DELETE_CONTROL_INFO_SIG)
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_DELETE_CONTROL_INFO
    {
        public int user_id_;
    }
}
