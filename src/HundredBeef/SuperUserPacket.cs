using System.Runtime.InteropServices;

namespace HundredBeef
{
    /// <summary>
    /// 超端通知; 没有字段被读取
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct TagSuperUser
	{
	}

    /// <summary>
    /// 超端控制; 没有字段被读取
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct TagSuperSet
	{
	}

    /// <summary>
    /// 中大奖信息
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct AwardInfo
	{
		/// <summary>
		/// Packed without padding, this struct is 4 + 8 = 12 bytes.
		/// </summary>
		public int iUser_Id;                    //中奖玩家座位
		public long iAwardMoney;                //奖金
	}
}
