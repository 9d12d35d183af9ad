namespace Common
{
    /// <summary>
    /// 收到的一个消息包
    /// </summary>
    public interface IProtocol : INetHead
    {
        /// <summary>
        /// 消息体（不含消息头）
        /// </summary>
        byte[] GetData();

        int GetDataSize();

        /// <summary>
        /// 整个消息包（含消息头）
        /// </summary>
        byte[] Getpackage();
    }
}
