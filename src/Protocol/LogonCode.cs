namespace Protocol
{
    /// <summary>
    /// 登录辅助消息号 (MainType.MDM_GP_LOGON)
    /// </summary>
    public enum LogonCode
    {
        /// <summary>
        /// Sub ids sent under MainType.MDM_GP_LOGON (150). The numbers are the server's, so
        /// renumbering breaks the protocol.
        /// </summary>
        MDM_GP_LOGON_BY_NAME = 1,           //账号登录
        MSG_GP_S_LOGON_BY_PHONE = 3,        //手机验证登录
        MDM_GP_LOGON_SUCCESS = 5,           //登录结果
        MDM_GP_LOGON_OFFSITE = 6,           //异地登录结果
        MSG_GP_S_ACCOUNT_LOGON_OFFSITE = 7, //需要异地验证 (HandleCode 50)
        MSG_GP_S_ACCOUNT_LOCK = 8,          //账号锁机
        MDM_GP_RELOGON = 9,                 //断线重登
        MDM_GP_RELOGON_SUCCESS = 10,        //重登结果 (HandleCode = LogonErrorCode)
        MSG_GP_R_OTHER_LOGON = 11,          //账号在别处登录
    }
}
