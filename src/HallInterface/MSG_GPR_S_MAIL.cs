namespace HallInterface
{
    /// <summary>
    /// 邮件列表的处理码: 9 = 一封邮件, 10 = 列表结束
    /// </summary>
    public enum MSG_GPR_S_MAIL
    {
        MDM_GP_S_MAILENTITY = 9,
        MDM_GP_S_MAILCOUNT = 10,
    }
}
