/*
 * Byte-packed structs that mirror server messages for the fish game: room status, configuration,
 * scene switches, small fish arrays, fish paths, sweep-catch results and group paths. Sequential
 * layout with Pack = 1 leaves no padding, and every ByValArray is stored inline at its SizeConst.
 * A struct's byte size is therefore the plain sum of its fields. Array sizes taken from the
 * FishKind and BulletKind counts tie the config layout to those enums.
 */
using System.Runtime.InteropServices;

namespace WuKongWithSeaEx
{

/// <summary>
/// The per-seat arrays hold 8 entries each, so the size is 4 + 4 + 8×4 + 8×8 + 8×8 = 168 bytes.
/// </summary>
[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_GameStatus{
	public int		        game_version;	//游戏版本
	public int              Scene_Style_Kind_;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public int[]			iUserFireBase;	//玩家子弹

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public long[]			fish_score;		//玩家金币
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public long[]			exchange_fish_score;	//玩家当前炮倍
};


/// <summary>
/// The eight leading ints take 32 bytes, the six fish arrays take 6×25×4 = 600 and the two bullet
/// arrays take 2×8×4 = 64, for 696 bytes in all.
/// </summary>
[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_GameConfig{
	public int 	exchange_ratio_userscore;	
	public int 	exchange_ratio_fishscore;
	public int 	exchange_count;
	public int 	min_bullet_multiple;		
	public int 	max_bullet_multiple;		
	public int 	oneAdd_bullet_multiple;		
	public int 	bomb_range_width;						
	public int 	bomb_range_height;

	/// <summary>
	/// One slot for each FishKind value, 0 to 24.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)FishKind.FISH_KIND_COUNT)]
	public int[] 	fish_multiple_min;		
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)FishKind.FISH_KIND_COUNT)]
	public int[] 	fish_multiple_max;		
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)FishKind.FISH_KIND_COUNT)]
	public int[]	fish_speed;				
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)FishKind.FISH_KIND_COUNT)]
	public int[] 	fish_bounding_box_width;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)FishKind.FISH_KIND_COUNT)]
	public int[] fish_bounding_box_height;	
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = (int)FishKind.FISH_KIND_COUNT)]
	public int[] fish_hit_radius;

	/// <summary>
	/// One slot for each BulletKind value, 0 to 7, covering normal and ion kinds alike.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)BulletKind.BULLET_KIND_COUNT)]
	public int[]		bullet_speed;					//子弹速度
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)BulletKind.BULLET_KIND_COUNT)]
	public int[]		net_radius;						//渔网半径
};



/// <summary>
/// fish_kindEx sits between the two 245-slot arrays, so fish_kind starts at byte 12 + 980 + 40 =
/// 1032. The total size is 2012 bytes.
/// </summary>
[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_SwitchScene{
	public int			scene_kind;						//场景种类
	public int          Scene_Style_;                   // 场景样式 1 2 3
	public int			fish_count;	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 245)]
	public int[]		fish_id;						//小鱼标识
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public int[]		fish_kindEx;		
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 245)]
	public int[]		fish_kind;						//小鱼类型					
};

/// <summary>
/// Two 10-slot arrays after two ints give 8 + 40 + 40 = 88 bytes.
/// </summary>
[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_LittleFishArray
{
	public int kind;
	public int count;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public int[] fish_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public int[] fish_kind;
};

[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_FishTrace
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public FPoint[]			init_pos;
	public int				init_count;
	public int				fish_kind;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[]			fish_kind_ex;
	public int				fish_id;
	public int				trace_type;
};

/// <summary>
/// With Pack = 1, the 2-byte chair_id leaves fish_id at offset 2, not 4. The total is 2 + 4 + 4 +
/// 800 + 800 + 8 + 8 = 1626 bytes.
/// </summary>
[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_CatchSweepFishResult{
	public short	    chair_id;							//捕获用户
	public int		    fish_id;						//被捕获鱼
	public int 		    catch_fish_count;				//捕获数目
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
	public int[]             catch_fish_id;                  //捕获鱼标识
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
	public int[]             fish_score;                     //怪鱼分数
	public long         fish_score_Sum;                 //怪鱼分数
	public long         i64UserFishScore_;              // 玩家总输赢
};

/// <summary>
/// The name fields are fixed raw byte buffers: 61 bytes each for szRoomName and nickName, and 10 ×
/// 26 = 260 for fishName. That puts fishName at offset 146 and makes the struct 406 bytes.
/// </summary>
[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_CatchSweepFishResultEx{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
	public sbyte[]			szRoomName;   
	public int				exchange_ratio_userscore;
	public int				exchange_ratio_fishscore;
	public int				deskNO;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
	public sbyte[] 			nickName;
	public int				fish_kind;
	public long				fishScore;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10 * 26)]
	public sbyte[]			fishName;
};


/// <summary>
/// The one-byte byIndex puts fish_count at offset 1, for a total of 1 + 4 + 1000 + 20 + 1000 = 2025
/// bytes.
/// </summary>
[System.Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CMD_S_GroupFishTrace
{
	public	byte			byIndex;		// 0~9(代表10个场景)
	public  int				fish_count;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
	public int[]			fish_kind;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[]			fish_red_kind;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
	public int[]			fish_id;
};

}
