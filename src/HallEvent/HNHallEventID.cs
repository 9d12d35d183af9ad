namespace HallEvent
{
    /// <summary>
    /// 全局事件ID
    /// 
    /// 命名规规则：
    /// 模块名字_下划线_事件名_事件_Event
    /// </summary>
    public enum HNHallEventID
    {
        /// <summary>
        /// 网络连接成功
        /// </summary>
        Hall_Connect_Event = int.MinValue,
        /// <summary>
        /// 网络连接超时
        /// </summary>
        Hall_ConnectTimeout_Event,
        /// <summary>
        /// 登陆大厅服务器
        /// </summary>
        Hall_LoginSever_Event,
        /// <summary>
        /// 用户登陆中心服务器返回
        /// </summary>
        Hall_LoginCenterSeverResult_Event,

        /// <summary>
        /// 退出游戏
        /// </summary>
        Hall_QuitGame_Event,

        /// <summary>
        /// 用户登录
        /// </summary>
        Hall_LoginHall_Event,

        /// <summary>
        /// 用户注册
        /// </summary>
        Hall_Register_Event,

        /// <summary>
        /// 用户签到广播
        /// </summary>
        Hall_SignResult_Event,

        /// <summary>
        /// 用户签到检测广播
        /// </summary>
        Hall_SignCheckResult_Event,

        /// <summary>
        /// 用户在线奖励检测广播
        /// </summary>
        Hall_OnLineAwardCheckResult_Event,

        /// <summary>
        /// 用户在线奖励领取广播
        /// </summary>
        Hall_OnLineAwardDoResult_Event,

        /// <summary>
        /// 修改用户信息
        /// </summary>
        Hall_ModifyUserInfoResult_Event,

        /// <summary>
        /// 游戏列表已拉取
        /// </summary>
        Hall_RequestGameListFinished_Event,
        /// <summary>
        /// 房间列表已经拉取
        /// </summary>
        Hall_RequestRoomListFinished_Event,

        /// <summary>
        /// 检测房间密码返回
        /// </summary>
        Hall_CheckRoomPsdRes_Event,

        /// <summary>
        /// 请求账号包含该昵称的信息
        /// </summary>
        Hall_QueryNickOrUid,

        /// <summary>
        /// Values run upward from int.MinValue in declaration order, so inserting or reordering
        /// members shifts every later ID; append new events at the end.
        /// </summary>
        RankInfo_Event,

        /// <summary>
        /// 兑换凭证功能(大额兑换等级确认)
        /// </summary>
        AgencyRightful_Event,
        /// <summary>
        /// 邀请卡输入面板消息
        /// </summary>
        InvitationCardInput_Event,

        /// <summary>
        /// 游戏掉线后自动重连完成
        /// </summary>
        Login_AutoLogin_Event,


        /// <summary>
        /// 充值卡扩展输入面板消息
        /// </summary>
        ChargeCardInput_Event,
        /// <summary>
        /// 用户进入房间
        /// </summary>
        Room_Login_Event,

        /// <summary>
        /// 桌子数据抵达
        /// </summary>
        Room_DeskInfoCome_Event,

        /// <summary>
        /// 收到任务列表
        /// </summary>
        Quest_Recieved_Event,

        /// <summary>
        /// 收到任务奖励
        /// </summary>
        Quest_GetReward_Event,

        /// <summary>
        /// 在线配置
        /// </summary>
        OnLine_Config_Event,

        /// <summary>
        /// 在线奖励
        /// </summary>
        Online_Reward_Event,

        /// <summary>
        /// 转盘初始化
        /// </summary>
        Roulette_InitInfo,
        /// <summary>
        /// 转盘历史
        /// </summary>
        Roulette_InitHistory,
        /// <summary>
        /// 请求抽奖结果
        /// </summary>
        Roulette_Draw,


        /// <summary>
        /// 提示免费vip
        /// </summary>
        FreeVip_Event,

        /// <summary>
        /// 用户排队开始
        /// </summary>
        Room_User_QueueSit_Event,

        /// <summary>
        /// 用户坐下
        /// </summary>
        Room_UserSit_Event,

        /// <summary>
        /// 用户坐下失败
        /// </summary>
        Room_UserSitError_Event,

        /// <summary>
        /// 用户同意开始
        /// </summary>
        Room_User_Agree_Event,

        /// <summary>
        /// 用户站起
        /// </summary>
        Room_User_Up_Event,

        /// <summary>
        /// 用户站起失败
        /// </summary>
        Room_UserUpError_Event,

        /// <summary>
        /// 用户断线
        /// </summary>
        Room_User_Cut_Event,


        /// <summary>
        /// These match events have no summaries; their numeric values still depend on position, so
        /// keep their order when editing nearby members.
        /// </summary>
        Room_JoinMatch_Event,
        Room_TimingMatchBeginTimeRes_Event,
        Room_MatchInit_Event,
        Room_MatchInfoBroadcast_Event,//信息广播
        Room_MatchOverEvent,

        /// <summary>
        /// 银行打开
        /// </summary>
        Bank_Open_Event,

        /// <summary>
        /// 银行转账返回
        /// </summary>
        Bank_TransferResult_Event,

        /// <summary>
        /// 银行转账钱不够
        /// </summary>
        Bank_TransferLess_Event,

        /// <summary>
        /// 银行修改密码
        /// </summary>
        Bank_MondifyPSD_Event,

        /// <summary>
        /// 银行存取
        /// </summary>
        Bank_StoreAndDrawResult_Event,

        /// <summary>
        /// 银行存钱
        /// </summary>
        Bank_StoreMoneyResult_Event,

        /// <summary>
        /// 银行取钱
        /// </summary>
        Bank_DrawMoneyResult_Event,

        /// <summary>
        /// 银行捐赠详情
        /// </summary>
        Bank_DonateDetail_Event,

        /// <summary>
        /// 银行支付错误
        /// </summary>
        Bank_Error_Event,

        /// <summary>
        /// 银行密码错误
        /// </summary>
        Bank_Error_OldPswWrong_Event,

        /// <summary>
        /// 财富等级
        /// </summary>
        Rank_ShowWealth_Event,

        /// <summary>
        /// 收益等级
        /// </summary>
        Rank_ShowProfit_Event,

        /// <summary>
        /// 公告显示
        /// </summary>
        Notice_ShowNotice_Event,

        /// <summary>
        /// 修改昵称
        /// </summary>
        UserInfo_ReviseName_Event,
        /// <summary>
        /// 修改重名
        /// </summary>
        UserInfo_ReviseNameRepeat_Event,
        //修改昵称广播
        UserInfo_ReviseNmaeBroadcast_Event,
        /// <summary>
        /// 修改签名
        /// </summary>
        UserInfo_ReviseSign_Event,

        /// <summary>
        /// 修改头像
        /// </summary>
        UserInfo_ReviseLogo_Event,

        /// <summary>
        /// 手机号绑定
        /// </summary>
        UserInfo_BindPhoneNumber_Event,

        /// <summary>
        /// 验证码发送
        /// </summary>
        UserInfo_SendCheckCod_Event,

        /// <summary>
        /// 手机号已经被绑定
        /// </summary>
        UserInfo_Error_PhoneNumberBinded_Event,

        /// <summary>
        /// 修改昵称报错
        /// </summary>
        UserInfo_Errot_ModifyName_Event,

        /// <summary>
        /// 修改头像
        /// </summary>
        UserInfo_UpdateUserHead_Event,

        /// <summary>
        /// 昵称非法字符
        /// </summary>
        UserInfo_Error_BadChar_Event,

        /// <summary>
        /// 昵称测试账号无法修改
        /// </summary>
        UserInfo_Error_TestCode_Event,

        /// <summary>
        /// 资源服务器检查完成
        /// </summary>
        Hall_SeverAssetDownComplete_Event,

        /// <summary>
        /// 本地资源拷贝完成
        /// </summary>
        Hall_LocalAssetLoaded_Event,

        /// <summary>
        /// 资源管理器初始化完成
        /// </summary>
        AssetManagerInitFinished_Event,

        /// <summary>
        /// 游戏打开游戏场景完成
        /// </summary>
        Room_LoadGameSenceFinished_Event,

        /// <summary>
        /// 通过昵称获取用户详情
        /// </summary>
        Hall_GetUserInfoByNickName_Event,

        /// <summary>
        /// 金币用户更新
        /// </summary>
        Hall_MoneyChange_Event,

        /// <summary>
        /// 钻石用户更新
        /// </summary>
        Hall_DiamondChange_Event,

        /// <summary>
        /// Vip值变化
        /// </summary>
        Hall_VipValueChange_Event,

        /// <summary>
        /// 运行状态变化
        /// </summary>
        Hall_RunStateChange_Event,

        /// <summary>
        /// 获取玩家详情完成
        /// </summary>
        Hall_GetPlayerInfo_Event,

        /// <summary>
        /// 通过Id获取用户详情完成
        /// </summary>
        Hall_GetUserInfoByID_Event,

        /// <summary>
        /// 通过Id获取用户昵称完成
        /// </summary>
        Hall_GetUserNameByID_Event,

        /// <summary>
        /// 是否授权返回
        /// </summary>
        Hall_OffsetLogin_Event,

        /// <summary>
        /// 收到邮件
        /// </summary>
        Hall_MailInit_Event,

        /// <summary>
        /// 邮件为空
        /// </summary>
        Hall_MailNull_Event,

        /// <summary>
        /// 邮件已读
        /// </summary>
        Hall_MailRead_Event,

        /// <summary>
        /// 收到钻石充值信息
        /// </summary>
        Hall_DiamondInfo_Recieve_Event,
        
        /// <summary>
        /// 关闭模态窗口
        /// </summary>
        Hall_ancillaryPanelCloseEvent,

        /// <summary>
        /// 游戏聊天
        /// </summary>
        Game_Chat_Event,

        /// <summary>
        /// 游戏开始事件
        /// </summary>
        Game_Begin_Event,

        /// <summary>
        /// 游戏结束事件
        /// </summary>
        Game_End_Event,
        /// <summary>
        /// 兑换物品列表拉取完成
        /// </summary>
        Hall_ExchangeMoneyItemsReceived_Event,
        /// <summary>
        /// 金币兑换完成事件
        /// </summary>
        Hall_ExchangeMoneyComplete_Event,

        /// <summary>
        ///全局显示消息提示
        /// </summary>
        Global_ShowMessage_Event,

        /// <summary>
        /// 用户宝石更新
        /// </summary>
        User_Update_Diamond,

        /// <summary>
        /// 游戏初始化完成
        /// </summary>
        Game_Initialize_Complate_Event,
        /// <summary>
        /// VIP数据获取完成
        /// </summary>
        Hall_VIPItemRecieve_Event,
        /// <summary>
        /// VIPBUY 返回
        /// </summary>
        Hall_VipBuyRecieve_Event,

        /// <summary>
        /// 活动选中
        /// </summary>
        Activity_Select_Event,

        /// <summary>
        /// 公告选中
        /// </summary>
        Notice_Select_Event,

        /// <summary>
        /// 网络连接事件
        /// </summary>
        NetworkStatusChanged,
        /// <summary>
        /// 网络平台服务器状态
        /// </summary>
        NetworkPlatfromConnectStatus,
        /// <summary>
        /// 网络房间服务器状态
        /// </summary>
        NetworkRoomConnectStatus,
        /// <summary>
        /// 钻石不够的事件
        /// </summary>
        NotifyDiamondNotEnough,
        /// <summary>
        /// 模态窗口出现时关闭大厅输入控制
        /// </summary>
        ancillaryPanelCEvent,

        /// <summary>
        /// 修改密码的事件通知
        /// </summary>
        ChangePassword,

        /// <summary>
        /// 用户在游戏中，不能退了
        /// </summary>
        NotifyUserIsPlaying,
        /// <summary>
        /// 被踢出游戏
        /// </summary>
        NotifyWasKickOutGame,
        /// <summary>
        /// 账号在其他地方登录
        /// </summary>
        NotifyOtherLogin,
        /// <summary>
        /// 退出游戏成功
        /// </summary>
        NotifyQuitGameComplate,

        /// <summary>
        /// 通知游戏退出
        /// </summary>
        NotifyCallGameQuit,

        /// <summary>
        /// 登陆结果
        /// </summary>
        NotifyLoginResult,

        /// <summary>
        /// 商城界面打开
        /// </summary>
        NotifyEnterShop,

        /// <summary>
        /// 支付完成
        /// </summary>
        NotifySDKPayComplate,

        /// <summary>
        /// 用户进入房间成功
        /// </summary>
        NotifyUserEnterRoom,

        /// <summary>
        /// 大厅收到公告
        /// </summary>
        HallRecieveNoticeEvent,

        /// <summary>
        /// 用户进入活动面板
        /// </summary>
        NotifyEnterActiviyDialog,

        /// <summary>
        /// 移除活动窗口
        /// </summary>
        NotifyRemoveActivityWindow,

        /// <summary>
        /// 打开7日奖励面板
        /// </summary>
        NotifyOpen7DaysReward,

        /// <summary>
        /// 领取了7日奖励
        /// </summary>
        NotifyGet7DaysRewards,

        /// <summary>
        /// 刷新7日签到面板
        /// </summary>
        NotifyRefreshLogin7DaysMainWindow,

        /// <summary>
        /// 刷新幸运抢购
        /// </summary>
        NotifyRefreshLuckyBuyMainWindow,

        /// <summary>
        /// 显示活动奖励
        /// </summary>
        NotifyShowActivityReward,

        /// <summary>
        /// 打开赠送排行
        /// </summary>
        NotifyOpenHandselRankMain,

        /// <summary>
        /// 赠送的状态改变
        /// </summary>
        NotifyHandselStateChanged,

        /// <summary>
        /// 赠送详情状态
        /// </summary>
        NotifyHandselUpdateStatus,

        /// <summary>
        /// 赠送详情数据更新
        /// </summary>
        NotifyHandselDataUpdate,

        /// <summary>
        /// 打开充值宝箱
        /// </summary>
        NotifyOpenRechargeBoxMain,

        /// <summary>
        /// 充值宝箱状态改变
        /// </summary>
        NotifyRechargeBoxState,

        /// <summary>
        /// 充值宝箱数据更新
        /// </summary>
        NotifyRechargeBoxUpdateData,

        /// <summary>
        /// 微信分享
        /// </summary>
        NotifyWXShare,

        /// <summary>
        /// 红点消息处理
        /// </summary>
        RedPointEvent,

    }
}
