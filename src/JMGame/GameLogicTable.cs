/*
 * Game-specific network logic for this table, reached through a lazily created singleton.
 * Game-station data goes to InitGameState, which decodes an S_C_Game_Config and raises
 * GameStationArgee only in the wait-to-start state. Game messages go to ProcessNotify, which
 * routes by assistant ID to decode bet and result structs and raise GameNoteResult or
 * GamePlayResult on the EventCenter. BetPanelContent sends outgoing bets through SendData on this
 * instance.
 */
using UnityEngine;
using GameAdapter;
using RoomInterface;
using Common;
using Tools;
using EventHandleModel;

namespace JMGame
{
    /// <summary>
    /// 珠宝迷宫乱战游戏逻辑 继承GameLogicBase,业务逻辑减少使用静态方法，以免调用冲突
    /// </summary>
    public class GameLogicTable : GameLogicBase
    {
        private static GameLogicTable instance;
        /// <summary>
        /// Reads the local player's room record and registers its desk and logical seat through
        /// UpdateDeskSeat.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomInterface.RoomPlayer self = GetMySelfRoomPlayerInfo();
            long money = self.Money;
            string name = self.NickName;
            int logicseat = self.LogicSeat;
            int deskNo = self.DeskNo;
            UpdateDeskSeat(deskNo, logicseat);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first access with desk 0 and a limit of 180 players, then reused.
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        /**
        * 处理GameStation回复,请求GameStation数据成功，收到后先转到该方法处理，子类需要重写该方法
        * @param data GameStation数据
        */
        protected override void dealGameStationResp(byte[] data)
        {
            // The base handler runs before the game state is decoded.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        /**
        * 收到游戏数据(GameMesage)的回调，转发给框架处理,子类需要重写该方法
        * @param package 游戏数据，对包头和effect做了解析
        */
        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            ProcessNotify(package);
        }

        /**
        * 处理玩家自动信息，在初始化前置协议和登录操作响应时使用
        * @param user玩家信息
        */
        protected override void dealPlayerDataSelf(RoomPlayer user)
        {

        }

        #region 游戏处理函数

        public void ProcessNotify(Common.IProtocol package)
        {
            byte[] data = package.GetData();
            // The package must also implement INetHead to supply its assistant ID; otherwise the
            // cast throws.
            uint code = ((INetHead)package).AssID;

            ProcessGameLogic(data, code);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            // Assistant IDs without a case here are ignored.
            switch (bAssistantID)
            {
                // The bet reply uses the same protocol ID as the outgoing request and is decoded
                // as C_S_Game_Note; BetPanelContent receives it as a GameNoteResult.
                case ProtocolID.ASS_S_ADD_Note:
                    var Game_Note = new C_S_Game_Note();
                    Game_Note = (C_S_Game_Note)HNNetToolKit.Instance.BytesToStruct(data, Game_Note.GetType());
                    var note = new GameNoteResult(Game_Note);
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(note);
                    break;
                case ProtocolID.ASS_S_Game_Result:
                    var Game_Result = new S_C_Game_Result();
                    Game_Result = (S_C_Game_Result)HNNetToolKit.Instance.BytesToStruct(data, Game_Result.GetType());
                    var result = new GamePlayResult(Game_Result);
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(result);
                    break;
            }

        }

        #endregion

        public void InitGameState(byte[] data)
        {
            var gameGstation = new S_C_Game_Config();
            // Data whose length does not match the config struct is dropped without raising any
            // event.
            if (!HNNetToolKit.Instance.AssertSize(data.Length, gameGstation.GetType()))
                return;
            gameGstation = (S_C_Game_Config)HNNetToolKit.Instance.BytesToStruct(data, gameGstation.GetType());
           

            // Only GS_WAIT_ARGEE produces an event; the other states fall through and do nothing.
            switch ((GameState)(byte)gameGstation.iGameState)
            {
                case GameState.GS_WAIT_SETGAME:   // 等待东家设置
                    break;
                case GameState.GS_WAIT_ARGEE:     // 等待东家开始
                    var gameStationArgee = new GameStationArgee(gameGstation);
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gameStationArgee);
                    break;
                case GameState.GS_PLAY_GAME://游戏中状态
                    break;
                case GameState.GS_WAIT_NEXT:      // 等待下一盘开始
                    break;
                default:
                    break;
            }
        }
    }
}
