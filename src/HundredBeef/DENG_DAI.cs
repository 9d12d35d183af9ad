using System.Runtime.InteropServices;

namespace HundredBeef
{
    /// <summary>
    /// 空闲等待 (下局开始前)
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[System.Serializable]
    public struct DENG_DAI
	{
		public int iZhuang;                     //庄家 -1 无庄
		public int iZhuangBaShu;                //坐庄局数
		public long iNtWin;                     //庄家成绩
		/// <summary>
		/// 362 shorts is 724 bytes; with the three fields above, the body is 4 + 4 + 8 + 724 = 740
		/// bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 362)]
		public short[] dzhuangstation;          //上庄列表
	}
}
