namespace HallInterface
{
    public enum RedPointEnum
    {
        /// <summary>
        /// Starts at 1, leaving 0 unused.
        /// </summary>
        MailRedPoint = 1,//邮件红点
        TaskRedPoint,//任务红点
        ActivityRedPoint,//活动红点
    }
}
