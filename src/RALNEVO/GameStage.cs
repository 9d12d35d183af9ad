using System;
namespace RALNEVO
{
    /// <summary>
    /// Starts at 20, the same as GS_FREE in GameState, so the first four stages have the same
    /// numbers as the free, bet, card and settle states.
    /// </summary>
    public enum GameStage
    {
        RALNEVO_FREE = 20, // 空闲阶段
        RALNEVO_BET, // 下注阶段
        RALNEVO_CARD, // 开牌阶段
        RALNEVO_SETTLE, // 结算阶段
        RALNEVO_WAIT, // 等待阶段

        RALNEVO_GS_FREE,  // 游戏空闲状态
        RALNEVO_GS_BET,  // 游戏中下注阶段状态
        RALNEVO_GS_CARD, // 游戏中发牌阶段状态
        RALNEVO_GS_SETTLE, // 游戏中结束阶段状态
    }

    public enum GameState : byte
    {
        GS_WAIT_SETGAME = 0,	//设置状态
        GS_WAIT_AGREE = 1,		//等待开始

        /// <summary>
        /// Explicitly 20, so the later states go on from 21.
        /// </summary>
        GS_FREE				//空闲状态
    = 20,
        GS_BET,						//下注状态
        GS_SEND_CARD,				//发牌状态
        GS_SETTLE_GAME,				//结算状态
        GS_WAIT_NEXT,				//等待下一盘开始
    }

    public struct RALNEVO_ProtocolID
    {
        public const Int32 ASS_SUPER_SET_CARD = 79;//超级权限

        public const Int32 S_C_XIA_ZHU_RESULT_ERROR = 94;//下注返回

        public const Int32 ASS_GAME_BET = 111;//游戏下注
        public const Int32 ASS_KAI_PAI = 112;//开牌
        public const Int32 ASS_RESULT = 113;//结算
        public const Int32 ASS_FREE_TIME = 114;//空闲
        public const Int32 ASS_WU_ZHUANG = 115;//玩家数量少于五人的时候
        public const Int32 ASS_XIA_ZHU = 130;//玩家下注
        public const Int32 ASS_SHANG_ZHUANG = 131;//上庄

        /// <summary>
        /// Has the same number, 135, as ASS_SC_CHANGE_ROBOT_ZHUANG below, so the two cannot be told
        /// apart by number alone.
        /// </summary>
        public const Int32 S_C_RAND_SEND_CARD_POSITION = 132; // 过牌阶段倒计时时间
        public const Int32 S_C_SHOW_SEND_CARD_POSITION = 133; // 开牌阶段倒计时时间
        public const Int32 S_C_CHANGE_NT = 134; //通知玩家换庄成功
        public const Int32 S_C_USER_NOTE_INFO = 135; // 通知玩家自己的详细信息

        //===================

        public const Int32 ASS_SC_PLAYER_JOIN = 121;//玩家加入
        public const Int32 ASS_SC_UPDATE_MONEY = 123;//玩家分数更新
        public const Int32 BH_AUTO_BET = 124;//自动下注
        public const Int32 ASS_SC_CHANGE_ROBOT_ZHUANG = 135;//机器人换庄
        public const Int32 ASS_SC_UPDATE_ROBOT_MONEY = 136;//更新机器人钱
    }

}
