namespace HallUI
{
    /// <summary>
    /// 游戏定义: the desk layouts, by the number of players a desk seats.
    /// </summary>
    public static class GameDefine
    {
        public enum DeskUserType
        {
            Type_1 = 1,
            Type_3 = 3,
            Type_4 = 4,
            Type_6 = 6,
            Type_8 = 8,
            Type_180 = 180,
        }
    }
}
