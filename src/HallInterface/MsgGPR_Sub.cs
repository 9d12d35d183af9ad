namespace HallInterface
{
    /// <summary>
    /// 邮件 / 账号扩展 辅助消息号 (request and reply share one id)
    /// </summary>
    public enum MsgGPR_Sub
    {
        Sub_GP_C_MAILENTITY = 1,
        Sub_GP_S_MAILENTITY = 1,
        Sub_GP_C_MAIL_AWARD = 2,
        Sub_GP_S_MAIL_AWARD = 2,

        Sub_GP_Change_Login_Password = 1,
    }
}
