/*
 * Describes the classic baccarat wire protocol: message IDs, server state codes, client-side step,
 * chip and event enums, and fixed-layout structs that mirror binary packets. Each packet struct
 * (all but GameConst and ProtocolID) uses sequential layout with Pack = 1, so fields sit back to
 * back without padding, and their order and array lengths define the byte layout. Every inline
 * array length comes from GameConst, so changing PlayerCount, GameMaxCount or BetAreas changes the
 * size of each packet that embeds them. The four GameStation structs share one leading block of
 * fields and add phase-specific data after it.
 */
using System.Runtime.InteropServices;
using UnityEngine;

  
namespace Baccarat
{
    /// <summary>
    /// Each constant here is used as a SizeConst below, so it fixes an inline array length in the
    /// marshalled packets.
    /// </summary>
    public struct GameConst
    {
        //游戏常量
        public const int PlayerCount = 180;  //玩家个数   
        /// <summary>
        /// Sets 50 entries for each TLuziData array, so that block is 50 times the marshalled size
        /// of LuziData.
        /// </summary>
        public const int GameMaxCount = 50; //游戏局数 露珠
        /// <summary>
        /// With 8 areas, each per-area long[] takes 64 bytes; the card arrays derive from it as
        /// BetAreas - 2 = 6 bytes and BetAreas - 3 = 5 ints.
        /// </summary>
        public const int BetAreas = 8;      //下注区域
    }

    /// <summary>
    /// The IDs are sparse, with no 81 to 89, 95 to 99 or 103, so they cannot serve as a dense array
    /// index.
    /// </summary>
    public struct ProtocolID
    {
        public const int S_C_IS_SUPER_USER = 78;    //是否是超级用户
        public const int C_S_SUPER_SET = 79;     //超端操作
        public const int S_C_SUPER_SET_RESULT = 80; //超端操作结果
        public const int C_S_APPLY_ZHUANG = 90;     //上庄
        public const int S_C_APPLY_ZHUANG_RESULT = 91;  //上庄结果
        public const int C_S_XIA_ZHU = 92;              //请求下注
        public const int S_C_XIA_ZHU_RESULT = 93;       //服务器回复下注数据
        public const int S_C_XIA_ZHU_RESULT_NEW = 94;       //服务器回复下注数据 下注错误时 多返回一个 筹码数量
        public const int S_C_NO_NT_WAITE = 100;         //无人坐庄
        public const int S_C_NOTICE_XIA_ZHU = 101;      //服务器通知开始下注
        public const int S_C_SEND_CARD = 102;           //发牌
        public const int S_C_SHOW_WINAREA = 104;        //显示赢的区域
        public const int S_C_GAME_END = 105;             //结束
        
    };
    //电脑状态
    public enum GameState : byte
    {

        /// <summary>
        /// Backed by byte, so every value must fit 0 to 255; the values jump from 1 to 20, so
        /// casting any byte from 2 to 19 yields an unnamed value.
        /// </summary>
        GS_WAIT_SETGAME = 0,				//等待东家设置状态
        GS_WAIT_AGREE = 1,					//等待同意设置状态
        GS_NOTE_STATE = 20,					//下注状态
        GS_SEND_CARD = 21,					//发牌状态
        GS_SHOW_WIN = 22,					//开奖状态
        GS_WAIT_NEXT = 23,					//等待下一盘开始
    };

    //游戏阶段
    public enum BJL_GameStep
    {
        /// <summary>
        /// Numbering starts at 1, so default(BJL_GameStep), which is 0, matches no named step.
        /// </summary>
        kWaitShangzhuang = 1,       //等待上庄
        kWaitXiazhu = 2,            //等待下注
        kKaipai = 3,                //开牌
        kJieSuan = 4,               //结算
        kWaitNext = 5,              //等待下一盘
        kStepUnknow = 6,            //未知
    }

