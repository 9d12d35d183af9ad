using ShareData;

namespace GameAdapter
{
    /// <summary>
    /// socket事件消费者
    /// </summary>
    public interface ISocetConsumercs : Common.IDestroy
    {
        /// <summary>
        /// 游戏开始消息
        /// </summary>
        /// <param name="DeskNo"></param>
        void OnGameStartMessage(byte DeskNo);

        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="DeskNo"></param>
        void OnGameEndMessage(byte DeskNo);

        /// <summary>
        /// 用户坐下消息
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DeskNo"></param>
        /// <param name="LogicSeat"></param>
        /// <param name="UserState"></param>
        void OnUserSitMessage(int UserID, int DeskNo, int LogicSeat, int UserState);

        /// <summary>
        /// 用户起立消息
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DeskNo"></param>
        /// <param name="LogicSeat"></param>
        /// <param name="UserState"></param>
        void OnUserUpMessage(int UserID, int DeskNo, int LogicSeat, int UserState);

        /// <summary>
        /// 用户聊天
        /// </summary>
        /// <param name="sendID"></param>
        /// <param name="targetID"></param>
        /// <param name="msg"></param>
        void OnUserChatMessage(int sendID, int targetID, string msg);

        //被踢消息
        void OnKickPlayerMessage(Common.IProtocol package);

        /// <summary>
        /// 游戏信息
        /// </summary>
        /// <param name="bGameStation"></param>
        /// <param name="bWaitTime"></param>
        /// <param name="bWatchOther"></param>
        /// <param name="noticeMessage"></param>
        void OnGameInfoMessage(byte bGameStation, byte bWaitTime, byte bWatchOther, string noticeMessage);

        /// <summary>
        /// 游戏场景信息
        /// </summary>
        /// <param name="data"></param>
        void OnGameStationMessage(byte[] data);

        /// <summary>
        /// 游戏通知消息
        /// </summary>
        /// <param name="package"></param>
        void OnGameNotifyMessage(Common.IProtocol package);

        /// <summary>
        /// 游戏银行消息
        /// </summary>
        /// <param name="package"></param>
        void OnGameBankMessage(Common.IProtocol package);

        /// <summary>
        /// Gets the raw chat protocol package for the game, unlike OnUserChatMessage, which gets
        /// the fields already split out.
        /// </summary>
        void OnGameChatMessage(Common.IProtocol package);

        /// <summary>
        /// 退出游戏
        /// </summary>
        void OnGameQuitMessage();
    }

    /// <summary>
    /// 网络连接接口
    /// </summary>
    public interface ISocketSevice
    {
        /// <summary>
        /// 是否连接
        /// </summary>
        bool isConnected { get; }

        /// <summary>
        /// 是否正在连接
        /// </summary>
        bool isConnecting { get; }

        /// <summary>
        /// 更新网络事件消费者
        /// </summary>
        /// <param name="consumer"></param>
        void SetConsumercs(ISocetConsumercs consumer);

        /// <summary>
        /// 清除
        /// </summary>
        void ClearConsumercs();

        /// <summary>
        /// 获取消费者
        /// </summary>
        /// <returns></returns>
        ISocetConsumercs GetConsumercs();

        /// <summary>
        /// 当前选中
        /// </summary>
        IRoomInfo SelectedRoom { get; }

        /// <summary>
        /// 发送游戏数据，无具体数据消息
        /// </summary>
        /// <param name="AssID"></param>
        void SendGameData(uint AssID);

        /// <summary>
        /// 发送游戏数据
        /// </summary>
        /// <param name="AssID"></param>
        /// <param name="structobject"></param>
        void SendGameData(uint AssID, object structobject);

        /// <summary>
        /// Overload that also takes the main message ID, for messages outside the default main ID
        /// used by the two shorter overloads.
        /// </summary>
        void SendGameData(uint mainID, uint AssID, object structobject);

        /// <summary>
        /// 发送游戏信息
        /// </summary>
        void SendGameInfo();

        /// <summary>
        /// 发送用户同意
        /// </summary>
        /// <param name="bDeskNO"></param>
        /// <param name="bDeskStation"></param>
        /// <param name="bAgreeGame"></param>
        void SendUserAgree(int bDeskNO, int bDeskStation, bool bAgreeGame);

        /// <summary>
        /// 发送强制退出
        /// </summary>
        void SendForceQuit();

        /// <summary>
        /// 发送起立
        /// </summary>
        void SendUp();


        /// <summary>
        /// 请求快速坐下
        /// </summary>
        void RequestQuickSit(int LogicSeat = 255);

        /// <summary>
        /// 请求排队坐下
        /// </summary>
        void RequestQueueSit();

        /// <summary>
        /// 发送聊天消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="TargetId"></param>
        /// <param name="DefaultIndex"></param>
        void SendChatMessage(string msg, int TargetId = -1, int DefaultIndex = 0, bool inGame = true);

        /// <summary>
        /// Starts a new connection attempt; isConnecting and isConnected report how it is
        /// progressing.
        /// </summary>
        void ReConnect();

        void CloseRoom();

        /// <summary>
        /// Set when the room seats players from a queue, where RequestQueueSit applies rather than
        /// choosing a seat.
        /// </summary>
        bool IsQueueGame { get; }
        bool IsNoCheat { get; }
    }
}
