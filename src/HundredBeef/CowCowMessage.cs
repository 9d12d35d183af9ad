/*
 * Gives readable names to ProtocolID values so handlers can switch on them. CowCow_SUB_S covers
 * game-flow messages, YY_C_S_UserCount covers player info and ASSISTANT_RESULT covers bank
 * replies. Because the members take their numbers from ProtocolID, changing a ProtocolID constant
 * changes these members as well.
 */
namespace HundredBeef
{
    /// <summary>
    /// 游戏消息ID (数值取自 ProtocolID)
    /// </summary>
    public enum CowCow_SUB_S
    {
        SUB_S_PLAY_BET_FAIL = ProtocolID.S_C_XIA_ZHU_RESULT_ERROR,        //下注失败
        SUB_S_GAME_START = ProtocolID.ASS_GAME_BEGIN,                     //游戏开始
        SUB_S_SEND_CARD = ProtocolID.ASS_KAI_PAI,                         //发牌
        SUB_S_SEND_CARD_RESULT = ProtocolID.ASS_RESULT,                   //结果
        SUB_S_AMDIN_COMMAND = ProtocolID.ASS_FREE_TIME,                   //空闲等待
        SUB_S_ADMIN = ProtocolID.ASS_WU_ZHUANG,                           //无庄等待
        /// <summary>
        /// A literal 116 rather than a ProtocolID constant, so this value does not follow
        /// ProtocolID if those numbers change.
        /// </summary>
        SUB_S_GAME_END = 116,                                             //最终结果
        SUB_S_SUPER_USER = ProtocolID.ASS_IS_SUPER_USER,                  //超端
        SUB_S_SET_RESULT = ProtocolID.ASS_SUPER_SET,                      //超端控制结果
        SUB_S_PLAY_BET = ProtocolID.ASS_XIA_ZHU,                          //下注
        SUB_S_RANK_NT = ProtocolID.ASS_SHANG_ZHUANG,                      //申请庄家返回
        SUB_S_SEND_CARD_POSITION = ProtocolID.S_C_RAND_SEND_CARD_POSITION,    //扑克的位置
        SUB_S_SEND_CARD_FINISH = ProtocolID.S_C_SHOW_SEND_CARD_POSITION,      //发牌位置
        SUB_S_CHANGE_BANKER = ProtocolID.S_C_CHANGE_NT,                   //定庄
        SUB_S_MONEY_AWARD = ProtocolID.S_C_ADD_GAIN_AWARD_INFO,           //跑马灯
    }

    /// <summary>
    /// 游戏消息中的玩家信息ID
    /// </summary>
    public enum YY_C_S_UserCount
    {
        /// <summary>
        /// Has the same value as ASSISTANT_RESULT.ASS_GR_OPEN_BANK_SUCCEED, since both are set from
        /// C_S_OPEN_BANK; a switch can tell them apart only by which enum it casts to.
        /// </summary>
        ASS_GR_OPEN_BANK_SUCCEED = ProtocolID.C_S_OPEN_BANK,             //打开银行
        ASS_GR_NOTE_SUCCESS = ProtocolID.S_C_USER_NOTE_INFO,              //下注信息
    }

    /// <summary>
    /// 银行消息(主ID 107)的返回ID, 与请求同号
    /// </summary>
    public enum ASSISTANT_RESULT
    {
        ASS_GR_OPEN_BANK_SUCCEED = ProtocolID.C_S_OPEN_BANK,             //打开银行成功
        ASS_GR_CHECK_OUT = ProtocolID.C_S_CHECK_OUT,                     //取款成功
        ASS_GR_CHECK_IN = ProtocolID.C_S_CHECK_IN,                       //存款成功
    }
}
