namespace HallInterface
{
    /// <summary>
    /// 邮件 / 账号扩展 主消息号
    /// </summary>
    public enum MsgGPR
    {
        Login_Mode_Mail = 158,
        Login_Mode_Netext = 162,
    }
}
