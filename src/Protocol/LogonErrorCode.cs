namespace Protocol
{
    /// <summary>
    /// 登录结果码 (MSG_GP_SC_LogonData.error, 重登的 HandleCode)
    /// </summary>
    public enum LogonErrorCode
    {
        /// <summary>
        /// 0 is the only success. Every other value is a failure reason from the server and must
        /// keep its number.
        /// </summary>
        LOGON_SUCCESS = 0,
        USER_VALIDATA_FAIL = 1,     //登陆凭证已失效
        USER_ALREADY_EXIST = 2,     //账号被他人登录
        VALIDATA_ROOM_FAIL = 3,     //房间不存在
        USER_NOT_FIND = 4,          //账号不存在
        USER_VALIDATA_PASS = 5,     //账号密码不对
        USER_FORBID_ID = 6,         //账号禁止登录
        OFF_SITE_LOGIN_CHECK = 7,   //手机二次验证
        GET_USER_DATA_ERROR = 8,    //玩家数据不存在
        PHONE_NOT_EXIST = 9,        //手机号不存在
        CHECKMSG_FAIL = 10,         //验证码不正确
    }
}
