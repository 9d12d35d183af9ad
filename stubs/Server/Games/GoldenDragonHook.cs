// Stand-in for the game's servers: GoldenDragon's table (GoldenDragon.GameLogicTable), a 5x3 line
// slot with a double-up. The station (GS_WAIT_ARGEE) gives the six base stakes, the multiple limits,
// 25 lines and the three ponds. A spin (82: base stake index, multiple, lines 1..25) costs base x
// multiple x lines outside free games and is answered 62 with 15 symbols 1..9 (index row * 5 +
// column); the pay rules are the game's (NoteControl): the golden dragon (9) stands for any symbol
// but the coin (7) and the golden phoenix (8), five dragons on a line win 1000 times the line stake,
// three phoenixes win 10 free games. A line (iLine, the 25 patterns below) whose first 3..5 symbols
// from the left are one symbol pays its odds x (count - 2) x base x multiple. The win waits for the
// double-up: each guess (92: 0 small, 1 big, 2 middle) draws a card 1..13 (small below 7, middle 7,
// big above) answered 72: a right guess doubles the win (middle: 6 times), a wrong one loses it; the
// win left is paid at the next spin or on leaving. lUserMoney is the money before the new win: the
// client adds it. The ponds grow by 1% of each stake (83 to the desk). Random is the table's dice.
using System;
using System.Collections.Generic;
using GoldenDragon;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class GoldenDragonHook : GameHook
    {
        public override string GameName
        {
            get { return "GoldenDragon"; }
        }

        private class Player
        {
            public long Win;
            public int FreeGames;
            public int DiFen;
            public int Multiple;
            public int Lines;
            public readonly int[] Cards = new int[10];
        }

        private const int Coin = 7;
        private const int Phoenix = 8;
        private const int Dragon = 9;
        private static readonly int[] DiFen = { 1, 2, 5, 10, 20, 50 };
        private const int MinMultiple = 1;
        private const int MaxMultiple = 10;
        private static readonly int[] Odds = { 0, 2, 3, 4, 5, 8, 10, 15, 0, 0 };
        private static readonly int[] DragonOdds = { 0, 0, 0, 50, 200, 1000 };
        private static readonly int[][] Patterns = {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 },
            new[] { 2, 1, 0, 1, 2 }, new[] { 0, 0, 1, 0, 0 }, new[] { 2, 2, 1, 2, 2 }, new[] { 1, 2, 2, 2, 1 },
            new[] { 1, 0, 0, 0, 1 }, new[] { 1, 0, 1, 0, 1 }, new[] { 1, 2, 1, 2, 1 }, new[] { 0, 1, 0, 1, 0 },
            new[] { 2, 1, 2, 1, 2 }, new[] { 1, 1, 0, 1, 1 }, new[] { 1, 1, 2, 1, 1 }, new[] { 0, 1, 1, 1, 0 },
            new[] { 2, 1, 1, 1, 2 }, new[] { 0, 2, 0, 2, 0 }, new[] { 2, 0, 2, 0, 2 }, new[] { 0, 0, 2, 0, 0 },
            new[] { 2, 2, 0, 2, 2 }, new[] { 0, 2, 2, 2, 0 }, new[] { 2, 0, 0, 0, 2 }, new[] { 1, 0, 2, 0, 1 },
            new[] { 1, 2, 0, 2, 1 } };

        public Random Random = new Random();
        private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
        private readonly long[] ponds = { 100000, 50000, 10000 };

        public override byte Station(RoomUser user)
        {
            return (byte)GameState.GS_WAIT_ARGEE;
        }

        public override byte[] StationData(RoomUser user)
        {
            CMD_S_GameStation station = new CMD_S_GameStation();
            station.byGameStation = (byte)GameState.GS_WAIT_ARGEE;
            station.iLineCount = Patterns.Length;
            station.i64UserMoney = Money(user);
            station.i64Pond = (long[])ponds.Clone();
            station.iDiFen = (int[])DiFen.Clone();
            station.iMinMultiple = MinMultiple;
            station.iMaxMultiple = MaxMultiple;
            return HNNetToolKit.Instance.StructToBytes(station);
        }

        /// <summary>The win left waiting for the double-up is paid when the player leaves the table.</summary>
        public override void OnUp(RoomUser user)
        {
            Collect(user, Of(user));
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            switch (package.AssID)
            {
                case ProtocolID.ASS_C_START_ROLL:
                    Spin(user, (CMD_C_StartRoll)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_StartRoll)));
                    break;
                case ProtocolID.ASS_C_DAXIAO_RESULT:
                    Guess(user, (CMD_C_DaXiaoStart)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_DaXiaoStart)));
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        /// <summary>82: a stake out of the table's limits, or more than the money, gets no spin.</summary>
        private void Spin(RoomUser user, CMD_C_StartRoll roll)
        {
            Player player = Of(user);
            Collect(user, player);
            bool free = player.FreeGames > 0;
            if (free)
            {
                player.FreeGames--;
            }
            else
            {
                if (roll.byDeposit < 0 || roll.byDeposit >= DiFen.Length || roll.byBeiShu < MinMultiple || roll.byBeiShu > MaxMultiple
                    || roll.byLines < 1 || roll.byLines > Patterns.Length)
                {
                    return;
                }
                player.DiFen = DiFen[roll.byDeposit];
                player.Multiple = roll.byBeiShu;
                player.Lines = roll.byLines;
                long stake = (long)player.DiFen * player.Multiple * player.Lines;
                if (!Pay(user, -stake))
                {
                    return;
                }
                for (int i = 0; i < ponds.Length; i++)
                {
                    ponds[i] += stake / 100;
                }
            }
            CMD_S_TypeScroll result = new CMD_S_TypeScroll();
            result.iTypeImgid = new int[15];
            result.iLine = new int[25];
            for (int i = 0; i < 15; i++)
            {
                result.iTypeImgid[i] = 1 + Random.Next(Dragon);
            }
            long lineStake = (long)player.DiFen * player.Multiple;
            long win = 0;
            for (int line = 0; line < player.Lines; line++)
            {
                long pay = LinePay(result.iTypeImgid, Patterns[line]) * lineStake;
                if (pay > 0)
                {
                    result.iLine[line] = 1;
                    win += pay;
                }
            }
            int phoenixes = Array.FindAll(result.iTypeImgid, s => s == Phoenix).Length;
            if (phoenixes >= 3)
            {
                player.FreeGames += 10;
            }
            player.Win = win;
            result.iWinMoney = (int)win;
            result.iFreeGames = player.FreeGames;
            result.lUserMoney = Money(user);
            Send(user, ProtocolID.ASS_S_ROLL_RESULT, result);
            SendToDesk(user.Desk, ProtocolID.ASS_S_UPDATE_POND, new CMD_S_Pond { i64Pond = (long[])ponds.Clone() });
        }

        /// <summary>The odds of a line: its first symbol (a dragon takes the next one's place) repeated 3..5 times from the left.</summary>
        private static int LinePay(int[] board, int[] pattern)
        {
            int symbol = Dragon;
            int count = 0;
            for (int column = 0; column < 5; column++)
            {
                int s = board[pattern[column] * 5 + column];
                if (s == Phoenix)
                {
                    break;
                }
                if (symbol == Dragon && s != Dragon && !(count > 0 && s == Coin))
                {
                    symbol = s;
                }
                if (s != symbol && !(s == Dragon && symbol != Coin))
                {
                    break;
                }
                count++;
            }
            if (count < 3)
            {
                return 0;
            }
            return symbol == Dragon ? DragonOdds[count] : Odds[symbol] * (count - 2);
        }

        /// <summary>92: a guess on the waiting win; none waiting, no card.</summary>
        private void Guess(RoomUser user, CMD_C_DaXiaoStart guess)
        {
            Player player = Of(user);
            if (player.Win <= 0 || guess.iMaxOrOther < 0 || guess.iMaxOrOther > 2)
            {
                return;
            }
            int card = Random.Next(13);
            int rank = card + 1;
            int drawn = rank < 7 ? 0 : rank > 7 ? 1 : 2;
            player.Win = drawn == guess.iMaxOrOther ? player.Win * (drawn == 2 ? 6 : 2) : 0;
            Array.Copy(player.Cards, 0, player.Cards, 1, player.Cards.Length - 1);
            player.Cards[0] = rank;
            CMD_S_DaXioRelult result = new CMD_S_DaXioRelult();
            result.iCard = card;
            result.iCardRecord = (int[])player.Cards.Clone();
            result.iWinMoney = player.Win;
            Send(user, ProtocolID.ASS_S_SMALLGAME_RESULT, result);
        }

        private void Collect(RoomUser user, Player player)
        {
            if (player.Win > 0)
            {
                Pay(user, player.Win);
                player.Win = 0;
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
    }
}
