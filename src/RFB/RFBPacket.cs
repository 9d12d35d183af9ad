/*
 * Declares the RFB game's packed packet structs: player rows, lottery info, stage snapshots, card
 * results and bet results. Sequential layout with Pack = 1 puts each field at a fixed byte offset
 * with no padding, and every ByValArray SizeConst is part of that layout. Most sizes are literals
 * rather than GameConstData constants, so changing a constant does not resize these structs.
 */
using System;
using System.Runtime.InteropServices;

namespace RFB
{
    //玩家信息
    [Serializable]
    [StructLayout(LayoutKind.Sequential,Pack = 1)]
    public struct PlayerInfo
    {

        /// <summary>
        /// The scalars take 39 bytes and the 64-byte name follows, for 103 bytes per record;
        /// userSeatNo is 4 bytes here but 1 byte in DeskPlayerInfo.
        /// </summary>
        public Int64			userID;                  //用户ID
        public Int32			userSeatNo;               //用户座位号
        public Int64			userMoney;                //用户余额 
        public byte				userIcon;                //用户头像
        public Int64			betMoney;                 //用户下注额   
        public byte				winNum;                  //玩家历史赢钱次数
        public byte				isVip;                   //玩家是VIP
        public Int64			winMoneyIn20;             //最近20次的胜利次数
        /// <summary>
        /// The name is held as a fixed run of 64 signed bytes rather than as a string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 64)]
        public SByte[]		userName;           //用户昵称
    };

    //开奖数据
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LotteryData
    {
        /// <summary>
        /// Packs to 8+8+1+1+4 = 22 bytes of scalars plus 12 + 64 bytes of text, 98 in all; the 12
        /// matches GameConstData.TimeLength.
        /// </summary>
        public Int64 totalMoney;
        public Int64 firtWinMoney;
        public byte userIcon;
        public byte userVip;
        public int winPeopleCount;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 12)]
        public SByte[]	time;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 64)]
        public SByte[] userName;
    }

    /// <summary>
    /// The base snapshot packs to 4+72+24+140+4+8+20+8 = 280 bytes, with the nested InitHistoryData
    /// inlined as its 140 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_GS_Base
    {
        public Int32	remainTime;		            //剩余空闲时间。单位：秒

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3*3)]
        public Int64[]	chipNums;		//每个筹码的类型。0 为全不下，1为 全下，其余则表示指定金额

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3)]
        public Int64[]	chipLimits;     //每一项的最大投注筹码限制

        [MarshalAs(UnmanagedType.Struct)]
        public InitHistoryData	historyData;		//历史记录。

        public Int32	totalPlayer;		//在线人员数

        public Int64	jackpotMoney;	//奖池金额

        /// <summary>
        /// Five entries, the same count as GameConstData.GameStateCount.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 5)]
        public Int32[]	countTime;		//各个阶段的时间

        public Int64   myCurrentMoney; // 当前玩家拥有的钱
    };

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_GS_Bet
    {
        /// <summary>
        /// The 280-byte base comes first, followed by two 3-entry Int64 arrays, 328 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public S_C_GS_Base	baseData;           //基础数据

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3)]
        public Int64[]	areaTotalMoney;             //每项的下注总金额

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3)]
        public Int64[]	areaMyMoney;                //玩家下注
    };

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_Card
    {
        /// <summary>
        /// With the 2 result bytes and the winArea byte below, the struct packs to 6 + 2 + 1 = 9
        /// bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3*2)]
        public byte[]	cardPoints ;			//牌点

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 2)]
        public byte[]	cardResult;				//输赢结果

        public byte    winArea;     //胜利的区域
    };

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DeskPlayerInfo
    {
        /// <summary>
        /// Packs to 8+1+8+1+1+64+8 = 91 bytes; unlike the other name arrays here, this one takes
        /// its size from GameConstData.UserNameLength.
        /// </summary>
        public Int64			userID;				//用户ID

        public byte				userSeatNo;			//用户座位号

        public Int64			userMoney	;		//用户余额 最多 999,999,999,999,999 超过999万亿

        public byte				userIcon;			//用户头像

        public byte				isVip;				//玩家是VIP

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = GameConstData.UserNameLength)]
        public sbyte[] userName;		//用户昵称

        public Int64 userChangeMoney;
    };

    //单个下注结果
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AutoBet
    {
        /// <summary>
        /// Packs to 1+1+24+24 = 50 bytes; both arrays hold three Int64 values.
        /// </summary>
        public byte errorCode;
        public byte betUserSeatNo;

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3)]
        public Int64[] betMoney;

        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3)]
        public Int64[] totalBetMoney;
    }

}
