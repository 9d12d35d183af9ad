/*
 * Defines the enums and fixed-size message structs of a fish-shooting game: bullet kinds, event
 * ids, game states, trace types and fish kinds. It also gives the binary layouts for catch
 * results, game configuration, game status, scene switches, group traces and single fish traces.
 * Every struct uses sequential layout with Pack = 1, so fields are packed without padding and
 * arrays take exactly their SizeConst slots. BulletKind.BULLET_KIND_COUNT doubles as the array
 * length for several arrays in CMD_S_GameConfig and CMD_S_GameStatus, so adding a bullet kind
 * changes those layouts.
 */
using System;
using System.Runtime.InteropServices;

//###########################################################################################################################
//								捕鱼游戏结构体
//###########################################################################################################################
namespace EastSeaCatching
{
    /// <summary>
    /// 子弹类型
    /// </summary>
    public enum BulletKind
    {
        BULLET_KIND_1_NORMAL = 0,				// 普通炮弹
        BULLET_KIND_2_NORMAL = 1,
        BULLET_KIND_3_NORMAL = 2,
        BULLET_KIND_4_NORMAL = 3,
        BULLET_KIND_1_ION = 4,					// 离子炮弹
        BULLET_KIND_2_ION = 5,
        BULLET_KIND_3_ION = 6,
        BULLET_KIND_4_ION = 7,					// 激光炮弹
        /// <summary>
        /// Left implicit, this counter equals 8, one past BULLET_KIND_4_ION = 7. It is used as
        /// SizeConst in the structs below, so it must stay the last member.
        /// </summary>
        BULLET_KIND_COUNT,
    }
    /// <summary>
    /// 事件ID
    /// </summary>
    public enum DataEventID
    {
        /// <summary>
        /// The members after FishTrace take consecutive values, so UserFire is 1 and
        /// BulletIonTimeout is 19; inserting a member shifts every later id.
        /// </summary>
        FishTrace = 0,
        UserFire,
        CatchFish,
        FishArry,
        FishArryEnd,
        SweepFish ,							//黑洞出现
        SweepFishRes,                       //捕获黑洞结果
        FishGroupTrace,						// 大地图鱼
        UnLockFish,							// 清楚屏幕鱼
        SuperConfig,						// 彩金设置接口
        UpdateOnLineUserInfo,   
        UpdateStock,				        // 更新库存
        S_C_SWITCH_INFO_EVENT,
        S_C_FISH_NAME_EVENT,			
        S_C_UPDATE_SPECIAL_INFO_SIG_EVENT,
        S_C_UPDATE_SPECIAL_INFO_SIG_END,
        S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT,
        S_C_UPDATE_CONTROL_INFO_EVENT,
        SweepFishEx,                       //黑洞出现
        BulletIonTimeout,
    }
    //捕获黑洞结果
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_CatchSweepFishResult
    {
        /// <summary>
        /// The layout is 2+4+4+800+800+8+8 = 1626 bytes. The two 200-int arrays always take their
        /// full capacity in the layout, whatever catch_fish_count holds, and they line up by index:
        /// a caught fish id and its score.
        /// </summary>
        public short chair_id;                                  //座位号
        public int fish_id;                                     //鱼ID
        public int catch_fish_count;                            //捕获数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public int[] catch_fish_id;                             //捕获的鱼ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public int[] fish_score;                                //每条鱼的分数
        public long fish_score_Sum;                             //总分数
        public long i64UserFishScore_;                          //玩家鱼分
    };
    //捕获黑洞结果(扩展)
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_CatchSweepFishResultEx
    {
        /// <summary>
        /// The text fields are raw sbyte buffers of 61, 61 and 260 bytes rather than strings, so
        /// callers must convert them to text themselves. The struct totals 406 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] szRoomName;                              //房间名称
        public int exchange_ratio_userscore;                    //彩金兑换比例
        public int exchange_ratio_fishscore;                    //鱼分兑换比例
        public int deskNO;                                      //桌号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] nickName;                                //玩家昵称
        public int fish_kind;                                   //鱼的种类
        public long fishScore;                                  //鱼的分数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public sbyte[] fishName;                                //鱼的名称
    };
    //游戏配置数据
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_GameConfig
    {
        /// <summary>
        /// Eight leading ints take 32 bytes, then six 27-int tables take 648 bytes, and the two
        /// tables sized by BulletKind.BULLET_KIND_COUNT (8 each) take 64 bytes, for 744 bytes in
        /// all.
        /// </summary>
        public int		exchange_ratio_userscore;							//彩金兑换比例
        public int     exchange_ratio_fishscore;			                //鱼分兑换比例
        public int 		exchange_count;							            //兑换数量	
        public int 		min_bullet_multiple;						        //最小炮弹倍数
        public int		max_bullet_multiple;						        //最大炮弹倍数
        public int      oneAdd_bullet_multiple;                             //子弹加法阶数
        public int		    bomb_range_width;				            //炸弹产生的宽度(导弹分裂)
        public int		    bomb_range_height;					        //炸弹产生的高度(导弹分裂)

        /// <summary>
        /// The six 27-entry tables line up by index, so entry i of the min, max, speed, box and
        /// radius tables all refer to the same fish entry.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public int[] fish_multiple_min;							//最小倍数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public int[] fish_multiple_max;							//最大倍数
        //鱼游动最大时间
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public int[] fish_speed;							    //鱼游动最大时间

        //碰撞盒子
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public int[] fish_bounding_box_width;					    //鱼碰撞盒子的宽度
        //碰撞盒子
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public int[] fish_bounding_box_height;					    //鱼碰撞盒子的高度
        //鱼碰撞半径
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public int[] fish_hit_radius;								//鱼碰撞半径

        //最大子弹速度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)BulletKind.BULLET_KIND_COUNT)]
        public int[] bullet_speed;						//最大炮弹速度
        //渔网半径
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)BulletKind.BULLET_KIND_COUNT)]
        public int[] net_radius;							//渔网半径

    };

    //游戏状态
    public enum GameState : byte
    {
        /// <summary>
        /// This is separate from ColorFul.GameState; it shares the values 0 and 1 but defines no
        /// other states.
        /// </summary>
        GS_WAIT_SETGAME = 0,						//游戏没有开始或没有安装
        GS_WAIT_AGREE = 1,						//等待玩家坐好同意开始
    }
    /// <summary>
    /// Two ints followed by three 8-entry arrays (ints, longs, longs) give 8+32+64+64 = 168 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_GameStatus
    {
        public int 			game_version;		// 游戏版本号
        public int Scene_Style_Kind_;             // 场景风格种类
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)BulletKind.BULLET_KIND_COUNT)]
        public int[] iUserFireBase;      //每个玩家的底分
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)BulletKind.BULLET_KIND_COUNT)]
        public long[] fish_score;					// 玩家当前强化分数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)BulletKind.BULLET_KIND_COUNT)]
        public long[] exchange_fish_score;			// 玩家当前兑换渔币数
    };
    // 鱼阵
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_SwitchScene
    {
        /// <summary>
        /// fish_id and fish_kind are parallel 245-entry arrays, and fish_kindEx is a separate
        /// 10-entry list. The total size is 12+980+40+980 = 2012 bytes.
        /// </summary>
        public int scene_kind;
        public int  Scene_Style_;// 场景风格
        public int fish_count;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 245)]
        public int[] fish_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] fish_kindEx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 245)]
        public int[] fish_kind;
    };
    // 鱼阵
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct CMD_S_GroupFishTrace
    {
        /// <summary>
        /// The layout is a 1-byte index, a count, 250 kinds, 5 red kinds and 250 ids, so
        /// 1+4+1000+20+1000 = 2025 bytes; with Pack = 1, fish_count starts at offset 1.
        /// </summary>
        public byte byIndex;						// 标记,用于区分路径,同时提供移动的鱼边界信息
        public int fish_count;						// 鱼的数量

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
        public int[] fish_kind;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] fish_red_kind;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
        public int[] fish_id;						// 鱼的 id
    };
    //鱼的轨迹
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
    public struct FishTrace
    {
        /// <summary>
        /// init_pos and fish_kind_ex both hold 5 entries; the size of FPoint decides how large this
        /// struct is.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public FPoint[] init_pos;						//初始位置
        public int init_count;							//初始数量
        public int fish_kind;								//鱼的种类         
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] fish_kind_ex;							//扩展种类，可根据鱼的种类不同而不同
        public int fish_id;                               //鱼ID
        public int trace_type;
    }
    //渔轨类型
    public enum TraceType
    {
        TRACE_LINEAR = 0,
        TRACE_BEZIER,			                //贝塞尔
    }
    //鱼的类型
    public enum FishKind
    {	/// 普通鱼
        /// <summary>
        /// Kinds are numbered implicitly from 0, so FISH_KIND_n has the value n-1 (FISH_KIND_15 is
        /// 14 and FISH_KIND_32 is 31), and FISH_KIND_COUNT is 32.
        /// </summary>
        FISH_KIND_1 = 0,// 通天柱(200) //
        FISH_KIND_2,    // 金鲨    
        FISH_KIND_3,    // 银鲨(100)
        FISH_KIND_4,    // 金蟾
        FISH_KIND_5,    // 玉蟾(20)
        FISH_KIND_6,    // 白虎(12)
        FISH_KIND_7,    // 朱雀(10)
        FISH_KIND_8,    // 玄武(8)
        FISH_KIND_9,    // 青龙(6)
        FISH_KIND_10,   // 巨蛇(5)
        FISH_KIND_11,   // 百足(4)
        FISH_KIND_12,   // 起角(3)
        FISH_KIND_13,   // 灯笼(3)
        FISH_KIND_14,   // 二条(2)

        /// 三-五 感知型
        FISH_KIND_15,   // 龙龟 (8)
        FISH_KIND_16,   // 锦龙 (4)  
        FISH_KIND_17,   // 神鳗 (8)
        FISH_KIND_18,   // 彩蝶 (10)
        FISH_KIND_19,   // 雪怪 (6)
        FISH_KIND_20,   // 彩鸟 (10)
        FISH_KIND_21,   // 蓑衣 (10)
        FISH_KIND_22,   // 蓝鲨 (40)
        FISH_KIND_23,   // 蛟龙 (50)
        FISH_KIND_24,   // 青鳗 (60)
        FISH_KIND_25,   // 修罗 (55)
        FISH_KIND_26,   // 蓝蛟 (40)
        FISH_KIND_27,   // 盖世 (40)
        FISH_KIND_28,   // 金刺 (90)
        FISH_KIND_29,   // 障碍物

        FISH_KIND_30,   // 大地图        
        FISH_KIND_31,    // 切换水晶
        FISH_KIND_32,

        // 计数器
        FISH_KIND_COUNT
    };
}
