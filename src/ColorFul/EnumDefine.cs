namespace ColorFul
{
    /// <summary>
    /// 内容类型
    /// </summary>
    public enum ContentEnum
    {
        PlayerInfoContent,
        ColorfulGameContent,
        GamePlayContent
    }
    /// <summary>
    /// 视图类型
    /// </summary>
    public enum PageEnum
    {
        ColorfulGameView,
        GamePlayView,
        BetView,
        PlayerInfoView,
        HelpPanelView,
        WinPanelView,
        RateView
    }
    /// <summary>
    /// Values are implicit from 0 in declaration order. Inserting or reordering members changes the
    /// id of every later event, which breaks any stored or compared ids.
    /// </summary>
    public enum GameEventID
    {
        GameBeginBet,
        Game_agree,
        Game_RollResultBack,
        Game_Begin,
        Game_Start_Play,        //开始玩
        Game_NoteResult,
        Game_Result,
        Game_UserJoin_Result,
        Game_UserUp_Result,     //上庄返回
        Game_UpUserMoney_Result,//更改玩家金币
        
        /// <summary>
        /// The ViewProperty and ContentToView ids continue the same numbering after
        /// Game_UpUserMoney_Result (9), starting at 10.
        /// </summary>
        ViewProperty_UserMoney, //更改玩家金币
        ViewProperty_SingleBet, //更改当前单个下注
        viewproperty_WinMoney, //更改赢得金币
        ContentToView_PlayerUp,
        ContentToView_BasketRate,
        ContentToView_UserJoin,
        ContentToView_Play,
        ContentToView_UserMoneyUpdate,

    }
    /// <summary>
    /// 协议ID
    /// </summary>
    public struct ProtocolID
    {
        /// <summary>
        /// 有玩家进入
        /// </summary>
        public const int ASS_GR_Desk_UserInfo_Join = 3;
        /// <summary>
        /// 游戏开始
        /// </summary>
        public const int ASS_S_GAME_BEGIN = 51;
        /// <summary>
        /// 开始滚动
        /// </summary>
        public const int ASS_S_ROLL_RESULT = 62;
        /// <summary>
        /// 更新水池信息
        /// </summary>
        public const int ASS_S_UPDATE_POND = 83;
        /// <summary>
        /// Protocol ids are not in ascending order. Each must equal the id the server uses, so they
        /// are matched by value, not by position.
        /// </summary>
        public const int ASS_S_MSG_ADD_BeiShu = 66;
        /// <summary>
        /// 玩家赢得水池信息
        /// </summary>
        public const int ASS_S_Win_User_Pond = 67;
        /// <summary>
        /// 玩家赢得水池列表信息
        /// </summary>
        public const int ASS_S_Win_User_Pond_List = 100;
        /// <summary>
        /// 更新玩家金币
        /// </summary>
        public const int ASS_S_Win_Update_UserMoney = 101;
        /// <summary>
        /// 客户端发送开始滚动请求
        /// </summary>
        public const int ASS_C_START_ROLL = 82;

        /// <summary>
        /// Client-to-server request id, alongside ASS_C_START_ROLL (82).
        /// </summary>
        public const int ASS_C_ADD_BET = 92;
    }
    /// <summary>
    /// 游戏常量
    /// </summary>
    public struct GameConst
    {
        /// <summary>
        /// 玩家人数
        /// </summary>
        public const int PlayerCount = 180;
    }
    /// <summary>
    /// 游戏状态
    /// </summary>
    public enum GameState : byte
    {
        /// <summary>
        /// Sent as a single byte. Values jump from 1 to 20, so states are compared by value and not
        /// used as indexes.
        /// </summary>
        GS_WAIT_SETGAME = 0, //游戏没有开始或没有安装
        GS_WAIT_ARGEE = 1,	 //等待玩家坐好下注
        GS_PLAY_GAME = 20,	 //游戏进行中
        GS_WAIT_BACK = 21,	 //等待连接返回大厅
        GS_WAIT_NEXT = 23,	 //等待下一盘开始
    }
}
