/*
 * Result codes for hall login and agency checks, one constant for each reply value.
 */
namespace ClientPlat
{
    /// <summary>
    /// 旧版大厅登录/代理验证的处理码 (the number each name ends with)
    /// </summary>
    public static class HallCode
    {
        /// <summary>
        /// Login codes: 1 and 50 mark success, and the rest are failure reasons, with 5 and 8 both
        /// named as IP bans.
        /// </summary>
        public const int REV_ASS_LOGIN_SUCCESS_1 = 1;
        public const int REV_ASS_LOGIN_SUCCESS_50 = 50;
        public const int LOGIN_ERROE_ASS_NO_USER_2 = 2;
        public const int LOGIN_ERROE_ASS_LOGIN_ERROR_3 = 3;
        public const int LOGIN_ERROE_NO_ALLOW_4 = 4;
        public const int LOGIN_ERROE_ASS_IP_FORBID_5 = 5;
        public const int LOGIN_ERROE_ASS_NOTEXIST_USER_6 = 6;
        public const int LOGIN_ERROE_ASS_INVALID_USER_7 = 7;
        public const int LOGIN_ERROE_ASS_IP_FORBID_8 = 8;
        public const int LOGIN_ERROE_ASS_HAS_LOGON_11 = 11;
        public const int LOGIN_ERROE_ASS_EXIST_NIKE_12 = 12;
        public const int LOGIN_ERROE_ASS_ERROR_CHARACTER_13 = 13;
        public const int LOGIN_ERROE_REGISTER_IPLIMIT_14 = 14;
        public const int REV_ASS_LOGIN_FAIL_20 = 20;
        public const int REV_ASS_LOGIN_FAIL_21 = 21;
        public const int LOGIN_ERROE_NO_USER_30 = 30;
        public const int LOGIN_ERROE_USER_INVALID_31 = 31;
        public const int LOGIN_ERROE_SQL_32 = 32;
        public const int LOGIN_ERROE_SQL_RETRUN_33 = 33;

        /// <summary>
        /// Agency codes reuse 0 to 3, and 1 to 3 overlap the login values, so a value only has
        /// meaning together with the reply it came in.
        /// </summary>
        public const int REV_ASS_AGENCYRIGHTFUL_SUCCESS_0 = 0;
        public const int REV_ASS_AGENCYRIGHTFUL_ERROE_NO_EXIST_AGENT_1 = 1;
        public const int REV_ASS_AGENCYRIGHTFUL_ERROE_NO_USER_2 = 2;
        public const int REV_ASS_AGENCYRIGHTFUL_ERROE_OPERATIONTYPE_3 = 3;
    }
}
