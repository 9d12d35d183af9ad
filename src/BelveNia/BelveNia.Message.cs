/*
 * Declares bullet kinds and two packed server messages for a sweep catch of fish, whose fixed
 * arrays and Pack = 1 layout set exact byte sizes.
 */
using System;
using System.Runtime.InteropServices;
namespace BelveNia {
    public enum BulletKind {
        BULLET_KIND_1_NORMAL = 0,
        BULLET_KIND_2_NORMAL,
        BULLET_KIND_3_NORMAL,
        BULLET_KIND_4_NORMAL,

        BULLET_KIND_1_ION,
        BULLET_KIND_2_ION,
        BULLET_KIND_3_ION,
        BULLET_KIND_4_ION,


        /// <summary>
        /// Four normal kinds (0 to 3) are followed by four ion kinds (4 to 7), so BULLET_KIND_COUNT
        /// equals 8.
        /// </summary>
        BULLET_KIND_COUNT,
    };

    /// <summary>
    /// 1626 bytes: 2 + 4 + 4 + two Int32[200] arrays (800 bytes each) + 8 + 8; catch_fish_id and
    /// fish_score have the same length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_CatchSweepFishResult {
        public Int16 chair_id;							//本次超级抽奖的椅子id
        public Int32 fish_id;							// 鱼的id
        public Int32 catch_fish_count;					// 捕获数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public Int32[] catch_fish_id;        // 捕获的鱼的id数组
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public Int32[] fish_score;			//积分得分
        public Int64 fish_score_Sum;			//捕获的所有积分
        public Int64 i64UserFishScore_;		// 当前玩家积分

    }
    /// <summary>
    /// 406 bytes: 61 + 3 × 4 + 61 + 4 + 8 + 260, with text held in fixed sbyte buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_CatchSweepFishResultEx {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] szRoomName;
        public Int32 exchange_ratio_userscore;	// 积分兑换比例
        public Int32 exchange_ratio_fishscore;	// 渔币兑换比例
        public Int32 deskNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] nickName;
        public Int32 fish_kind;
        public Int64 fishScore;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public sbyte[] fishName;
    }
}
