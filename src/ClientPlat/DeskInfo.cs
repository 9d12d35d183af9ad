namespace ClientPlat
{
    using System.Collections.Generic;
    using RoomInterface;

    /// <summary>
    /// 桌子信息: the players seated at one desk of the room, keyed by seat.
    /// </summary>
    public class DeskInfo
    {
        public int DeskNo;

        public Dictionary<int, RoomPlayer> ExistPlayers = new Dictionary<int, RoomPlayer>();
    }
}
