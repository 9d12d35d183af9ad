/*
 * A packed gift-pack record for byte marshalling, plus a purchase request that carries only an
 * item ID.
 */
namespace RewardsInterface.LuckyBagProtocol
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential,Pack=1)]
	[Serializable]
public struct MSG_GP_Activity_Good
	{
		 //物品ID
	public int id;
		 //物品图片ID
	public int iconid;
		 //需要钻石
	public int need_diamond;
		 //奖励金币
	public int reward_gold;
		 //每个礼包限购数量
	public int topCount;
		 //已购买次数
	public int currentCount;
		 //每日奖励截止时间
	public long StopTime;
		 //物品名称
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 32)]
	public byte[] name;
		 //物品的活动描述
	[MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 0x7c)]
	public byte[] detail;
	}

/// <summary>
/// Has no layout attributes, so it uses the default sequential layout for C# structs.
/// </summary>
internal struct MSG_GP_Activity_Good_Buy
	{
		 //礼包ID
	public int itemId;
	}
}
