using UnityEngine;
using Tools;
using RoomInterface;
using GameAdapter;
using Common;

namespace Slots
{
    /// <summary>
    /// Table logic: the table info opens the buttons, the spin result (62) is stored in GameConfig
    /// for TurnControl to show when its reels stop.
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
