/*
 * Global switches; DebugModule is a static flag, off by default.
 */
namespace Common
{
    public static class GameConfig
    {
        /// <summary>
        /// 调试模式（输出更多日志）
        /// </summary>
        public static bool DebugModule = false;
    }
}
