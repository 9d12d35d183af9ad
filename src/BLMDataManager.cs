/// <summary>
/// 游戏执行状态
/// </summary>
public enum BLMGameRunState
{
    /// <summary>
    /// The values are fixed, so stored or compared integers depend on them. 0–3 follow the login,
    /// hall, room, game path, and 4–7 are side states outside that path.
    /// </summary>
    InLogin = 0,            //  登陆游戏
    InHall = 1,             //  进入/在大厅中
    InRoom = 2,             //  登陆/在房间中
    InGame = 3,             //  在游戏中

    Initialize = 4,         //  初始化中
    QuitGame = 5,           //  退出游戏
    SwitchAccount = 6,      //  切换账号
    Unknow = 7,             //  未知(产错了)
}

/// <summary>
/// 房间状态
/// </summary>
public enum BLMRoomState
{
    /// <summary>
    /// Numbering starts at 1, so a default-initialised field holding 0 matches none of these
    /// states.
    /// </summary>
    kUnConnect = 1,                 // 未链接
    kConnecting = 2,            // 链接中
    kConnected = 3,                 // 已链接
    kRoomLogined = 4,           // 房间已登陆
    kSitDown = 5,               // 房间已做下
    kLoadingRoom = 6,           // 加载房间中...
    kIsPlaying = 7,         // 游戏中
    kRoomConnected = 8,         // 房间已链接
}

/// <summary>
/// 奖励类型
/// </summary>
public enum ERewardType
{
    kRewardGold = 1,            // 金币
    kRewardDiamond = 2,         // 钻石
}

/// <summary>
/// 界面内容ID
/// </summary>
public enum GameContentID
{
    /// <summary>
    /// Each ID is pinned explicitly. Renumbering one changes which screen a saved or transmitted ID
    /// points to.
    /// </summary>
    kUserContent = 0,
    kHallContent = 1,
    kRoomContent = 2,
    kBankContent = 3,
    kSettingContent = 4,
    kChangePasswordContent = 5,
    kTaskContent = 6,
    kPopWindowContent = 7,
    KEmailContent = 8,
    KSignTurnTable = 9,
    kRankContent = 10,
    kUserInfoContent = 11,
    kShopContent = 12,
    kActiveContent = 13,
    kOtherUserInfoContent = 14,
    kExchangeContent = 15,
    kRedPointContent = 16,
    kGameManagerContent = 17,
    kGameRewardContent = 18,
}

/// <summary>
/// 平台类型
/// </summary>
public enum PlatformType
{
    NONE = 0,
    DalmeDor = 1,
}

/// <summary>
/// 动画播放方式
/// </summary>
public enum TweenPlayType
{
    None = 0,
    OnEnablePlay = 1,
    onClickPlay = 2,
}
