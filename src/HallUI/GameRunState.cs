namespace HallUI
{
    /// <summary>
    /// 游戏运行状态
    /// </summary>
    public enum GameRunState
    {
        /// <summary>
        /// None is 0 so an unset field reads as no state.
        /// </summary>
        None = 0,
        InLogin,//界面在登陆界面
        InGameTypeList,
        InGameList,//界面在游戏列表界面
        InRoomList,//房间列表
        InDeskList,//桌子列表
        InMatchRoom,
        InGame,//界面在具体的游戏界面,不是房间
    }
}
