/*
 * Gives the game's message ids readable names while the numbers stay in one place. Every member
 * takes its value from the matching ProtocolID member, so those members must be compile-time
 * integer constants.
 */
namespace ProtoType
{
    /// <summary>
    /// 金鲨银鲨 游戏消息ID (数值取自 VelveVia.ProtocolID)
    /// </summary>
    public enum VelveViaAssistantID
    {
        ASS_GS_GAME_START = VelveVia.ProtocolID.ASS_BEGIN,                   //游戏开始
        /// <summary>
        /// The bet-phase state uses ASS_XIAZHU, while ASS_GS_ADD_NOTE below uses the separate
        /// bet-result id ASS_XIAZHU_RESULT.
        /// </summary>
        ASS_GS_NOTE_STATE = VelveVia.ProtocolID.ASS_XIAZHU,                  //下注状态
        ASS_GS_PLAY_STATE = VelveVia.ProtocolID.ASS_PLAY_GAME,               //开牌状态
        ASS_GS_PLAY_RESULT = VelveVia.ProtocolID.ASS_SHOW_RESULT,            //开牌结果
        ASS_GS_FINISH = VelveVia.ProtocolID.ASS_CONTINUE_END,                //结算
        ASS_GS_ADD_NOTE = VelveVia.ProtocolID.ASS_XIAZHU_RESULT,             //下注
        ASS_GS_CHANGE_CHIP = VelveVia.ProtocolID.ASS_HANDOFF,                //更换筹码
        ASS_GS_SUPER_SETTING = VelveVia.ProtocolID.ASS_SUPER_SETTING,        //超级设定
        ASS_GS_SUPER_STATE = VelveVia.ProtocolID.ASS_SUPER_STATE,            //超级状态
        ASSI_GS_UPDATE_POND = VelveVia.ProtocolID.ASS_SC_PondUpdate,         //更新奖池
        ASSI_GS_POND_RANKLIST = VelveVia.ProtocolID.ASS_PondRankList,        //奖池排行榜
        ASSI_GS_USER_JOIN_GAME = VelveVia.ProtocolID.ASS_SC_PLAYER_JOIN,     //玩家加入
        ASSI_GS_UPDATE_USER_BET = VelveVia.ProtocolID.ASS_SC_UPDATE_BET,     //更新玩家下注
        ASSI_GS_UPDATE_USER_MONEY = VelveVia.ProtocolID.ASS_SC_UPDATE_MONEY, //更新玩家金币
    }
}
