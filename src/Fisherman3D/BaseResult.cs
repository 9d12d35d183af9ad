/*
 * Declares fixed-layout message structs and event and state enums for the fishing game. Each
 * struct uses sequential layout with Pack = 1, so fields sit back to back with no padding and its
 * byte size is the plain sum of its field sizes, which the matching binary message must equal.
 * Array fields marked ByValArray are marshalled inline as exactly SizeConst elements.
 */
using System;
using System.Runtime.InteropServices;

namespace Fisherman3D
{
    /// <summary>
    /// Size is 2 + 4 + 4 + 200×4 + 200×4 + 8 + 8 = 1626 bytes; with Pack = 1, fish_id starts at
    /// offset 2 rather than 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_CatchSweepFishResult
    {
        public short chair_id;
        public int fish_id;
        public int catch_fish_count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public int[] catch_fish_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public int[] fish_score;
        public Int64 fish_score_Sum;
        public Int64 i64UserFishScore_;
    }

    /// <summary>
    /// Eight ints (32 bytes), then 20 ints, 20 doubles (160 bytes), three more 20-int arrays and
    /// two 8-int arrays, giving 576 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_GameConfig
    {
        public int exchange_ratio_userscore;//兑换游戏币比例
        public int exchange_ratio_fishscore;//1
        public int exchange_count;//兑换数目
        public int min_bullet_multiple;//最小炮倍数
        public int max_bullet_multiple;//最大炮倍数
        public int oneAdd_bullet_multiple;//递增炮台倍数
        public int bomb_range_width;//范围炸弹宽度
        public int bomb_range_height;//范围炸弹高度

        //fish 参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] fish_multiple;//鱼倍数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public double[] fish_speed;//鱼速度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] fish_bounding_box_width;//鱼包围盒宽度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] fish_bounding_box_height;//鱼包围盒高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] fish_hit_radius;//鱼碰撞半径
        //bullet参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] bullet_speed;//子弹速度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] net_radius;//渔网半径
    };

    /// <summary>
    /// Occupies 4 + 4 + 8×4 + 8×8 + 8×8 = 168 bytes; each of the three arrays holds eight entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_GameStatus
    {
        public int game_version;
        public int Scene_Style_Kind_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] iUserFireBase;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Int64[] fish_score;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Int64[] exchange_fish_score;
    };

    /// <summary>
    /// Members take implicit values from 0 (FishTrace) through 16 (S_C_UPDATE_CONTROL_INFO_EVENT),
    /// so inserting or reordering a member renumbers every member after it.
    /// </summary>
    public enum DataEventID
    {
        FishTrace,							//鱼的航线
        UserFire,							//玩家发射炮弹
        CatchFish,							//玩家捕获一条鱼
        FishArry,							//鱼群路径事件
        FishArryEnd,						//鱼群路径事件结束
        SweepFish,                          //一网打尽
        SweepFishRes,                       //一网打尽结果
        FishGroupTrace,                     //鱼群航线设置
        UnLockFish,                          //解锁鱼类型
        UpdateStock,                        //股票模式
        SuperConfig,                        //后台管理
        UpdateOnLineUserInfo,               //在线玩家信息更新
        S_C_SWITCH_INFO_EVENT,				//场景模式切换数据
        S_C_FISH_NAME_EVENT,                //服务器测试

        S_C_UPDATE_SPECIAL_INFO_SIG_EVENT,	//设置某炮的特殊模式

        S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT,	//所有鱼设置结束

        S_C_UPDATE_CONTROL_INFO_EVENT,			//控制增项
    };

    /// <summary>
    /// Byte-backed, so a value fits a one-byte field.
    /// </summary>
    public enum GameState : byte
    {
        GS_WAIT_SETGAME = 0, //等待游戏开始场景模式
        GS_WAIT_AGREE = 1, //等待游戏用户同意场景模式
    };
}
