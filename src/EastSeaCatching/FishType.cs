namespace EastSeaCatching
{
    /// <summary>
    /// Fish kinds with a special part in FishManager (values are server fish kinds).
    /// </summary>
    public enum FishType
    {
        FISH_YU = 16,           //16 以上为大鱼
        FISH_GOLD_BoMB = 21,    //金币炸弹
        FISH_SWEEP_BOMB = 22,   //全屏炸弹
        FISH_EIGHT_TOAD = 23,   //同类炸弹
        FISH_AIRCRAFT = 24,     //飞机
        FISH_YAO_YU = 25,       //25 以上播放大鱼音效
        FISH_TIAN_YU = 30,      //天鱼
    }
}
