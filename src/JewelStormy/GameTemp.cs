using Tools;

namespace JewelStormy
{
    /// <summary>
    /// 游戏临时数据
    /// </summary>
    public class GameTemp : HNSingleton<GameTemp>
    {
        //超端
        public bool IsSuperUser;
    }
}
