namespace ClientPlat
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 请求房间列表 (101/3); the reply starts with the same 8 bytes, then ComRoomInfo records.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SR_GetRoomStruct
    {
        public uint uKindID;

        public uint uNameID;
    }

    /// <summary>
    /// 财富排行结果 (133/1, HandleCode 1): ten entries. 10 × 98 = 980 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_MoneyPaiHangBang_Result
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public MSG_GP_MoneyPaiHangBang_Item_Ex[] items = new MSG_GP_MoneyPaiHangBang_Item_Ex[10];
    }

    /// <summary>
    /// 房间人数 (101/4): one record per room. 4 + 4 + 4 = 12 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DL_GP_RoomListPeoCountStruct
    {
        public uint uID;

        public uint uOnLineCount;

        public int uVirtualUser;
    }

    /// <summary>
    /// 在线人数 (119/1). 4 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ONLINEUSERSCOUNT
    {
        public uint uiLogonPeopCount;
    }

    /// <summary>
    /// 比赛场信息 (51/0) / 定时赛开赛时间 (52/1) request. 4 + 4 + 4 + 4 = 16 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_GetContestRoomID
    {
        public uint iGameID;

        public int iUserID;

        public int iContestID;

        public uint iUpPeople;
    }

    /// <summary>
    /// 定时赛开赛时间 (52/1 reply): FILETIME (UTC) of the start. 8 + 4 + 4 = 16 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_GETMatchBeginTime
    {
        public long I64BeginTime;

        public uint iGameID;

        public int iContestID;
    }

    /// <summary>
    /// 房间密码验证 (101/6): room and MD5 of the password. 4 + 50 = 54 bytes once Init has run.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_CheckRoomPasswd
    {
        public uint uRoomID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public sbyte[] szMD5PassWord;

        public void Init()
        {
            szMD5PassWord = new sbyte[50];
        }
    }

    /// <summary>
    /// 房间密码验证结果 (101/6 reply): bRet 1 = right. 4 + 1 = 5 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DL_CheckRoomPasswd
    {
        public uint uRoomID;

        public byte bRet;
    }
}