    //筹码类型
    public enum ClipType
    {
        /// <summary>
        /// Also starts at 1, so an unset ClipType field reads 0, which is no member.
        /// </summary>
        Clip100 = 1,
        Clip1000 = 2,
        Clip5000 = 3,
        Clip1W = 4,
        Clip5W = 5,
        Clip10W = 6,
        ClipRepeat = 7,
        ClipUnknow = 8,
    }

    public enum DataEventID
    {
        /// <summary>
        /// Values run from 0 for GameStationBase to 12 for GameResult in declaration order, so
        /// inserting a member shifts every later value.
        /// </summary>
        GameStationBase, //游戏状态，初始数据
        GameStationBet, //游戏状态 下注
        GameStationSendCard, //游戏状态 送牌
        GameStationShowWin, //游戏状态 显示赢
        IsSuperUser,            //验证是不是超端发来
        SuperUserSetData,       //设置端发来控制数据
        ApplyZhuangResult,      //申请上下庄 结果
        UserNoteData,               //下注数据
        NoNtStation,                //无庄家开始
        NoticeXiaZhu,               //开始下注
        SendCard,                   //发牌 数据
        ShowWinAreas,               //显示 赢区域
        GameResult,                 //游戏 结束
        
    }

    /// <summary>
    /// With Pack = 1 this packet is 281 bytes: 1 (byDeskStation) + 4 (iArea) + 8 + 8 (the two
    /// longs) + 4 × 64 (four long[8] arrays) + 4 (iChouMaType).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 当下下注结果
    /// </summary>
    public struct C_S_UserNoteResult
    {
        public byte byDeskStation;              //谁的位置
        public int iArea;                       //下注区域
        public long i64Money;                   //下注金额
        public long i64ZhongZhu;                //当前区域总注
        /// <summary>
        /// ByValArray embeds BetAreas longs inline instead of a pointer, and reading the struct
        /// back from memory yields an 8-element array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhuTrue;           //各区域总注
        /// <summary>
        /// i64QuYuZhu comes after i64QuYuZhuTrue here but before it in the GameStation structs;
        /// with sequential layout, reordering either pair would swap the two arrays' contents.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhu;               //各区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64UserXiaZhuData;        //玩家各区域下注数据
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64AreaMaxZhu;            //各区域可下注的最大值
        public int iChouMaType;                 //筹码选择类型(还没用)      
    };

