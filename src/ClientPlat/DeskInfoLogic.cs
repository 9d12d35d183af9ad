/*
 * Builds a new DeskInfo on each call from the room's player module, storing each player found at
 * that desk under its logic seat.
 */
namespace ClientPlat
{
    using System.Collections.Generic;
    using RoomInterface;
    using Tools;

    /// <summary>
    /// 桌子数据: builds a desk's seated players from the room's player list.
    /// </summary>
    public class DeskInfoLogic : HNSingleton<DeskInfoLogic>
    {
        public DeskInfo GetDeskData(int deskNo)
        {
            DeskInfo desk = new DeskInfo();
            desk.DeskNo = deskNo;
            RoomPlayerModule module = GameController.Instance.RoomContent.PlayerModule;
            // With no player module the desk comes back empty; two players on one seat leave the
            // later one.
            if (module != null)
            {
                List<RoomPlayer> players = module.FindGamePlayers(deskNo);
                foreach (RoomPlayer player in players)
                {
                    desk.ExistPlayers[player.LogicSeat] = player;
                }
            }
            return desk;
        }
    }
}
