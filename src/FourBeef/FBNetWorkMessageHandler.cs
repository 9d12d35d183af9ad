/*
 * Turns this game's server packets into typed events and sends the player's actions back to the
 * server. Incoming game messages pass through dealGameMessage to AnalysisDataFromServer, which
 * hands the payload and assistant id to DealWithServerMessage. There the id picks a struct type,
 * the bytes are converted with HNNetToolKit, wrapped in the matching event class and triggered on
 * the EventCenter. A game-station reply after reconnecting takes a second path, where the current
 * GameStatus rather than a message id picks the struct, and a size check comes first. The handler
 * is a lazily built singleton, and DestroySelf drops it so the next Instance read builds a new
 * one.
 */
using Common;
using Tools;
using EventHandleModel;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameAdapter;

namespace FourBeef
{
    /// <summary>
    /// 私人场消息层
    /// </summary>
    public class FBNetWorkMessageHandler : GameLogicBase
    {

        /// <summary>
        /// Shared handler, null until Instance is first read and null again after DestroySelf.
        /// </summary>
        private static FBNetWorkMessageHandler instance;

        private FBNetWorkMessageHandler(byte deskno, int maxplayers)
            : base(deskno, maxplayers)
        {
            // The local player's record is read while the singleton is still being built, so it
            // reflects whatever the base class holds at the first Instance access; only its desk
            // number and logical seat are passed on from here.
            RoomInterface.RoomPlayer user = GetMySelfRoomPlayerInfo();
            //座位号 0_3 存用户信息类里
            long money = user.Money;
            string name = user.NickName;
            int data = user.LogicSeat;

            int deskNo = user.DeskNo;
            UpdateDeskSeat(deskNo, data);
        }

