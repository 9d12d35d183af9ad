/*
 * Message identifiers kept as int constants, which the compiler copies into every caller, so
 * changing a value means rebuilding all code that uses it.
 */
namespace HundredBeef
{
    public struct ProtocolID
    {
        /// <summary>
        /// The game ids rise from here through 94, 111–115, 120–121 and 130–136.
        /// </summary>
        public const int ASS_SUPER_SET_CARD = 79; //设置超级客户端切换超端   Byte 1，为开，0，为不开

        public const int S_C_XIA_ZHU_RESULT_ERROR = 94;   //匿名下注返回结果（失败的会自动退回到自己得账户）

        public const int ASS_GAME_BEGIN = 111;       //游戏开始

        public const int ASS_KAI_PAI = 112;           //开牌

        public const int ASS_RESULT = 113;           // 游戏结果

        public const int ASS_FREE_TIME = 114;       //空闲时间
         
        public const int ASS_WU_ZHUANG = 115;       //无庄状态（没人玩）

        public const int ASS_IS_SUPER_USER = 120;   //超端

        public const int ASS_SUPER_SET = 121;       //超端状态改变（用户端接收）

        public const int ASS_XIA_ZHU = 130;           //玩家下注信息

        public const int ASS_SHANG_ZHUANG = 131;      //申请庄老板

        public const int S_C_RAND_SEND_CARD_POSITION = 132;//随机洗牌的起点位置信息

        public const int S_C_SHOW_SEND_CARD_POSITION = 133;//随机洗牌的起点位置信息

        public const int  S_C_CHANGE_NT = 134; //发送最新的牌局庄家信息

        public const int S_C_USER_NOTE_INFO = 135;//下注信息发送给客户端

        public const int S_C_ADD_GAIN_AWARD_INFO = 136;//台费，抽水信息发送信息

        /// <summary>
        /// These three ids, 8, 9 and 11, form a separate low range away from the game ids above,
        /// and 10 is not defined.
        /// </summary>
        public const int C_S_OPEN_BANK = 8;					//打开银行
        public const int C_S_CHECK_OUT = 9;					//取款
        public const int C_S_CHECK_IN = 11;					//存款
    }
}
