using UnityEngine;
using Tools;
using RoomInterface;
using GameAdapter;
using Common;
using EventHandleModel;

namespace Slots
{
    /// <summary>
    /// Table logic: the table info opens the buttons, the spin result (62) is stored in GameConfig
    /// for TurnControl to show when its reels stop; the station, the answers to the line and bet
    /// requests and the spin result raise the game's events.
    /// </summary>
    public class GameLogicTable : GameLogicBase
    {
        private static GameLogicTable instance;

        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomPlayer self = GetMySelfRoomPlayerInfo();
            UpdateDeskSeat(self.DeskNo, self.LogicSeat);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        protected override void dealGameStationResp(byte[] data)
        {
            base.dealGameStationResp(data);
            // Whatever the station holds, the table now waits for the player.
            HNSingleton<GameConfig>.Instance.GameState = 1;
            HNSingleton<GameConfig>.Instance.changeState = false;
            CMD_C_MaxBet bet = new CMD_C_MaxBet();
            bet = (CMD_C_MaxBet)HNNetToolKit.Instance.BytesToStruct(data, bet.GetType());
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new GameBetResult(bet));
        }

        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            ProcessGameLogic(package.GetData(), package.AssID);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            switch (bAssistantID)
            {
                case 62:
                    {
                        CMD_S_TypeScroll result = new CMD_S_TypeScroll();
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, result.GetType()))
                        {
                            return;
                        }
                        result = (CMD_S_TypeScroll)HNNetToolKit.Instance.BytesToStruct(data, result.GetType());
                        HNSingleton<GameConfig>.Instance.iWinMoney = result.iWinScore;
                        HNSingleton<GameConfig>.Instance.freeCount = result.freeCount;
                        // 5: the result is in, the win is shown once the reels stop.
                        HNSingleton<GameConfig>.Instance.GameState = 5;
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new GameRollResult(result));
                    }
                    break;
                case 61:
                case 67:
                case 68:
                case 69:
                case 70:
                    {
                        CMD_C_MaxBet bet = new CMD_C_MaxBet();
                        bet = (CMD_C_MaxBet)HNNetToolKit.Instance.BytesToStruct(data, bet.GetType());
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new GameBetResult(bet));
                    }
                    break;
                default:
                    break;
            }
        }

        public override void DestroySelf()
        {
            base.DestroySelf();
            instance = null;
        }
    }
}
