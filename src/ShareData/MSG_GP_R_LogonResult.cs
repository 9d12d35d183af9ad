/*
 * Login reply record filled by unmarshalling packed bytes. Pack=1 removes padding, so each field's
 * order, type and array length fixes its byte offset. Adding, removing or resizing any field
 * shifts every later one. Text arrives as fixed-length sbyte arrays sized by SizeConst, not as
 * strings: for example, 61 entries for szName and 128 for szAddress. Money, profile and status
 * values all travel in this one record.
 */
namespace ShareData
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Sequential layout keeps declaration order. With Pack=1, the one-byte bBoy is followed
	/// directly by szName's 61 bytes, with no alignment gap.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	[Serializable]
	public struct MSG_GP_R_LogonResult
	{
		// 用户ID
		public int dwUserID;
		/// <summary>
		/// Permission values stay raw ints; nothing in this struct interprets them.
		/// </summary>
		public int dwGamePower;
		public int dwMasterPower;
		public int dwMobile;
		public int dwAccID;
		/// <summary>
		/// Address kept as an unsigned 32-bit value, paired with dwNowLogonIP.
		/// </summary>
		public uint dwLastLogonIP;
		//local ip
		public uint dwNowLogonIP;
		//用户头像
		public uint bLogoID;
		//用户性别
		public byte bBoy;
		//用户帐号
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
		public sbyte[] szName;
		//硬件系列号
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] TML_SN;
		//MD5加密密码
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szMD5Pass;
		//用户昵称
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public sbyte[] nickName;
		//用户金币
		public long i64Money;
		//银行金币
		public long i64Bank;
		//钻石
		public long iDiamonds;
		// 当前时间对应的钱
		public int iLotteries;
		//获奖魅力值 改成道具
		public int dwFascination;
		//个性签名
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] szSignDescr;
		//真实姓名
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public sbyte[] szRealName;
		//身份证号
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
		public sbyte[] szIDCardNo;
		//手机
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szMobileNo;
		//QQ号码
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public sbyte[] szQQNum;
		//国家
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szAdrNation;
		//省份
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szAdrProvince;
		//城市
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szAdrCity;
		//邮编
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public sbyte[] szZipCode;
		//邮箱
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szEmail;
		//地址
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] szAddress;
		//学历
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public sbyte[] szSchooling;
		//个人主页
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public sbyte[] szHomePage;
		//电话
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public sbyte[] szTelNo;
		//MSN
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public sbyte[] szMSNID;
		//记时会员卡倒计时(秒数)
		public int dwTimeIsMoney;
		//Vip到期时间
		public int iVipTime;
		//双倍积分时间
		public int iDoublePointTime;
		// 玩家破产保护结束时间 时间戳
		public int iProtectTime;
		//用户登录公告阅览状态
		public byte bLoginBulletin;
		//是否开启锁机
		public int iLockMathine;
		// 是否绑定手机
		public int iBindMobile;
		// 允许加好友的类型
		public int iAddFriendType;
		// 是否可以改名字
		public int iIsNickName;
	}
}
