namespace HallInterface
{
    /// <summary>
    /// 签到检测 (main 160)
    /// </summary>
    public enum SIGN_CHECK
    {
        ASS_GP_SIGN_CHECK = 1,          //辅助消息号
        /// <summary>
        /// Zero is a valid handle code here, so zero cannot mean unset.
        /// </summary>
        ASS_GP_SIGN_CHECK_RESULT = 0,   //处理码: 签到信息
    }
}
