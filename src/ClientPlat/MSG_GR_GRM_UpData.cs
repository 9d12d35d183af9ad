/*
 * Carries AI win-loss and per-user probability control settings as a packed 378-byte block, which
 * the logon result struct embeds as its last field.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientPlat{
	/// <summary>
	/// Pack=1 removes padding, so the long fields follow the byte and the int array without any
	/// alignment gaps.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	[Serializable]
	public struct MSG_GR_GRM_UpData
	{
		//AI输赢
		public byte  bAIWinAndLostAutoCtrl;					//AI输赢自动控制
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long  [] iAIWantWinMoney;					//控制结果 
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public int  [] iAIWinLuckyAt;						//输赢区间
		public long  iReSetAIHaveWinMoney;					//重置库存
		public long  iAIHaveWinMoney;						//系统输赢库存
		
		//概率控制
		public byte  bWinProbCtrl;							//概率调控
		/// <summary>
		/// The four 20-element int arrays from here on take 320 of the struct's 378 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int  [] dwUserID_win; 						//赢家ID									
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int  [] iProb_win;							//赢家概率
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int  [] dwUserID_los; 						//输家ID									
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int  [] iProb_los;
	}

}
