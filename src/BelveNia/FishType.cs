namespace BelveNia
{
    /// <summary>
    /// 特殊鱼的种类号 (fish_kind)
    /// </summary>
    public enum FishType
    {
        /// <summary>
        /// Only these kinds are named here. The values must match the server's fish_kind numbers.
        /// </summary>
        FISH_YAO_YU = 17,           //摇钱树; 大于它的是大鱼
        FISH_GOLD_BoMB = 20,        //金币炸弹, 全屏金币
        FISH_AIRCRAFT = 21,         //飞机, 停止鱼的移动
        FISH_SWEEP_BOMB = 22,       //扫射炸弹
        FISH_EIGHT_TOAD = 23,       //八卦蟾, 看 ex_kind
        FISH_YU = 26,               //鱼王及以上
        FISH_TIAN_YU = 27,          //天鱼, 看 ex_kind
    }

    /// <summary>
    /// 鱼阵 (CMD_S_SwitchScene.scene_kind)
    /// </summary>
    public enum FishArray_Type
    {
        /// <summary>
        /// Each value is the scene_kind number as sent.
        /// </summary>
        FishArray1 = 0,
        FishArray2 = 1,
        FishArray3 = 2,
        FishArray4 = 3,
        FishArray5 = 4,
    }
}
