/*
 * Lazily created singleton that turns incoming game messages into events. Each message's assistant
 * ID selects a handler, and game-station data fills GameConfig. Listeners receive a
 * GameInitResult, a GameRollResult or a PlayerInfoUpdateEvent through EventCenter.
 */
namespace XSHZ
{
    using Common;
    using GameAdapter;
    using RoomInterface;
    using System.Runtime.CompilerServices;
    using Tools;
    using UnityEngine;

    public class GameLogicTable : GameLogicBase
    {
        private static GameLogicTable instance;

        /// <summary>
        /// Registers the local player's desk and seat with the base logic.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomPlayer mySelfRoomPlayerInfo = this.GetMySelfRoomPlayerInfo();
            long money = mySelfRoomPlayerInfo.Money;
            string nickName = mySelfRoomPlayerInfo.NickName;
            int logicSeat = mySelfRoomPlayerInfo.LogicSeat;
            int deskNo = mySelfRoomPlayerInfo.DeskNo;
            this.UpdateDeskSeat(deskNo, logicSeat);
        }

        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            this.ProcessNotify(package);
        }

        protected override void dealGameStationResp(byte[] data)
        {
            base.dealGameStationResp(data);
            this.InitGameState(data);
        }

        protected override void dealPlayerDataSelf(RoomPlayer user)
        {
        }

        protected override void dealUserUpResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            PlayerLeaveEvent eventArgs = new PlayerLeaveEvent();
            eventArgs.userId = UserID;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(eventArgs);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID, uint handleCode)
        {
            CMD_S_TypeScroll typeScroll = new CMD_S_TypeScroll();
            DeskPlayerInfo info = new DeskPlayerInfo();
            switch (bAssistantID)
            {
                // 3 is the value of ASS_SC_UPDATE_MONEY. A handleCode of 0 marks the data as not
                // an update, and updates about the local user are dropped.
                case 3:
                {
                    info = (DeskPlayerInfo) HNNetToolKit.Instance.BytesToStruct(data, typeof(DeskPlayerInfo));
                    PlayerInfoUpdateEvent eventArgs = new PlayerInfoUpdateEvent(info);
                    if (handleCode == 0)
                    {
                        eventArgs.isUpdate = false;
                    }
                    else
                    {
                        eventArgs.isUpdate = true;
                    }
                    if (info.userId == GameController.Instance.UserContent.Detail.UserID)
                    {
                        break;
                    }
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(eventArgs);
                    break;
                }
                case GameProtocol.ASS_SC_ROLL_RESULT:
                {
                    typeScroll = (CMD_S_TypeScroll) HNNetToolKit.Instance.BytesToStruct(data, typeof(CMD_S_TypeScroll));
                    GameRollResult result = new GameRollResult(typeScroll);
                    result.isContinue = false;
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(result);
                    break;
                }
                // Parsed the same way as a roll result; only isContinue differs.
                case GameProtocol.ASS_SC_CONTINUE_RESULT:
                {
                    typeScroll = (CMD_S_TypeScroll) HNNetToolKit.Instance.BytesToStruct(data, typeof(CMD_S_TypeScroll));
                    GameRollResult continueResult = new GameRollResult(typeScroll);
                    continueResult.isContinue = true;
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(continueResult);
                    break;
                }
                default:
                    break;
            }
        }

        public void InitGameState(byte[] data)
        {
            CMD_SC_GameStation structObject = new CMD_SC_GameStation();
            // Data of the wrong size is ignored, so no init event is raised.
            if (!HNNetToolKit.Instance.AssertSize(data.Length, structObject.GetType()))
            {
                return;
            }
            structObject = (CMD_SC_GameStation) HNNetToolKit.Instance.BytesToStruct(data, structObject.GetType());
            GameConfig.TotalBets = structObject.byOdds;
            GameConfig.MinScore = structObject.iScore;
            // The bet range is built from iScore. For example, an iScore of 100 gives a minimum of
            // 100, a maximum of 1000 and a step of 100.
            GameConfig.MaxScore = structObject.iScore * 10;
            GameConfig.PerStep = structObject.iScore;
            GameConfig.currentState = GameState.Wait;
            Debug.Log("成功接收到新水浒传初始化数据");
            GameInitResult eventArgs = new GameInitResult();
            eventArgs.money = structObject.i64UserMoney;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(eventArgs);
        }

        public void ProcessNotify(IProtocol package)
        {
            byte[] data = package.GetData();
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            this.ProcessGameLogic(data, assID, handleCode);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created with desk 0 and 180 players on first access.
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }
    }
}
