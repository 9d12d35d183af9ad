/*
 * Declares RALNEVO message structs and view-side types. SC_MSG_GS_BASE carries a game-state
 * snapshot and SC_MSG_BET_RESULT one bet broadcast; both use sequential layout with Pack = 1, so
 * fields sit next to each other with no padding, and each array is marshalled inline at its
 * SizeConst length. BetInfo and RobotInfo hold per-chip and robot data, and the PageCode,
 * ViewEvent and UserPageType enums name pages, view events and list kinds.
 */
using System;
using System.Runtime.InteropServices;
namespace RALNEVO
{
    /// <summary>
    /// Packed size traced field by field: 1 + 5×4 + 1 = 22 bytes before bHistoryData, then 48 + 180
    /// + 8 + 40 + 8 + 4 + 64 + 8 + 256, for 638 bytes in all.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GS_BASE
    {
        /// <summary>
        /// Holds a RALNEVO.GameState value sent as one byte.
        /// </summary>
        public byte byGameStaion;              //游戏状态
        /// <summary>
        /// The five Int32 timers take 20 bytes and start at offset 1, with no alignment padding
        /// because of Pack = 1.
        /// </summary>
        public Int32 iXiaZhuTime;               //下注时间
        public Int32 iKaiPaiTime;               //开牌时间
        public Int32 iSettleTime;               //结算时间
        public Int32 iFreeTime;                 //空闲时间
        public Int32 iRemaindTime;              //状态结束剩余时间
        public byte bZhuangLogicNo;             //庄家座位号
        /// <summary>
        /// An array assigned to a ByValArray field must hold exactly SizeConst elements;
        /// Marshal.StructureToPtr rejects an embedded array of another length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public sbyte[] bHistoryData;            //路单数据
        /// <summary>
        /// 180 entries, equal to GameConst.PlayerCount.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 180)]
        public byte[] bZhuangList;        //上庄玩家列表
        public Int64 i64ShangZhuangLimit;      //上庄限制
        /// <summary>
        /// Five Int64 values, 40 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public Int64[] i64ChoumaValue;      //筹码配置
        public long robotMoney;
        public int robotHeadId;
        /// <summary>
        /// Fixed 64-byte name buffer of signed bytes; turning it into a string is left to the code
        /// that reads the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] robotName;

        public long myCurrentMoney;
        /// <summary>
        /// ODD starts at offset 382 and fills the last 256 bytes of the 638-byte struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public sbyte[] ODD;
    }

    /// <summary>
    /// Packed size is 1 + 1 + 4 + 4 plus three 4-element Int64 arrays of 32 bytes each, 106 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_BET_RESULT
    {
        public byte bIsAi;//是否是上庄或者机器人
        public byte userSeatNo;//玩家座位号
        public Int32   iBetArea;//下注区域
        public Int32   iChouMaType; //筹码类型

        /// <summary>
        /// Each of the three arrays has 4 entries, the same as GameConst.maxNoteCount.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst =4)]
        public Int64[] i64UserXiaZhu;    //玩家每个区域下注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[]   i64QuYuZhu;      //区域下的注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[]   i64QuYuZhuTrue;  //区域下的注 (真实的注)
    }
    /// <summary>
    /// 当前玩家下的筹码 + 当前玩家的位置
    /// </summary>
    public struct BetInfo
    {
        /// <summary>
        /// 玩家位置 ，对应着筹码被撒的位置
        /// </summary>
        public int startIndex;

        /// <summary>
        /// 五种筹码
        /// </summary>
        public int chipIndex;

        /// <summary>
        /// 每次玩家下的筹码 5,10,20,50,100
        /// </summary>
        public long chipNum;

        /// <summary>
        /// 筹码被下的位置，lon,ping,hu
        /// </summary>
        public int endPos;
    }

    /// <summary>
    /// Carries no StructLayout or MarshalAs attributes and holds a string, unlike the packed
    /// message structs in this namespace.
    /// </summary>
    public struct RobotInfo
    {
        /// <summary>
        /// 头像，随机生成的序形化
        /// </summary>
        public int iconIndex;

        /// <summary>
        /// 钱
        /// </summary>
        public long money;

        /// <summary>
        /// 名字
        /// </summary>
        public  string name;
    }

    /// <summary>
    /// OperationPage takes the value 2 by auto-increment.
    /// </summary>
    public enum PageCode
    {
        HistoryPage = 0,    // 历史记录
        RulesPage = 1,      // 游戏规则
        OperationPage       // 操作指南
    }

    /// <summary>
    /// Values count up from RepeatBtnClick = 0, so inserting a member shifts every later value;
    /// ChangeAutoBet is 8.
    /// </summary>
    public enum ViewEvent
    {
        RepeatBtnClick = 0,
        BetButtonClick,
        HistoryBtnClick,
        PlayerListBtnClick,
        ZhuangListBtnClick,
        ShangZhuangBtnClick,
        SettingBtnClick,
        ChangeChipIndex,
        ChangeAutoBet,

        /// <summary>
        /// Blank lines do not break the numbering: OpenHistoryPanel continues at 9.
        /// </summary>
        OpenHistoryPanel,
        OpenPlayerListPanel,
        OpenSettingPanel,

        OpenZhuangList,

        ChangeZhuangBtnText,

        ChangeBetBtnColor,

        DeskUserIn,
        DeskUserMoneyChange,

        RefreshDeskUserMoney,
        RefreshMyMoney,
        RefreshDeskUserBetMoney,

        ClenCard,
        SendCard,
        SendOldCard,
        BetDeskButtonClick,

        ShowWinArea,
        ShowMyBetResult,

        DeskTotalBetNum,
        DeskMyBetNum,

        ShowBetChip,
        MoveChipsToPlayer,
        ShowOldChips,
        RefreshHistoryShow,
        ShowSettlePage,

        RefreshZhuangList,

        ShowNiuNum,
        DeskUserOut,
        ShowBetTip,
        ShowFreeTip,
        ShowGameTip,

        ZhuangChange,
        NoZhuang,
        InitBetNum,

        ShowAndHideCard,

        HideBetInfo,

        RefreshZhuangInPage,
        ShowCompareCG,

        HideTips,

        PlaySound,
        PlayBg,
        RobotZhuang,
        RefreshRobotMoney,
        ShowZhuangRequireMoney,
        InitOddNum,

        ShowCardShape
    }

    /// <summary>
    /// Two list kinds with explicit values 0 and 1.
    /// </summary>
    public enum UserPageType
    {
        userPage = 0,   // 玩家列表
        zhuangPage = 1 // 庄家列表
    }
}
