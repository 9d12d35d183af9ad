/*
 * RALNEVO size constants; PlayerCount 180 matches the 180-byte bZhuangList arrays.
 */
namespace RALNEVO
{
    public struct GameConst
    {
        public const int maxNoteCount = 4;
        public const int gameSaveCount = 12;
        public const int PlayerCount = 180;//玩家座位个数
    } 
}
