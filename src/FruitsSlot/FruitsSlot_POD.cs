using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace FruitsSlot
{
    /// <summary>
    /// Ids of the data containers the fruit slot client keeps.
    /// </summary>
    public enum ContentEnum
    {
        /// <summary>
        /// 玩家数据
        /// </summary>
        PlayerInfoContent = 0,
        /// <summary>
        /// 水果机游戏数据
        /// </summary>
        FruitsSlotGameContent = 1,
        /// <summary>
        /// 游戏中数据总线
        /// </summary>
        GamePlayContent = 2,
    }
    /// <summary>
    /// Player count for the fruit slot table, separate from the FourBeef constant of the same name.
    /// </summary>
    public struct GameConst
    {
        /// <summary>
        /// Not used as a SizeConst by any struct in this namespace.
        /// </summary>
        public const Int32 PlayerCount = 180;
    }
    /// <summary>
    /// Values 0 to 3 sit in the obsol region; the rest are numbered densely, so new ids go at the
    /// end to keep existing values.
    /// </summary>
    public enum GameEventID
    {
        #region obsol
        /// <summary>
        /// Kept so that later members hold their numbers.
        /// </summary>
        GameBeginBet = 0,
        Game_agree = 1,
        Game_RollResultBack = 2,
        Game_Begin = 3,
        #endregion

        /// <summary>
        /// Events raised after server replies; names ending in Result pair with the ASS_S_*
        /// replies.
        /// </summary>
        Game_Start_Play = 4,
        Game_AddLineResult = 5,
        Game_FullLineResult = 6,
        Game_ResetResult = 7,
        Game_MaxBetResult = 8,
        Game_WinScoreResult = 9,
        Game_AddScoreResult = 10,
        Game_MaryResult = 11,
        Game_PondResult = 12,
        Game_UserJoin_Result = 13,
        Game_UpUserMoney_Result = 14,
        /// <summary>
        /// Detail_, ViewProperty_ and ContentToView_ ids are client-side notifications between data
        /// and views.
        /// </summary>
        Detail_UserMoney = 15,
        Detail_BetMoney = 16,
        Detail_WinScore = 17,
        Detail_LittleMaryTimes = 18,
        Detail_LittleMaryGetScore = 19,
        ViewProperty_UserMoney = 20,
        ViewProperty_SingleBet = 21,
        viewproperty_WinMoney = 22,
        viewproperty_FreeTime = 23,
        ContentToView_PlayerUp = 24,
        ContentToView_UserJoin = 25,
        ContentToView_Play = 26,
        ContentToView_UserMoneyUpdate = 27,
        ContentToView_UpdatePond=28,
        ContentToView_FreeTime=29
    }
    /// <summary>
    /// Values match the server's state byte; 22 is skipped, so the byte cannot be treated as a
    /// dense index.
    /// </summary>
    public enum GameState : byte
    {
        /// <summary>
        /// 等待游戏设置 0 
        /// </summary>
        GS_WAIT_SETGAME = 0,
        /// <summary>
        /// 等待开始
        /// </summary>
        GS_WAIT_ARGEE = 1,
        /// <summary>
        /// 玩家.x.x游戏中
        /// </summary>
        GS_PLAY_GAME = 20,
        /// <summary>
        /// 等待返回结果 - 服务器端未开奖
        /// </summary>
        GS_WAIT_BACK = 21,
        /// <summary>
        /// 赛车游戏结束,等待下一轮开始 - 服务器端开奖逻辑
        /// </summary>
        GS_WAIT_NEXT = 23,
    }
        /// <summary>
        /// With Pack = 1 this header is 4 bytes, then iLineCount at 4, iBetBaseMoney at 8,
        /// i64UserMoney at 12 and iMaLi at 20.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct GameStation_Base
    {
        /// <summary>
        /// Read as raw bytes; no version check is done in this struct.
        /// </summary>
        public byte iVersion;
        public byte iVersion2;
        public byte bIsAdministrator;
        public byte byGameStation;
        /// <summary>
        /// Number of selected lines, 4 bytes.
        /// </summary>
        public int iLineCount;
        /// <summary>总注数=30倍*注数</summary>
        public int iBetBaseMoney;
        /// <summary>
        /// 8-byte money value; its offset is 12, not 16, because no padding is inserted.
        /// </summary>
        public System.Int64 i64UserMoney;
        /// <summary>
        /// Twenty ints, 80 bytes, directly after i64UserMoney.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] iMaLi;
        /// <summary>int	iMaLiRate[7]			//小玛丽动画倍数</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public int[] iMaLiRate;
    }

    /// <summary>
    /// Queue of score steps; AddTask with a work delegate stores two long arguments to pass when it
    /// runs.
    /// </summary>
    public interface IAddScoreTaskQeuen
    {
        /// <summary>
        /// Order of calls implied by the members: add tasks, StartTask, then NextTask to move on;
        /// Clear drops the rest.
        /// </summary>
        void AddTask(Task task);
        void AddTask(System.Action<long, long> work, long tmpNum, long tmpNum2);
        void StartTask();
        int GetLength();
        void NextTask();
        void Clear();
    }
    public enum PageEnum
    {
        /// <summary>
        /// 水果机首页
        /// </summary>
        FruitsSlotGameView = 0,
        /// <summary>
        /// 赛车游戏
        /// </summary>
        GamePlayView = 1,
        /// <summary>
        /// 下注界面
        /// </summary>
        BetView = 2,
        /// <summary>
        /// 玩家信息界面
        /// </summary>
        PlayerInfoView = 3,
        /// <summary>
        /// 帮助界面
        /// </summary>
        HelpPanelView = 4,
        /// <summary>
        /// Value 5 follows HelpPanelView; members are used as dense page indexes.
        /// </summary>
        WinPanel = 5,
    }
    /// <summary>
    /// 与水果机服务端(注意-此非水果机主机,而是注册码,创业达人)交互的协议 --注意顺序
    /// </summary>
    public struct ProtocolID
    {
        #region 水果机协议
        /// <summary> 开始游戏 11 : 未用-C进游戏</summary>
        public const Int32 ASS_S_GAME_BEGIN = 51;
        /// <summary> 响应自主购买结果 12</summary>
        public const Int32 ASS_S_BUY_COIN_RESULT = (60);
        /// <summary> 响应增加注数结果  13</summary>
        public const Int32 ASS_S_ADD_NOTE_RESULT = (61);
        /// <summary> 响应游戏开始结果  14</summary>
        public const Int32 ASS_S_ROLL_RESULT = (62);
        /// <summary> subs:游戏 - 玛丽开始 </summary>
        public const Int32 SUB_S_MALI_START = 63;
        /// <summary> 响应获胜分数 1 5</summary>
        public const Int32 ASS_S_GETSCORE_RESULT = (65);
        /// <summary>  响应增加线结果 1 7</summary>
        public const Int32 ASS_S_SELECT_LINE_RESULT = (67);
        /// <summary> 响应整行结果 1 8</summary>
        public const Int32 ASS_S_FULL_LINE_RESULT = (68);
        /// <summary> 响应重置结果 1 9</summary>
        public const Int32 ASS_S_RESET_RESULT = (69);
        /// <summary>  2 1</summary>
        public const Int32 ASS_S_MAX_BET_RESULT = (70);
        /// <summary> subs 奖池更新 </summary>
        public const Int32 ASS_S_UPDATE_POND = (91);
        /// <summary> subs 进入游戏参数 </summary>
        public const Int32 ASS_GR_Desk_UserInfo_Join = 3;
        /// <summary> subs 赢返回用户金 </summary>
        public const Int32 ASS_S_Win_Update_UserMoney = 101;
        #endregion


        #region client-service
        /// <summary> 客户请求增加注   63  </summary>
        public const Int32 ASS_C_ADD_NOTE = 81;
        /// <summary> 客户请求开始转动   64  </summary>
        public const Int32 ASS_C_START_ROLL = 82;

        /// <summary> 小玛丽 </summary>
        public const Int32 ASS_C_GET_MALI = 83;
        /// <summary> 获胜分数 </summary>
        public const Int32 ASS_C_GET_SCORE = 85;

        /// <summary> 增加线数 </summary>
        public const Int32 ASS_C_SELECT_LINE = 87;
        /// <summary> 全押线数 </summary>
        public const Int32 ASS_C_FULL_LINE = 88;
        ///<summary> 重置 </summary>
        public const Int32 ASS_C_RESET = 89;
        ///<summary> 最大注数 </summary>
        public const Int32 ASS_C_MAX_BET = 90;
        /// <summary>  同步信息 </summary>
        public const Int32 ASS_C_SYNC_GAMEDATA = 91;
        #endregion
    }
    /// <summary>
    /// Little Mary payload: byte at offset 0, m_GameCount at 1, m_ThreeTypeId at 5 (16 bytes),
    /// m_TypeIndex at 21.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_MaLi//玛丽信息结构体
    {
        /// <summary>
        /// 小玛丽开始下标
        /// </summary>
        public byte m_NowBegin;
        /// <summary>
        /// 游戏次数
        /// </summary>
        public int m_GameCount;
        /// <summary>
        /// 小玛丽的第x图标的随机类型
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] m_ThreeTypeId;
        /// <summary>
        /// 图标类型 3个玛丽图标连线结果  = 对应 的 滚动 结果
        /// </summary>
        public int m_TypeIndex;
        /// <summary>
        /// 玛丽的offset_
        /// </summary>
        public int m_AddScore;
        /// <summary>
        /// 用户玩家的64位金额 iUser64Money
        /// </summary>
        public System.Int64 iUser64Money;

        /// <summary>玛丽连线赢的标记数字</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] byThreeTypeIdsWin;
    }
    /// <summary>
    /// 显示滚动的二维数组,当前View二维数组时
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CMD_S_TypeScroll
    {
        /// <summary>
        /// Spin result: money at offset 0 (8 bytes), win type at 8, win score at 12, symbol ids
        /// from 16.
        /// </summary>
        public Int64 i64UserMoney;
        public Int32 iWinType;
        public Int32 iWinScore;
        /// <summary>
        /// Fifteen symbol ids, 60 bytes; iTypeImgHit below has the same count, one flag per cell.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public Int32[] iTypeImgid;
        /// <summary>
        /// Nine ints, one per line.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public Int32[] ilinWin;
        /// <summary> true 用三宝中的玛丽游戏标志 </summary>
        public Int32 isMary;
        /// <summary>
        /// Int flags, 4 bytes each, read as nonzero for set.
        /// </summary>
        public Int32 isPond;
        public Int32 freeCount;

        /// <summary>
        /// One byte per symbol cell, matching iTypeImgid's 15 entries by index.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public Byte[] iTypeImgHit;
        /// <summary>
        /// Last field; the whole struct is 8 + 4 + 4 + 60 + 36 + 12 + 15 + 4 = 143 bytes.
        /// </summary>
        public Int32 ExtraAward;
    }

}
