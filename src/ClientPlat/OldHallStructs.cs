namespace ClientPlat
{
    using System;
    using System.Runtime.InteropServices;

    // Messages of the older hall logic (bank, online / VIP / first-pay awards, personal centre,
    // props, quests). Sizes are for Pack = 1.

    /// <summary>
    /// 转账记录请求 (MsgMainAss bank service). 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TMSG_GP_BankTranRecordReq
    {
        public int dwUserID;

        public int dwCount;
    }

    /// <summary>
    /// 首充奖励结果: uRes 1 = got. 4 + 8 + 4 = 16 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_Pay_Award_Res
    {
        public uint uRes;

        public long iGetMoney;

        public int iGetPoint;
    }

    /// <summary>
    /// 在线奖励信息: seconds left and the money of this step. 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_ONLINE_AWARD_CHECK_RESULT
    {
        public uint iLeftTime;

        public uint iOnLineTimeMoney;
    }

    /// <summary>
    /// 领取在线奖励结果: the money got, then the next step's seconds and money. 4 + 4 + 4 = 12 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_ONLINE_AWARD_DO_RESULT
    {
        public uint iCurrentGetMoney;

        public uint iNextTime;

        public uint iNextMoney;
    }

    /// <summary>
    /// VIP每日奖励: iRs and the money. 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TAwardInfoByDay
    {
        public int iRs;

        public int iArawdMoney;
    }

    /// <summary>
    /// 昵称与ID互查 (115/13): _nType 0 = by id (answer carries the nickname), 1 = by nickname. 64 + 4 + 4 = 72 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_NickNameID_t
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] _nickname;

        public int _nType;

        public int _user_id;
    }

    /// <summary>
    /// 修改头像 (113/1). 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_S_SET_LOGO
    {
        public uint dwUserID;

        public uint iLogoID;
    }

    /// <summary>
    /// 查询玩家信息 (143/1). 4 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_S_GET_PLAYER_INFO
    {
        public int userId;
    }

    /// <summary>
    /// 玩家信息 (143/1 reply). 4 + 32 + 1 + 8 + 8 + 64 + 1 + 1 + 128 + 4 = 251 bytes once Init has run.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_PLAYER_INFO
    {
        public int userId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public sbyte[] nickName;

        public byte bBoy;

        public long i64Money;

        public long i64RMB;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMSNID;

        public byte isMobileNo;

        public byte isOnline;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public sbyte[] szSignDescr;

        public uint bLogoID;

        public void Init()
        {
            nickName = new sbyte[32];
            szMSNID = new sbyte[64];
            szSignDescr = new sbyte[128];
        }
    }

    /// <summary>
    /// 绑定手机结果 (112/2). 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_R_BindMobile
    {
        public uint dwCommanType;

        public uint dwCommanResult;
    }

    /// <summary>
    /// 房间内使用道具. 1 + 4 + 4 = 9 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class NET_ROOM_PROP_USE
    {
        public byte byPropID;

        public uint dwUserID;

        public uint dwTargetUserID;
    }

    /// <summary>
    /// 打开道具 (140/1). 1 byte.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class NET_HALL_PROP_GET
    {
        public byte byPropID;
    }

    /// <summary>
    /// 购买道具 (140/2). 4 + 4 + 4 = 12 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class NET_HALL_PROP_BUY
    {
        public uint uUserID;

        public uint uPropID;

        public uint uPropCount;
    }

    /// <summary>
    /// 购买道具结果 (140/2 reply, HandleCode 1 = bought): balances after it. 4 + 8 + 8 = 20 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class NET_HALL_PROP_BUY_RESULT
    {
        public uint uUserID;

        public long bankMoney;

        public long DragonMoney;
    }

    /// <summary>
    /// 领取任务奖励结果: taskState 0 = granted. 4 + 1 + 4 = 9 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_SC_QUESTREWARD
    {
        public int taskId;

        public byte taskState;

        public int taskReward;
    }

    /// <summary>
    /// 领取在线奖励请求: config id and step index. 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_SC_GETONLINEREWARD
    {
        public int id;

        public int index;
    }

    /// <summary>
    /// 在线奖励结果: config id, step index, the gold got and the gold total. 4 + 4 + 8 + 8 = 24 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_SC_ONLINEREWARD
    {
        public int id;

        public int index;

        public long rewardGold;

        public long totalGold;
    }
}
