namespace HallInterface
{
    /// <summary>
    /// 领取邮件奖励的错误码 (HandleCode; 0 = 成功)
    /// </summary>
    public enum MSG_GPRM_MAIL
    {
        MAIL_ERR_ISRECEIVED = 1,
        MAIL_ERR_NOTEXIST = 2,
    }
}
