/*
 * Main message numbers for the hall bank, code redemption, VIP, first-pay and online award
 * services, each followed by its assistant ids and result codes.
 */
namespace ClientPlat
{
    /// <summary>
    /// 大厅旧版功能的主/辅助消息号与处理码 (bank, exchange codes, VIP and first-pay awards, online award)
    /// </summary>
    public static class MsgMainAss
    {
        //银行
        public const int MSG_MDM_BANK_SSERVICE = 121;
        /// <summary>
        /// Assistant ids count from 1 under each main number, so the same value recurs:
        /// ASS_GP_VIP_GETINFO and ASS_GP_GETINFO are both 1, and only the main number tells them
        /// apart.
        /// </summary>
        public const int ASS_BK_OPEN_BANK = 1;
        public const int ASS_BK_SET_STORAGE_OR_BAKE_OUT = 2;
        public const int ASS_BK_TRANS_MONEY = 3;
        public const int ASS_BK_ONLY_GET_BANK_TRAN_RECORD = 4;
        public const int ASS_BK_HALL_TRANSACTION_RECORD = 5;
        public const int ASS_BK_HALL_MODIFY_PSWD = 6;

        //存取类型
        public const int HB_BANK_STORAGE = 1;
        public const int HB_BANK_GET = 2;

        //转账处理码
        public const int HC_BK_SUCCESS = 0;
        public const int HC_BK_MONEY_ERROR = 1;
        public const int HC_BK_PSD_ERROR = 2;
        public const int HC_BK_MIN_TRAN_MONEY = 3;
        public const int HC_BK_MIN_TRAN_ONCE_MONEY = 4;
        public const int HC_BK_NEED_TRAN_MONEY = 5;
        public const int HC_BK_NO_ENOUGH_MONEY_FOR_TRAN = 6;
        public const int HC_BK_LIMIT_MORNY_EVERYDAY = 7;
        public const int HC_BK_NEED_MOBLIE = 8;
        public const int HC_BK_USER_NO_EXIST = 9;

        //打开银行
        public const int OPEN_BANKER_FAIL = 1;

        //修改银行密码
        public const int MODIFY_BANK_PSD_HANDLER_RESULT = 0;
        public const int MODIFY_BANK_PSD_ERROR = 1;
        public const int MODIFY_BANK_PSD_OLD_ERROR = 2;

        //存取结果
        public const int HALL_BANK_SUCCESS = 0;
        public const int HALL_BANK_NO_USER = 1;
        public const int GM_USER_WRONG_PWD = 2;
        public const int NOT_MASTER_MONEY = 3;
        public const int HALL_BANK_IN_ROOM_ERR = 4;

        //新手卡 / 点卡
        public const int MSG_MDM_GP_NEW_CODE = 163;
        public const int ASS_GP_NEW_CODE_DO = 2;
        public const int ASS_GP_GET_MONEY_CODE_DO = 4;

        //VIP每日奖励
        public const int MSG_MDM_GP_VIP = 166;
        public const int ASS_GP_VIP_GETINFO = 1;
        public const int ASS_GP_VIP_GETAWARD = 2;

        //首充奖励
        public const int MSG_MDM_GP_FIRST_PAY_AWARD = 167;
        public const int ASS_GP_GETINFO = 1;
        public const int ASS_GP_GETAWARD = 2;

        //在线奖励
        public const int MSG_MDM_QUERY_INFO = 122;
        public const int ASS_GP_ONLINE_AWARD_CHECK = 1;
        public const int ASS_GP_ONLINE_AWARD_DO = 2;
    }
}
