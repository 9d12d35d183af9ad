namespace Baccarat_New
{
    /// <summary>
    /// 桌子人数
    /// </summary>
    public struct GlobalDefine
    {
        /// <summary>
        /// Constants are compiled into every use site.
        /// </summary>
        public const int PLAY_COUNT = 179;      //玩家个数
        public const int PLAY_COUNT_SIT = 8;    //桌子旁座位
    }

    /// <summary>
    /// 游戏资源包序号
    /// </summary>
    public enum E_PreloadType
    {
        DYNAMIC = 0,
    }
}
