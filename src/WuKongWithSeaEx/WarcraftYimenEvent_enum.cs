/*
 * Enumerations for a game's bullet kinds, fish kinds, data events, path types and room state, plus
 * FishTrace, a byte-packed struct for a fish path message. Each trailing COUNT member equals the
 * number of kinds before it and sizes fixed arrays in CMD_S_GameConfig. Adding a kind before COUNT
 * therefore changes those marshalled layouts.
 */
using System.Runtime.InteropServices;

namespace WuKongWithSeaEx{
    public enum BulletKind{
        BULLET_KIND_1_NORMAL = 0,		
        BULLET_KIND_2_NORMAL = 1,		
        BULLET_KIND_3_NORMAL = 2,		
        BULLET_KIND_4_NORMAL = 3,        
        /// <summary>
        /// The ion kinds continue the implicit numbering at 4 to 7, so BULLET_KIND_COUNT is 8.
        /// </summary>
        BULLET_KIND_1_ION,				
        BULLET_KIND_2_ION,				
        BULLET_KIND_3_ION,				
        BULLET_KIND_4_ION,				
        BULLET_KIND_COUNT
    };

    public enum FishKind{
        FISH_KIND_1 = 0,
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
        /// <summary>
        /// FISH_KIND_1 is 0 and FISH_KIND_25 is 24, so FISH_KIND_COUNT is 25.
        /// </summary>
        FISH_KIND_COUNT
    };

    /// <summary>
    /// Values are explicit and contiguous from 0 to 20, so a new event needs its own unused number.
    /// </summary>
    public enum DataEventID{
        FishTrace = 0,
        UserFire = 1,
        CatchFish = 2,
        FishArry =3,
        FishArryEnd =4,
        SweepFish =5,
        SweepFishRes =6,
        FishGroupTrace = 7,
        UnLockFish =8,
        SuperConfig = 9,
        UpdateOnLineUserInfo = 10,
        UpdateStock = 11,

        S_C_SWITCH_INFO_EVENT = 12,
        S_C_FISH_NAME_EVENT = 13,
        S_C_UPDATE_SPECIAL_INFO_SIG_EVENT =14,
        S_C_UPDATE_SPECIAL_INFO_SIG_END =15,
        S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT =16,
        S_C_UPDATE_CONTROL_INFO_EVENT = 17,
        SweepFishEx = 18,
        BulletIonTimeout = 19,
        LittleFishArray = 20,
    };

    public enum TraceType
    {
        TRACE_LINEAR = 0,			//直线
        TRACE_BEZIER = 1,			//曲线
    };

    #region CMD_S_FishTrace

    /// <summary>
    /// Pack = 1 removes padding, and each ByValArray is stored inline with 5 slots. The fields
    /// match CMD_S_FishTrace in order and type, so the two structs share one byte layout.
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FishTrace
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public FPoint[] init_pos;
        public int init_count;
        public int fish_kind;             //鱼的类型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] fish_kind_ex;
        public int fish_id;               //鱼的id
        public int trace_type;
    };
    #endregion

    // 游戏状态
    public enum GameState : byte
    {
        /// <summary>
        /// The byte base type makes a GameState field take a single byte when marshalled.
        /// </summary>
        GS_WAIT_SETGAME = 0,		//等待设置
        GS_WAIT_AGREE = 1,		//等待同意
    };
}
