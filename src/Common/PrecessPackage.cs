namespace Common
{
    /// <summary>
    /// 消息处理函数
    /// </summary>
    public delegate void PrecessPackage(IProtocol package);
}
