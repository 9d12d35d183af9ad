/*
 * Declares the fixed-layout message structs and enums for the fish game table, covering
 * configuration, status, group spawns, scene switches and single fish paths. Each struct uses
 * sequential layout with Pack=1, so fields sit back to back with no padding, and each ByValArray
 * always takes up SizeConst elements. Changing field order, a type or an array size therefore
 * shifts the byte offset of every field after it.
 */
namespace BelveNia
{
    using GarmeNia;
    using System;
    using System.Runtime.InteropServices;
    using UnityEngine;

    /// <summary>
    /// There are eight leading ints, six 27-int tables and two 8-int tables, so the packed size is
    /// 32 + 648 + 64 = 744 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CMD_S_GameConfig
    {
        public int exchange_ratio_userscore;
        public int exchange_ratio_fishscore;
        public int exchange_count;
        public int min_bullet_multiple;
        public int max_bullet_multiple;
        public int oneAdd_bullet_multiple;
        public int bomb_range_width;
        public int bomb_range_height;
        /// <summary>
        /// 0x1b is 27, so each of these six tables is 108 bytes, and PtrToStructure creates each
        /// one with exactly 27 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1b)]
        public int[] fish_multiple_min;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1b)]
        public int[] fish_multiple_max;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1b)]
        public int[] fish_speed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1b)]
        public int[] fish_bounding_box_width;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1b)]
        public int[] fish_bounding_box_height;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1b)]
        public int[] fish_hit_radius;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public int[] bullet_speed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public int[] net_radius;
    }

    /// <summary>
    /// The packed size is 4 + 4 + 8*4 + 8*8 + 8*8 = 168 bytes, because each long array takes 8
    /// bytes per element.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CMD_S_GameStatus
    {
        public int game_version;
        public int Scene_Style_Kind_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public int[] iUserFireBase;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public long[] fish_score;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public long[] exchange_fish_score;
    }

    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CMD_S_GroupFishTrace
    {
        /// <summary>
        /// With Pack=1, fish_count starts at byte offset 1, right after this single byte, where
        /// default alignment would put it at 4. The struct totals 1 + 4 + 1000 + 20 + 1000 = 2025
        /// bytes.
        /// </summary>
        public byte byIndex;
        public int fish_count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=250)]
        public int[] fish_kind;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
        public int[] fish_red_kind;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=250)]
        public int[] fish_id;
    }

    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CMD_S_SwitchScene
    {
        public int scene_kind;
        public int Scene_Style_;
        public int fish_count;
        /// <summary>
        /// 0xf5 is 245, so fish_id and fish_kind each span 980 bytes, and with the three header
        /// ints and the 10-int fish_kindEx the struct totals 2012 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0xf5)]
        public int[] fish_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
        public int[] fish_kindEx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0xf5)]
        public int[] fish_kind;
    }

    /// <summary>
    /// Values are implicit, from 0 (FishTrace) to 19 (BulletIonTimeout), so inserting or reordering
    /// a member renumbers every member after it.
    /// </summary>
    public enum DataEventID
    {
        FishTrace,
        UserFire,
        CatchFish,
        FishArry,
        FishArryEnd,
        SweepFish,
        SweepFishRes,
        FishGroupTrace,
        UnLockFish,
        SuperConfig,
        UpdateOnLineUserInfo,
        UpdateStock,
        S_C_SWITCH_INFO_EVENT,
        S_C_FISH_NAME_EVENT,
        S_C_UPDATE_SPECIAL_INFO_SIG_EVENT,
        S_C_UPDATE_SPECIAL_INFO_SIG_END,
        S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT,
        S_C_UPDATE_CONTROL_INFO_EVENT,
        SweepFishEx,
        BulletIonTimeout
    }

    public enum FishKind
    {
        FISH_KIND_1,
        FISH_KIND_2,
        FISH_KIND_3,
        FISH_KIND_4,
        FISH_KIND_5,
        FISH_KIND_6,
        FISH_KIND_7,
        FISH_KIND_8,
        FISH_KIND_9,
        FISH_KIND_10,
        FISH_KIND_11,
        FISH_KIND_12,
        FISH_KIND_13,
        FISH_KIND_14,
        FISH_KIND_15,
        FISH_KIND_16,
        FISH_KIND_17,
        FISH_KIND_18,
        FISH_KIND_19,
        FISH_KIND_20,
        FISH_KIND_21,
        FISH_KIND_22,
        FISH_KIND_23,
        FISH_KIND_24,
        FISH_KIND_25,
        FISH_KIND_26,
        FISH_KIND_27,
        FISH_KIND_28,
        FISH_KIND_29,
        FISH_KIND_30,
        FISH_KIND_31,
        FISH_KIND_32,
        /// <summary>
        /// FISH_KIND_COUNT follows FISH_KIND_32, so it equals 32, the number of kinds above it.
        /// </summary>
        FISH_KIND_COUNT,

        /// <summary>
        /// These aliases reuse existing values (StarFish is 0, DianQuan is 29), so they add no new
        /// kind and leave FISH_KIND_COUNT unchanged.
        /// </summary>
        StarFish = FISH_KIND_1,        //阵列小鱼
        DianQuan = FISH_KIND_30,       //电圈(阵列中标红)
    }

    /// <summary>
    /// init_pos and fish_kind_ex keep 5 entries whatever init_count holds.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct FishTrace
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
        public FPoint[] init_pos;
        public int init_count;
        public int fish_kind;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
        public int[] fish_kind_ex;
        public int fish_id;
        public int trace_type;
    }

    public enum TraceType
    {
        TRACE_LINEAR,
        TRACE_BEZIER
    }
}
