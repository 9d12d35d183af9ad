/*
 * Turns server messages for one game table into local events. A lazily created singleton built on
 * GameLogicBase takes two inputs from its base class: the game-station reply sent on sitting down,
 * handled by InitGameState, and in-game messages, handled by ProcessNotify and ProcessGameLogic.
 * On both paths the raw bytes are read into a server struct, chosen by the current game state or
 * by the message's assistant ID, then wrapped in an event object and passed to
 * EventCenter.TriggerEvent. The station reply also updates the shared GameConfig.isSuper flag
 * before its event is raised.
 */
using Common;
using EventHandleModel;
using GameAdapter;
using RoomInterface;
using Tools;
using UnityEngine;
using MoreWealthMoreLuck;

namespace GoldenDragon
{
    /// <summary>
    /// 牌桌逻辑,继承抽象类
    /// </summary>
    public class GameLogicTable : GameLogicBase
    {
        /// <summary>
        /// Single shared table; it stays null until Instance is first read.
        /// </summary>
        static GameLogicTable instance;//牌桌逻辑类对象

        /// <summary>
        /// Private, so Instance is the only way to get a table. It takes the local player's room
        /// record and passes that record's desk number and logic seat to UpdateDeskSeat, so the
        /// seat is set while the table is built.
        /// </summary>
        GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            //初始化自己的信息
            RoomPlayer player = GetMySelfRoomPlayerInfo();
            long bScoreCent = player.Money;
            string szNickName = player.NickName;
            int nSeat = player.LogicSeat;
            int nDeskIndex = player.DeskNo;
            UpdateDeskSeat(nDeskIndex, nSeat);
        }

        /// <summary>
        /// 获取牌桌逻辑对象(单例实现)
        /// </summary>
        public static GameLogicTable Instance
        {
            get
            {
                // The first read builds the table with desk 0 and a maximum of 180 players; every
                // later read returns that same object.
                if (null == instance)
                    instance = new GameLogicTable(0, 180);
                return instance;
            }
        }

        /// <summary>
        /// 处理坐下时获取的游戏状态
        /// </summary>
        /// <param name="data"></param>
        protected override void dealGameStationResp(byte[] data)
        {
            // Base handling runs first. InitGameState then reads GameStatus from the base class to
            // decide how to read the bytes.
            base.dealGameStationResp(data);

            InitGameState(data);
        }

        /// <summary>
        /// 处理游戏内消息反馈
        /// </summary>
        /// <param name="package"></param>
        protected override void dealGameMessage(Common.IProtocol package)
        {
            base.dealGameMessage(package);

            ProcessNotify(package);
        }

        /// <summary>
        /// 处理自己信息
        /// </summary>
        /// <param name="user"></param>
        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        { }

        /// <summary>
        /// 处理服务器消息(主方法)
        /// </summary>
        /// <param name="package"></param>
        public void ProcessNotify(Common.IProtocol package)
        {
            byte[] data = package.GetData();
            // The assistant ID is read through INetHead, so package must also implement that
            // interface; otherwise the cast throws InvalidCastException.
            uint bAssistantID = ((INetHead)package).AssID;

            ProcessGameLogic(data, bAssistantID);
        }

