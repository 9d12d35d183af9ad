/*
 * Holds only compile-time int constants and declares no instance fields.
 */
namespace HundredBeef
{
    public struct GameConst
    {
        public const int PlayerCount = 180;//玩家数量
        public const int maxNoteCount = 4;//游戏总区域
        public const int gameSaveCount = 72;		//游戏记录最多保存次数
    }
}
