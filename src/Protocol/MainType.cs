namespace Protocol
{
    /// <summary>
    /// 大厅主消息号
    /// </summary>
    public enum MainType
    {
        /// <summary>
        /// Sent as the packet MainID; the values must match the server.
        /// </summary>
        MDM_GP_LOGON = 150,         //登录
        MDM_GP_USER_SERVICE = 171,  //用户数据同步
        MDM_GP_VIP_PROTOCOL = 172,  //会员状态推送
    }
}