        /// <summary>
        /// 处理游戏逻辑
        /// </summary>
        /// <param name="data"></param>
        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            // Each listed assistant ID selects one server struct and one event type: the bytes
            // become the struct, the struct is wrapped, and EventCenter.TriggerEvent sends it on.
            // Any other ID reaches default and is dropped without an event.
            switch (bAssistantID)
            {
                case ProtocolID.ASS_S_GAME_BEGIN:
                    // The fresh struct only supplies its runtime type to BytesToStruct, and the
                    // cast result replaces it; every case uses this pattern.
                    CMD_S_GameBegin gameBegin = new CMD_S_GameBegin();
                    gameBegin = (CMD_S_GameBegin)HNNetToolKit.Instance.BytesToStruct(data, gameBegin.GetType());

                    GameBegin beginResult = new GameBegin(gameBegin);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(beginResult);
                    break;
                case ProtocolID.ASS_S_ROLL_RESULT:
                    CMD_S_TypeScroll gameOpen = new CMD_S_TypeScroll();
                    gameOpen = (CMD_S_TypeScroll)HNNetToolKit.Instance.BytesToStruct(data, gameOpen.GetType());
                    GameRollResultBack rollResult = new GameRollResultBack(gameOpen);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(rollResult);

                    break;
                case ProtocolID.ASS_S_SMALLGAME_RESULT:
                    {
                        CMD_S_DaXioRelult gameBibei = new CMD_S_DaXioRelult();
                        gameBibei = (CMD_S_DaXioRelult)HNNetToolKit.Instance.BytesToStruct(data, gameBibei.GetType());
                        GameBiBeiResultBack bibeiResult = new GameBiBeiResultBack(gameBibei);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(bibeiResult);


                    }
                    break;
                case ProtocolID.ASS_S_UPDATE_POND:
                    {
                        CMD_S_Pond cMD_S_Pond = new CMD_S_Pond();
                        cMD_S_Pond = (CMD_S_Pond)HNNetToolKit.Instance.BytesToStruct(data, cMD_S_Pond.GetType());
                        GamePondResult pondResult = new GamePondResult(cMD_S_Pond);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(pondResult);
                    }
                    break;
                case ProtocolID.S_C_MSG_STORE:
                    {
                        CMD_S_STOREMSG cMD_S_STOREMSG = new CMD_S_STOREMSG();
                        cMD_S_STOREMSG = (CMD_S_STOREMSG)HNNetToolKit.Instance.BytesToStruct(data, cMD_S_STOREMSG.GetType());
                        GameStockResult stockResult = new GameStockResult(cMD_S_STOREMSG);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(stockResult);
                    }
                    break;
                case ProtocolID.S_C_MSG_SETTING:
                    // The settings reply raises no event. It only queues a popup through
                    // Loom.DispatchToMainThread, because Unity UI may be touched only from the
                    // main thread.
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("设置成功!");
                    }, false);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 初始化游戏
        /// </summary>
        /// <param name="data"></param>
        public void InitGameState(byte[] data)
        {
            //获取当前游戏状态
            GameState gameState = (GameState)GameStatus;

            // Only GS_WAIT_ARGEE does any work. The other states, and any value outside the enum,
            // leave the method with nothing done.
            switch (gameState)
            {
                case GameState.GS_WAIT_SETGAME:
                    {

                    }
                    break;
                case GameState.GS_WAIT_ARGEE:
                    {
                        // The data length is checked against the struct's type first. On a
                        // mismatch the method returns, so neither isSuper nor the event is
                        // touched.
                        CMD_S_GameStation tmpargee = new CMD_S_GameStation();
                        ////判断版本-版本错误提示服务端
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, tmpargee.GetType()))
                            return;
                        tmpargee = (CMD_S_GameStation)HNNetToolKit.Instance.BytesToStruct(data, tmpargee.GetType());
                        ///是否库存管理员
                        if (tmpargee.isAdmini != 0)
                        {
                            // This only ever sets isSuper to true; a reply with isAdmini equal to
                            // 0 leaves an earlier true in place.
                            HNSingleton<GameConfig>.Instance.isSuper = true;
                        }
                        //初始状态消息处理
                        GameStationArgee resultStation = new GameStationArgee(tmpargee);
                        // Raised after isSuper is updated, so handlers see the new flag.
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(resultStation);
                    }
                    break;
                case GameState.GS_PLAY_GAME:
                    {
                    }
                    break;
                case GameState.GS_WAIT_NEXT:
                    {
                    }
                    break;
                default:
                    break;
            }
        }



    }
}
