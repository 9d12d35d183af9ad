/*
 * Table size constants: seats per table, taken from GameConst.PlayerCount, and five cards per
 * hand.
 */
namespace FourBeef
{
    /// <summary>
    /// 桌子配置
    /// </summary>
    public static class FBTools_Config
    {
        public const int PLAYERNUM = GameConst.PlayerCount;
        public const int PLAYERCARD = 5;
    }
}
