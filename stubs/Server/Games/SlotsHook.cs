// Stand-in for the game's servers: Slots' table (Slots.GameLogicTable). The client keeps no bet or
// lines of its own, so they live here, one pair a user: 87 lines up (bUp 1) or down, wrapping in
// 1..9; 81 the next stake (wrapping); 88 all 9 lines; 89 one line at the least stake; 90 all lines
// at the most stake. The station and each of these answers (87 by 67, 81 by 61, 88 by 68, 89 by 69,
// 90 by 70) carry what the table then holds: CMD_C_MaxBet with the stake a line and the lines. 82
// spins: lines x stake is paid, a 5x3 grid of eight icons is drawn and each played line pays stake x
// odds for three or more alike from the left; the answer is 62 CMD_S_TypeScroll (money after the
// win, the win, freeCount 0). A spin the money does not cover is answered with no win and the money
// as it was. Random is the table's dice.
using System;
using System.Collections.Generic;
using Slots;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class SlotsHook : GameHook
    {
        public override string GameName
        {
            get { return "Slots"; }
        }

        public const int MaxLines = 9;
        private const int Columns = 5;
        private const int Icons = 8;
        private static readonly int[] Stakes = { 1, 2, 5, 10, 20, 50, 100 };
        /// <summary>Odds of icons 0..7 for 3, 4 and 5 alike.</summary>
        private static readonly int[][] Odds =
        {
            new[] { 2, 5, 10 }, new[] { 3, 8, 15 }, new[] { 4, 10, 20 }, new[] { 5, 15, 30 },
            new[] { 8, 20, 50 }, new[] { 10, 30, 80 }, new[] { 15, 50, 150 }, new[] { 25, 100, 500 },
        };
        /// <summary>The row of each column on the 9 lines.</summary>
        private static readonly int[][] LineRows =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 },
            new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 }, new[] { 0, 0, 1, 2, 2 },
            new[] { 2, 2, 1, 0, 0 }, new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 },
        };

        /// <summary>A user's lines and stake index, and the spins played with the last one's win.</summary>
        public class Bet
        {
            public int Lines = 1;
            public int Stake;
            public int Spins;
            public long Won;
        }

        public Random Random = new Random();
        /// <summary>Each user's bet, by user id.</summary>
        public readonly Dictionary<int, Bet> Bets = new Dictionary<int, Bet>();

        private int BaseStake
        {
            get { return Math.Max(1, Room.BasePoint); }
        }

        public override byte[] StationData(RoomUser user)
        {
            return HNNetToolKit.Instance.StructToBytes(Held(Mine(user)));
        }

        private Bet Mine(RoomUser user)
        {
            Bet bet;
            if (!Bets.TryGetValue(user.Account.UserID, out bet))
            {
                bet = new Bet();
                Bets[user.Account.UserID] = bet;
            }
            return bet;
        }

        /// <summary>What the table holds of the bet: the stake a line and the lines.</summary>
        private CMD_C_MaxBet Held(Bet bet)
        {
            return new CMD_C_MaxBet { iBetMoney = Stakes[bet.Stake] * BaseStake, iLineCount = bet.Lines };
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            Bet bet = Mine(user);
            switch (package.AssID)
            {
                case 87:
                    CMD_C_SelectLine select = (CMD_C_SelectLine)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_SelectLine));
                    bet.Lines = select.bUp != 0 ? bet.Lines % MaxLines + 1 : (bet.Lines + MaxLines - 2) % MaxLines + 1;
                    Send(user, 67, Held(bet));
                    break;
                case 81:
                    bet.Stake = (bet.Stake + 1) % Stakes.Length;
                    Send(user, 61, Held(bet));
                    break;
                case 88:
                    bet.Lines = MaxLines;
                    Send(user, 68, Held(bet));
                    break;
                case 89:
                    bet.Lines = 1;
                    bet.Stake = 0;
                    Send(user, 69, Held(bet));
                    break;
                case 90:
                    bet.Lines = MaxLines;
                    bet.Stake = Stakes.Length - 1;
                    Send(user, 70, Held(bet));
                    break;
                case 82:
                    Spin(user, bet);
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Spin(RoomUser user, Bet bet)
        {
            long stake = (long)Stakes[bet.Stake] * BaseStake;
            long win = 0;
            if (Pay(user, -stake * bet.Lines))
            {
                int[] grid = new int[Columns * 3];
                for (int i = 0; i < grid.Length; i++)
                {
                    grid[i] = Random.Next(Icons);
                }
                for (int line = 0; line < bet.Lines; line++)
                {
                    int icon = grid[LineRows[line][0] * Columns];
                    int count = 1;
                    while (count < Columns && grid[LineRows[line][count] * Columns + count] == icon)
                    {
                        count++;
                    }
                    if (count >= 3)
                    {
                        win += stake * Odds[icon][count - 3];
                    }
                }
                Pay(user, win);
                bet.Spins++;
                bet.Won = win;
            }
            Send(user, 62, new CMD_S_TypeScroll { i64UserMoney = Money(user), iWinScore = (int)win, freeCount = 0 });
        }
    }
}
