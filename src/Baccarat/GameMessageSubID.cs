/*
 * Gives the baccarat message sub-ids readable names. Each value is taken from a ProtocolID
 * constant, so a change in ProtocolID changes the id here too. Because the values come from
 * ProtocolID, the enum adds no numbers of its own. Client requests, such as bets and banker
 * applications, and the server replies and game-phase notices share this one type.
 */
namespace Baccarat
{
    /// <summary>
    /// 游戏消息ID (数值取自 ProtocolID)
    /// </summary>
    public enum GameMessageSubID
    {
        SUB_C_SUPER_RESET_CARD = ProtocolID.S_C_IS_SUPER_USER,         //是否是超级用户
        SUB_C_SUPER_USER_SET = ProtocolID.C_S_SUPER_SET,               //超端操作
        SUB_S_SetSuperMinuteData = ProtocolID.S_C_SUPER_SET_RESULT,    //超端操作结果
        SUB_C_APPLY_SHANG_ZHUANG = ProtocolID.C_S_APPLY_ZHUANG,        //上庄
        SUB_C_APPLY_ZHUANG_RESULT = ProtocolID.S_C_APPLY_ZHUANG_RESULT,    //上庄结果
        SUB_C_USER_NOTE = ProtocolID.C_S_XIA_ZHU,                      //请求下注
        SUB_C_USER_NOTE_RESULT = ProtocolID.S_C_XIA_ZHU_RESULT,        //下注结果
        SUB_S_XIA_ZHU_RESULT_ERROR = ProtocolID.S_C_XIA_ZHU_RESULT_NEW,    //下注错误
        SUB_S_NO_NT_STATION = ProtocolID.S_C_NO_NT_WAITE,              //无人坐庄
        SUB_S_GAME_START = ProtocolID.S_C_NOTICE_XIA_ZHU,              //开始下注
        SUB_S_SEND_CARD = ProtocolID.S_C_SEND_CARD,                    //发牌
        SUB_S_SHOW_WIN_AREAS = ProtocolID.S_C_SHOW_WINAREA,            //显示赢的区域
        SUB_S_GAME_END = ProtocolID.S_C_GAME_END,                      //结束
    }
}
