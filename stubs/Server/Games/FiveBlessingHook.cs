// Stand-in for the game's servers: FiveBlessing's table (FiveBlessing.GameLogicTable), a 5x3 reel slot.
// The station (GS_WAIT_ARGEE) gives the multiple limits and any free games left. A spin (82, request
// 0) costs multiple x 25 (GameConfig.BetLineNum) outside free games and is answered 62 with 15 symbols
// (index row * 5 + column) drawn from 0..11; 11 is the scatter (GamePlayView). Lines (iTypeLineHit
// 0..4): the three rows and the two V shapes; a line whose first 3..5 symbols from the left are one
// symbol pays its odds x (count - 2) x the multiple; 3 or more scatters in the first columns pay and
// bring free games, the player then picks a blessing (82, request 1, types 13..17) answered 92. Five
// of symbol 10 on a row win the pond (91 to the desk after each spin), and the winners are the
// ranking (100, one message a winner). iUserScore is the money before the win: the client adds it.
// Random is the table's dice.
using System;
using System.Collections.Generic;
using FiveBlessing;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class FiveBlessingHook : GameHook
    {
        public override string GameName
        {
            get { return "FiveBlessing"; }
        }

        private class Player
        {
            public int FreeLeft;
            public bool Choosing;
            public int Wild;
        }

        private const int Lines = 25;
        private const int MinMultiple = 1;
        private const int MaxMultiple = 10;
        private const int Scatter = 11;
        private const int PondSymbol = 10;
        private const int FreeGames = 10;
        private static readonly int[] Odds = { 2, 2, 3, 3, 4, 5, 6, 8, 10, 15, 20, 2 };
        private static readonly int[][] Rows = {
            new[] { 0, 0, 0, 0, 0 }, new[] { 1, 1, 1, 1, 1 }, new[] { 2, 2, 2, 2, 2 },
            new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 } };

        public Random Random = new Random();
        private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
        private readonly List<CMD_S_Pond_Win_User> winners = new List<CMD_S_Pond_Win_User>();
        private long pond = 100000;

        public override byte Station(RoomUser user)
        {
            return (byte)GameState.GS_WAIT_ARGEE;
        }

        public override byte[] StationData(RoomUser user)
        {
            foreach (RoomUser other in AtDesk(user.Desk))
            {
                if (other != user)
                {
                    Send(user, ProtocolID.ASS_GR_Desk_UserInfo_Join, DeskUser(other));
                    Send(other, ProtocolID.ASS_GR_Desk_UserInfo_Join, DeskUser(user));
                }
            }
            Send(user, ProtocolID.ASS_S_UPDATE_POND, new CMD_S_Pond { i64Pond = pond });
            Player player = Of(user);
            CMD_S_GameStation station = new CMD_S_GameStation();
            station.i64UserMoney = Money(user);
            station.iCellScore = MinMultiple;
            station.iMinScore = MinMultiple;
            station.iMaxScore = MaxMultiple;
            station.iAddScore = 1;
            if (player.FreeLeft > 0 && !player.Choosing)
            {
                station.iScrollMode = 1;
                station.iNextScrollMode = 1;
                station.freeCount = player.FreeLeft;
                station.iMaxFreeCount = FreeGames;
                station.iSeletFreeMode = player.Wild;
            }
            return HNNetToolKit.Instance.StructToBytes(station);
        }

        /// <summary>82 CMD_C_StartRoll (a spin, or the blessing chosen for the free games); 100 the pond ranking.</summary>
        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (package.AssID == ProtocolID.ASS_S_Win_User_Pond_List)
            {
                for (int i = winners.Count - 1; i >= 0 && i >= winners.Count - 10; i--)
                {
                    Send(user, ProtocolID.ASS_S_Win_User_Pond_List, winners[i]);
                }
                return;
            }
            if (package.AssID != ProtocolID.ASS_C_START_ROLL)
            {
                base.OnGameMessage(user, package);
                return;
            }
            CMD_C_StartRoll roll = (CMD_C_StartRoll)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_StartRoll));
            Player player = Of(user);
            if (roll.iRequestSation == 1)
            {
                if (player.Choosing && roll.iNoteScore >= 13 && roll.iNoteScore <= 17)
                {
                    player.Choosing = false;
                    player.Wild = roll.iNoteScore;
                    Send(user, ProtocolID.ASS_S_SELECT_Wild_Type, new CMD_S_SELECT_Wild { wildType = player.Wild, iFreeCount = player.FreeLeft });
                }
                return;
            }
            int multiple = roll.iNoteScore;
            bool free = player.FreeLeft > 0 && !player.Choosing;
            if (player.Choosing || multiple < MinMultiple || multiple > MaxMultiple || (!free && !Pay(user, -(long)multiple * Lines)))
            {
                return;
            }
            if (free)
            {
                player.FreeLeft--;
            }
            else
            {
                pond += multiple * Lines / 100;
            }
            Spin(user, player, multiple, free);
        }

        private void Spin(RoomUser user, Player player, int multiple, bool free)
        {
            CMD_S_TypeScroll result = new CMD_S_TypeScroll();
            result.iTypeImgid = new int[15];
            result.iTypeImgHit = new byte[15];
            result.iTypeLineHit = new byte[25];
            for (int i = 0; i < 15; i++)
            {
                result.iTypeImgid[i] = Random.Next(Odds.Length);
            }
            for (int line = 0; line < Rows.Length; line++)
            {
                int symbol = result.iTypeImgid[Rows[line][0] * 5];
                int count = 1;
                while (count < 5 && symbol != Scatter && result.iTypeImgid[Rows[line][count] * 5 + count] == symbol)
                {
                    count++;
                }
                if (count < 3)
                {
                    continue;
                }
                result.iWinScore += Odds[symbol] * (count - 2) * multiple;
                result.iTypeLineHit[line] = 1;
                for (int column = 0; column < count; column++)
                {
                    result.iTypeImgHit[Rows[line][column] * 5 + column] = 1;
                }
                if (count == 5 && symbol == PondSymbol && line < 3)
                {
                    result.iPond = (int)(pond / 2);
                    result.iPondType = 1;
                }
            }
            int scatters = 0;
            for (int column = 0; column < 5; column++)
            {
                int before = scatters;
                for (int row = 0; row < 3; row++)
                {
                    if (result.iTypeImgid[row * 5 + column] == Scatter)
                    {
                        result.iTypeImgHit[row * 5 + column] = 1;
                        scatters++;
                    }
                }
                if (scatters == before)
                {
                    break;
                }
            }
            if (scatters >= 3)
            {
                result.iWinScore += Odds[Scatter] * scatters * multiple;
                if (!free)
                {
                    player.FreeLeft = FreeGames;
                    player.Choosing = true;
                }
            }
            else
            {
                for (int i = 0; i < 15; i++)
                {
                    if (result.iTypeImgid[i] == Scatter)
                    {
                        result.iTypeImgHit[i] = 0;
                    }
                }
            }
            int win = result.iWinScore;
            result.iWinType = win == 0 ? 0 : win >= 50 * multiple ? 3 : win >= 10 * multiple ? 2 : 1;
            result.iScrollMode = free ? 1 : 0;
            result.iNextScrollMode = player.FreeLeft > 0 ? 1 : 0;
            result.freeCount = player.FreeLeft;
            result.iMaxFreeCount = FreeGames;
            result.iUserScore = Money(user);
            Pay(user, win + result.iPond);
            if (result.iPond > 0)
            {
                pond -= result.iPond;
                CMD_S_Pond_Win_User winner = new CMD_S_Pond_Win_User();
                winner.userId = user.Account.UserID;
                winner.szName = TcpStandIn.Field(user.Account.NickName ?? "", 64);
                winner.winPondValue = result.iPond;
                winner.iLogoID = (int)user.Account.LogoID;
                winner.iTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                winners.Add(winner);
            }
            Send(user, ProtocolID.ASS_S_ROLL_RESULT, result);
            SendToDesk(user.Desk, ProtocolID.ASS_S_UPDATE_POND, new CMD_S_Pond { i64Pond = pond });
            CMD_S_Update_UserMoney money = new CMD_S_Update_UserMoney();
            money.userId = user.Account.UserID;
            money.i64Money = Money(user);
            foreach (RoomUser other in AtDesk(user.Desk))
            {
                if (other != user)
                {
                    Send(other, ProtocolID.ASS_S_Win_Update_UserMoney, money);
                }
            }
        }

        private Player Of(RoomUser user)
        {
            Player player;
            if (!players.TryGetValue(user.Account.UserID, out player))
            {
                player = new Player();
                players[user.Account.UserID] = player;
            }
            return player;
        }

        private MSG_GP_Desk_UserData DeskUser(RoomUser user)
        {
            MSG_GP_Desk_UserData data = new MSG_GP_Desk_UserData();
            data.userId = user.Account.UserID;
            data.i64Money = Money(user);
            data.logoID = (int)user.Account.LogoID;
            data.memberValue = user.Account.MemberValue;
            data.szName = TcpStandIn.Field(user.Account.NickName ?? "", 64);
            return data;
        }
    }
}