        /// <summary>
        /// Every caller, FB_UserDataProxy included, goes through this property, so the first read
        /// anywhere constructs the handler with 0 and 180 as the base constructor arguments.
        /// </summary>
        public static FBNetWorkMessageHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FBNetWorkMessageHandler(0, 180);
                }
                return instance;
            }
        }

        /// <summary>
        /// The base handling runs before this game's dispatch, so anything the base does with the
        /// packet is done before any event listener here runs.
        /// </summary>
        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            AnalysisDataFromServer(package);
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="package"></param>
        public void AnalysisDataFromServer(IProtocol package)
        {
            // Only the payload bytes and AssID reach the dispatcher; no other package field is
            // used on this path.
            byte[] Data = package.GetData();
            uint bAssistantID = package.AssID;
            DealWithServerMessage(Data, bAssistantID);
        }

        /// <summary>
        /// 处理服务器消息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bAssistantID"></param>
        private void DealWithServerMessage(byte[] data, uint bAssistantID)
        {
            // Every case follows one pattern: a default struct is made only so GetType can tell
            // BytesToStruct what to build, the converted result replaces it, and the event
            // wrapping it is triggered. Ids with no case are ignored without a log. Unlike
            // SynchronizeGameStatus, no size check runs before the conversion here.
            switch (bAssistantID)
            {
                // The RUN message is decoded as TagGameStation_Free and raised as GAME_WAIT_PLAER,
                // the same event the reconnect path raises for GS_GAME_WAIT_PLAYER, so listeners
                // receive both the same way.
                case (uint)NNCowMessage.HN_S_ALL_GM_RUN:
                    {
                        TagGameStation_Free GameWaitPlayer = new TagGameStation_Free();
                        GameWaitPlayer = (TagGameStation_Free)HNNetToolKit.Instance.BytesToStruct(data, GameWaitPlayer.GetType());
                        GAME_WAIT_PLAER WaitPlayer = new GAME_WAIT_PLAER(GameWaitPlayer);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(WaitPlayer);
                        break;
                    }
                case (uint)NNCowMessage.HN_S_ALL_GM_FREE:
                    {
                        tagFree GameFree = new tagFree();
                        GameFree = (tagFree)HNNetToolKit.Instance.BytesToStruct(data, GameFree.GetType());
                        GAME_FREE_EVENT FreeEvent = new GAME_FREE_EVENT(GameFree);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(FreeEvent);
                        break;
                    }
                // S_C_UserAskReady is decoded here and is also the type PlayerPrepare sends; the
                // ASK_ZHUANG and TAN_PAI cases below pair with PlayerAskZhuang and PlayerTanPai
                // the same way, so one struct layout serves both directions.
                case (uint)NNCowMessage.HN_S_ALL_USER_READY:
                    {
                        S_C_UserAskReady PlayerReady = new S_C_UserAskReady();
                        PlayerReady = (S_C_UserAskReady)HNNetToolKit.Instance.BytesToStruct(data, PlayerReady.GetType());
                        USER_READY_EVENT ReadyEvent = new USER_READY_EVENT(PlayerReady);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(ReadyEvent);
                        break;
                    }
                case (uint)NNCowMessage.HN_S_ALL_GM_READY:
                    {
                        tagReadyData GameReady = new tagReadyData();
                        GameReady = (tagReadyData)HNNetToolKit.Instance.BytesToStruct(data, GameReady.GetType());
                        GAME_READY_EVENT ReadyEvent = new GAME_READY_EVENT(GameReady);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(ReadyEvent);
                        break;
                    }
                // The ZHUANG message carries an S_C_GameStart payload, not a TagGameStation type,
                // and is raised as GAME_ZHUANG_EVENT.
                case (uint)NNCowMessage.HN_S_ALL_GM_ZHUANG:
                    {
                        S_C_GameStart GameZhuang = new S_C_GameStart();
                        GameZhuang = (S_C_GameStart)HNNetToolKit.Instance.BytesToStruct(data, GameZhuang.GetType());
                        GAME_ZHUANG_EVENT ZhuangEvent = new GAME_ZHUANG_EVENT(GameZhuang);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(ZhuangEvent);
                        break;
                    }
                case (uint)NNCowMessage.HN_S_ALL_USER_ASK_ZHUANG:
                    {
                        S_C_UserAskZhuangs PlayerAskZhuang = new S_C_UserAskZhuangs();
                        PlayerAskZhuang = (S_C_UserAskZhuangs)HNNetToolKit.Instance.BytesToStruct(data, PlayerAskZhuang.GetType());
                        USER_ASK_ZHUANG_EVENT AskZhuangEvent = new USER_ASK_ZHUANG_EVENT(PlayerAskZhuang);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(AskZhuangEvent);
                        break;
                    }
                // KAIPAI is raised as GAME_CARD_EVENT, whose EventType is
                // DataEventID.GameOpenCard.
                case (uint)NNCowMessage.HN_S_ALL_GM_KAIPAI:
                    {
                        tagKaiPai GameKaiPai = new tagKaiPai();
                        GameKaiPai = (tagKaiPai)HNNetToolKit.Instance.BytesToStruct(data, GameKaiPai.GetType());
                        GAME_CARD_EVENT CardEvent = new GAME_CARD_EVENT(GameKaiPai);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(CardEvent);
                        break;

                    }
                case (uint)NNCowMessage.HN_S_ALL_GM_RESULT:
                    {
                        tagResult GameResult = new tagResult();
                        GameResult = (tagResult)HNNetToolKit.Instance.BytesToStruct(data, GameResult.GetType());
                        GAME_RESULT_EVENT ResultEvent = new GAME_RESULT_EVENT(GameResult);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(ResultEvent);
                        break;
                    }
                case (uint)NNCowMessage.HN_S_TAN_PAI_HANDLE_RESULT:
                    {
                        S_C_UserTanPai PlayerUserTanPai = new S_C_UserTanPai();
                        PlayerUserTanPai = (S_C_UserTanPai)HNNetToolKit.Instance.BytesToStruct(data, PlayerUserTanPai.GetType());
                        USER_TAN_PAI_EVENT tanEvent = new USER_TAN_PAI_EVENT(PlayerUserTanPai);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(tanEvent);
                        break;
                    }
            }
        }

        /// <summary>
        /// SynchronizeGameStatus picks the struct from this.GameStatus rather than from the bytes,
        /// so the status in effect after the base call decides how data is parsed.
        /// </summary>
        protected override void dealGameStationResp(byte[] data)
        {
            base.dealGameStationResp(data);
            SynchronizeGameStatus(data);
        }

        /// <summary>
        /// 断线重连 状态机同步
        /// </summary>
        /// <param name="data"></param>
        private void SynchronizeGameStatus(byte[] data)
        {
            // Example: a GameStatus of GS_OPEN_CARD makes the bytes parse as TagGameStation_Card
            // and raises GAMESTATION_CARD_EVENT. A status with no case raises nothing.
            GameState currStatus = (GameState)this.GameStatus;
            switch (currStatus)
            {
                case GameState.GS_GAME_WAIT_PLAYER:
                    //开始状态
                    TagGameStation_Free GameWait = new TagGameStation_Free();
                    // When the size check fails the method returns without an event, so listeners
                    // get nothing to rebuild the table from on that reconnect.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, GameWait.GetType()))
                    {
                        return;
                    }
                    GameWait = (TagGameStation_Free)HNNetToolKit.Instance.BytesToStruct(data, GameWait.GetType());
                    GAME_WAIT_PLAER WaitPlayer = new GAME_WAIT_PLAER(GameWait);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(WaitPlayer);
                    break;
                // Both this state and the wait state parse TagGameStation_Free, but this one
                // raises GAMESTATION_FREE_EVENT instead of GAME_WAIT_PLAER.
                case GameState.GS_GAME_FREE:
                    //空闲状态
                    TagGameStation_Free GameStationFree = new TagGameStation_Free();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, GameStationFree.GetType()))
                    {
                        return;
                    }
                    GameStationFree = (TagGameStation_Free)HNNetToolKit.Instance.BytesToStruct(data, GameStationFree.GetType());
                    GAMESTATION_FREE_EVENT FreeEvent = new GAMESTATION_FREE_EVENT(GameStationFree);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(FreeEvent);
                    break;
                case GameState.GS_GAME_READY:
                    //准备状态
                    TagGameStation_Ready GameStationReady = new TagGameStation_Ready();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, GameStationReady.GetType()))
                    {
                        return;
                    }
                    GameStationReady = (TagGameStation_Ready)HNNetToolKit.Instance.BytesToStruct(data, GameStationReady.GetType());
                    GAMESTATION_READY_EVENT ReadyEvent = new GAMESTATION_READY_EVENT(GameStationReady);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(ReadyEvent);
                    break;
                case GameState.GS_GAME_ZHUANG:
                    //抢庄状态
                    TagGameStation_Zhuang GameStationZhuang = new TagGameStation_Zhuang();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, GameStationZhuang.GetType()))
                    {
                        return;
                    }
                    GameStationZhuang = (TagGameStation_Zhuang)HNNetToolKit.Instance.BytesToStruct(data, GameStationZhuang.GetType());
                    GAMESTATION_ZHUANG_EVENT ZhuangEvent = new GAMESTATION_ZHUANG_EVENT(GameStationZhuang);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(ZhuangEvent);
                    break;
                case GameState.GS_OPEN_CARD:
                    //发牌状态
                    TagGameStation_Card GameStationCard = new TagGameStation_Card();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, GameStationCard.GetType()))
                    {
                        return;
                    }
                    GameStationCard = (TagGameStation_Card)HNNetToolKit.Instance.BytesToStruct(data, GameStationCard.GetType());
                    GAMESTATION_CARD_EVENT CardEvent = new GAMESTATION_CARD_EVENT(GameStationCard);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(CardEvent);
                    break;
                case GameState.GS_SETTLE_MONEY:
                    //结算状态
                    TagGameStation_Result GameStationResult = new TagGameStation_Result();
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, GameStationResult.GetType()))
                    {
                        return;
                    }
                    GameStationResult = (TagGameStation_Result)HNNetToolKit.Instance.BytesToStruct(data, GameStationResult.GetType());
                    GAMESTATION_RESULT_EVENT ResultEvent = new GAMESTATION_RESULT_EVENT(GameStationResult);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(ResultEvent);
                    break;
            }
        }

        /// <summary>
        /// Each outgoing action sends the same struct type the server uses in its reply, tagged
        /// with the matching HN_C id.
        /// </summary>
        public void PlayerPrepare(S_C_UserAskReady data)
        {
            SendData((uint)NNCowMessage.HN_C_USER_READY, data);
        }

        public void PlayerAskZhuang(S_C_UserAskZhuangs data)
        {
            SendData((uint)NNCowMessage.HN_C_USER_ASK_ZHUANG, data);
        }

        public void PlayerTanPai(S_C_UserTanPai data)
        {
            SendData((uint)NNCowMessage.HN_C_TAN_PAI_HANDLE, data);
        }

        /// <summary>
        /// Overridden with an empty body and no base call, so the base version never runs for this
        /// game.
        /// </summary>
        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        {

        }

        /// <summary>
        /// Base cleanup runs first, then the static reference is cleared, so the next Instance read
        /// rebuilds the handler and reruns the constructor's seat update.
        /// </summary>
        public override void DestroySelf()
        {
            base.DestroySelf();
            instance = null;
        }
    }
}
