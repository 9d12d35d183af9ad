namespace HallInterface
{
    /// <summary>
    /// 游戏对象Bar栏  游戏元素集
    /// </summary>
    public interface IGameObjectBar
    {
        /// <summary>
        ///  显示barItem  bar条目
        /// </summary>
        /// <param name="item"></param>
        void ShowBarItem(IGameObjectBarItem item);
    }
}