    /// <summary>
    /// The fixed part is 180 + 6 × 4 + 6 × 8 = 252 bytes (queue, six ints, six longs), plus the 50
    /// LuziData records placed right after byZhuangList.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 游戏开始时数据包(发牌时候也需要)
    /// </summary>
    public struct GameStationBase
    { 
        /// <summary>
        /// One byte for each of the 180 PlayerCount slots, so the queue always takes 180 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] byZhuangList;     //庄家队列
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.GameMaxCount)]
        public LuziData[] TLuziData;	//路子数据
        public int iXiaZhuTime;			//下注时间
        public int iKaiPaiTime;			//开牌时间(结算时间)
        public int iFreeTime;			//空闲时间
        public int iShowWinTime;        // 获胜区域游戏时间
        public int iNtStation;          //庄家位置
        public int iNtPlayCount;        //庄家局数

        public long i64NtMoney;         //庄家金额
        public long i64NtWinMoney;      //庄家赢的钱
        public long i64UserWin;         //玩家赢的钱
        public long i64MyMoney;         //玩家金额
        public long i64UserMaxNote;     //可携带的最大注码
        public long i64ShangZhuangLimit;   //玩家上庄最低金额
    };
    /// <summary>
    /// Repeats GameStationBase field for field, then adds i64ZhongZhu and four long[8] arrays: 252
    /// + 8 + 256 = 516 bytes, plus the 50 LuziData records.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 游戏 空闲等到 下注 开始(下注中 下线 重连 需要 更多的数据包)
    /// </summary>
    public struct GameStation_Bet
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] byZhuangList;     //庄家队列
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.GameMaxCount)]
        public LuziData[] TLuziData;    //路子数据
        public int iXiaZhuTime;         //下注时间
        public int iKaiPaiTime;         //开牌时间(结算时间)
        public int iFreeTime;           //空闲时间
        public int iShowWinTime;        // 获胜区域游戏时间
        public int iNtStation;          //庄家位置
        public int iNtPlayCount;        //庄家局数

        public long i64NtMoney;         //庄家金额
        public long i64NtWinMoney;      //庄家赢的钱
        public long i64UserWin;         //玩家赢的钱
        public long i64MyMoney;         //玩家金额
        public long i64UserMaxNote;     //可携带的最大注码
        public long i64ShangZhuangLimit;   //玩家上庄最低金额
        /// <summary>
        /// First field past the block shared with GameStationBase; every field before it has the
        /// same offset in both structs.
        /// </summary>
        public long i64ZhongZhu;        //当前区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhu;           //各区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhuTrue;       //各区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64UserXiaZhuData;    //玩家各区域下注数据
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64AreaMaxZhu;        //各区域可下注的最大值
    };
    /// <summary>
    /// Same leading fields as GameStation_Bet, followed by the cards and both hand types: 6 bytes +
    /// 5 ints + 5 ints = 46 bytes more.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 游戏 开奖 数据内容
    /// </summary>
    public struct GameStation_SendCard
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] byZhuangList;     //庄家队列
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.GameMaxCount)]
        public LuziData[] TLuziData;	//路子数据
        public int iXiaZhuTime;			//下注时间
        public int iKaiPaiTime;			//开牌时间(结算时间)
        public int iFreeTime;			//空闲时间
        public int iShowWinTime;        // 获胜区域游戏时间
        public int iNtStation;          //庄家位置
        public int iNtPlayCount;        //庄家局数

        public long i64NtMoney;         //庄家金额
        public long i64NtWinMoney;      //庄家赢的钱
        public long i64UserWin;         //玩家赢的钱
        public long i64MyMoney;         //玩家金额
        public long i64UserMaxNote;     //可携带的最大注码
        public long i64ShangZhuangLimit;   //玩家上庄最低金额
        public long i64ZhongZhu;        //当前区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhu;       //各区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhuTrue;       //各区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64UserXiaZhuData;    //玩家各区域下注数据
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64AreaMaxZhu;        //各区域可下注的最大值

        /// <summary>
        /// BetAreas - 2 gives 6 card bytes, so changing the area count also changes the size of
        /// this card block.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas - 2)]
        public byte[] byUserCard;  //两家牌的数值
        /// <summary>
        /// BetAreas - 3 gives 5 ints (20 bytes), the same length as iXPaiXing and as the matching
        /// arrays in S_C_SendCard.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas - 3)]
        public int[] iZPaiXing;//庄家牌型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas - 3)]
        public int[] iXPaiXing;//闲家牌型
    }
    /// <summary>
    /// Same leading fields as GameStation_Bet with iWinQuYu appended: 8 ints, 32 bytes, one per bet
    /// area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 游戏 显示赢的数据
    /// </summary>
    public struct GameStation_ShowWin
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] byZhuangList;     //庄家队列
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.GameMaxCount)]
        public LuziData[] TLuziData;    //路子数据
        public int iXiaZhuTime;         //下注时间
        public int iKaiPaiTime;         //开牌时间(结算时间)
        public int iFreeTime;           //空闲时间
        public int iShowWinTime;        // 获胜区域游戏时间
        public int iNtStation;          //庄家位置
        public int iNtPlayCount;        //庄家局数

        public long i64NtMoney;         //庄家金额
        public long i64NtWinMoney;      //庄家赢的钱
        public long i64UserWin;         //玩家赢的钱
        public long i64MyMoney;         //玩家金额
        public long i64UserMaxNote;     //可携带的最大注码
        public long i64ShangZhuangLimit;   //玩家上庄最低金额
        public long i64ZhongZhu;        //当前区域总
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhu;       //各区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64QuYuZhuTrue;       //各区域总注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64UserXiaZhuData;    //玩家各区域下注数据
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64AreaMaxZhu;        //各区域可下注的最大值


        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public int[] iWinQuYu;//赢的注区
    }

    /// <summary>
    /// Size is 180 + 4 × 4 + 4 × 8 + 64 = 292 bytes: the queue, four ints, four longs (three money
    /// fields and i64MaxXiaZhu) and eight per-area limits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 服务器 通知 游戏开始
    /// </summary>
    public struct S_C_GameBegin
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] byZhuangList;

        public int iGameCount;  //游戏可开始局数
        public int iGameBeen;
        public int iNowNtStation;   //现在庄家位置
        public int iNtPlayCount;    //庄家局数

        public long i64NtMoney;     //庄家金钱
        public long i64NtWinMoney;  //庄家赢的钱
        public long i64UserMoney;   //玩家金钱

        public long i64MaxXiaZhu;//玩家最大下注金额
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64AreaMaxZhu;//各区域可下注的最大值
    }
    /// <summary>
    /// The two leading single bytes put byZhuangList at offset 2; the total is 1 + 1 + 180 + 4 + 4
    /// + 8 + 8 = 206 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 申请上下庄结果
    /// </summary>
    public struct S_C_ApplyZhuangResult
    {
        /// <summary>
        /// Declared as byte rather than bool, so it takes exactly one byte in the packed layout.
        /// </summary>
        public byte bXiaZhuang;     //是否是下庄
        public byte byDeskStation;  //玩家位置
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] byZhuangList;

        public int iNowNtStation;
        public int iZhuangBaShu;
        public long i64NtMoney;     //庄家金额
        public long i64NtWin;
    }
    /// <summary>
    /// Holds only card data and winning areas: 6 + 20 + 20 + 32 = 78 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 游戏开牌数据
    /// </summary>
    public struct S_C_SendCard
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas - 2)]
        public byte[] byUserCard;    //两家牌的数值
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas-3)]
        public int[] iZPaiXing;    //庄家牌型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas - 3)]
        public int[] iXPaiXing;    //闲家牌型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public int[] iWinQuYu;//赢的注区
    }

    /// <summary>
    /// With Pack = 1, fUserPercent sits at offset 180 with no alignment padding; the fixed fields
    /// total 180 + 4 + 64 + 6 × 8 + 4 = 300 bytes, plus 50 LuziData records before iNowNtStation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct S_C_GameResult
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.PlayerCount)]
        public byte[] byZhuangList;
        public float fUserPercent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public long[] i64UserAreaScore; //用户自己下的以及输赢
        public long i64NtScoreSum;      //庄家金额
        public long i64UserScoreSum;    //玩家金额
        public long i64NtWin;           //庄家赢钱
        public long i64NtMoney;         //庄家拥有金钱
        public long i64UserWin;         //玩家金钱
        public long i64UserMoney;       //玩家金钱
        /// <summary>
        /// Unlike in the GameStation structs, the LuziData block comes near the end here, so fields
        /// with the same names sit at different offsets in these types.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.GameMaxCount)]
        public LuziData[] TLuziData;    //路子数据
        public int iNowNtStation;       //庄家位置
    }
    /// <summary>
    /// Three ints, 12 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    /// <summary>
    /// 游戏下注错误原因
    /// </summary>
    public struct S_C_XIA_ZHU_RESULT_ERROR
    {
        public int ChouMaType;   //服务器下注结果
        //0 庄家自己下注错误
        //1 庄家下注超出限额
        //2 下注超限
        //3 同一区域只能压一种筹码
        //4,金币不足

        public int NoteArea;//下注区域
        public int error;//错误原因
    }
}
