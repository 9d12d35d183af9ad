namespace HallUI
{
    /// <summary>
    /// 客服类型
    /// </summary>
    public enum CustomerType
    {
        phone = 0,      //电话
        note,               //短信
        /// <summary>
        /// Starts at 0 explicitly; stored values are positional after it.
        /// </summary>
        email,              //email
    }
}
