/*
 * Header fields every packet exposes: main, assistant, handle IDs.
 */
namespace Common
{
    /// <summary>
    /// 消息头
    /// </summary>
    public interface INetHead
    {
        uint MainID { get; }
        uint AssID { get; }
        uint HandleCode { get; }
    }
}
