/*
 * Enumerates RALNEVO card shapes, user actions and server replies, each counting up by one from
 * its first value.
 */
namespace RALNEVO
{
    /// <summary>
    /// Shapes start at 1000: EBCT_TYPE_BULL_NINE is 1009 and EBCT_TYPE_BULL_BULL is 1012.
    /// </summary>
    public enum PaiShape
    {
        EBCT_TYPE_NO_POINT = 1000,
        EBCT_TYPE_BULL_ONE,
        EBCT_TYPE_BULL_TWO,
        EBCT_TYPE_BULL_THREE,
        EBCT_TYPE_BULL_FOUR,
        EBCT_TYPE_BULL_FIVE,
        EBCT_TYPE_BULL_SIX,
        EBCT_TYPE_BULL_SEVEN,
        EBCT_TYPE_BULL_EIGHT,
        EBCT_TYPE_BULL_NINE,
        /// <summary>
        /// EBCT_TYPE_BULL_joker (1010) and EBCT_TYPE_BULL_JOKER (1011) differ only in letter case;
        /// C# treats them as separate members.
        /// </summary>
        EBCT_TYPE_BULL_joker,
        EBCT_TYPE_BULL_JOKER,
        EBCT_TYPE_BULL_BULL
    }

    public enum UserAction
    {
        USER_ASK_ZHUANG = 0,
        USER_BET,
        USER_LIST_CHANGE,//庄家位置修改
        DESK_USER_CHANGE,
        DESK_USER_IN,        //房间的玩家进入
        DESK_USER_OUT,       //房间的玩家退出
        DESK_USER_MONEY_UPDATE //房间玩家的钱数量修改
    }

    /// <summary>
    /// Starts at 0; ROBOT_ZHUANG_PUDATE_MONEY is 7, the last value.
    /// </summary>
    public enum ServerBack
    {
        ASK_ZHUANG_BACK = 0,
        BET_BACK,
        NO_ZHUANG,
        ZHUANG_CHANGE,
        BET_ERROR,
        USER_AUOT_BET,
        ROBOT_ZHUANG,
        ROBOT_ZHUANG_PUDATE_MONEY
    }
}
