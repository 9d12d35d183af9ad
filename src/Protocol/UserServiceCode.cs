namespace Protocol
{
    /// <summary>
    /// 用户服务辅助消息号 (MainType.MDM_GP_USER_SERVICE)
    /// </summary>
    public enum UserServiceCode
    {
        /// <summary>
        /// AssID under MainType.MDM_GP_USER_SERVICE (171); the values are fixed by the server.
        /// </summary>
        MDM_GP_DATA_SYNC = 1,       //金币/钻石/VIP同步
        MSG_GP_DATA_EXT_HEAD = 2,   //扩展头像
    }
}
