using System;
using System.Runtime.InteropServices;
using ShareData;

namespace ClientPlat{
	/// <summary>
	/// Field order must match the message byte for byte; UserInfoStruct, RECEIVEMONEY and
	/// MSG_GR_GRM_UpData are laid inline, so their sizes set every later offset.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	[Serializable]
	public struct MSG_GR_R_LogonResult
	{
		public int      dwGamePower;          //用户权限
		public int      dwMasterPower;        //管理权限
		public int      dwRoomRule;           //游戏规则
		public uint     uLessPoint;           //最少游戏点数
		public uint     uMaxPoint;            //最多游戏点数
		public UserInfoStruct pUserInfoStruct;        //用户信息
		public RECEIVEMONEY strRecMoney; //9.16新增
		public int nVirtualUser;      //10.20新增加; 0 - 不是，1 - 是虚拟用户
		public int nPresentCoinNum;   //30.03新增：游戏开始时系统赠送金币 
        public int iContestID;	//选手ID
        public int iLowCount;  //晋级人数
		public long i64Chip;  //每人筹码
        public long i64TimeStart;    //开始时间
        public long i64TimeEnd;		//报名结束时间
        public long i64LowChip;		//最低筹码
        public int iTimeout; //限时
        public int iBasePoint; // 底分
		public byte  bGRMUser;								//控制账号
		public byte  bGRMRoom;
		public  MSG_GR_GRM_UpData GRM_Updata;
    }
}
