// Stand-in for the game's servers: XSHZ's table (XSHZ.GameLogicTable), a cascading 5x3 line slot.
// Station: CMD_SC_GameStation (money, base bet iScore, byOdds = icons 0..9 x 3, 4, 5 in a line, then
// the free spins three scatters on a paid spin give). The grid is row-major 5 wide (index 5*row + col, row 0 on
// top) of the client's 12 icons: 0..9 pay, 10 is wild (stands for any paying icon), 11 is the
// scatter. 30 lines are paid left to right from three alike on (bet / 30) x odds.
// 55 (int: bet x 30; iScore..10 x iScore per line) pays the bet and draws a grid; 58 draws a free
// grid on the last bet while free spins are left; both answer 0x38. The cells of a win are removed
// (iRemoveImgid 255); 57 drops what is left in each column, fills from the top and answers 0x3b,
// until a grid has no win. Each step pays its own win (iWinMoney, lUserMoney = the money after it).
using System;
using System.Collections.Generic;
using Sockets;
using Tools;
using XSHZ;

namespace ServerStandIn
{
    public class XSHZHook : GameHook
    {
        public override string GameName
        {
            get { return "XSHZ"; }
        }

        private const int Columns = 5;
        private const int Rows = 3;
        private const int Lines = 30;
        private const int Wild = 10;
        private const int Scatter = 11;
        private const int Icons = 12;
        private const int FreeSpins = 10;
        /// <summary>Odds of icons 0..9 for 3, 4 and 5 alike.</summary>
        private static readonly int[] Odds =
        {
            2, 5, 10, 3, 6, 15, 4, 8, 20, 5, 10, 25, 6, 15, 30,
            8, 20, 40, 10, 25, 60, 15, 40, 100, 20, 60, 150, 30, 100, 300,
        };
        /// <summary>The row of each column on the 30 lines.</summary>
        private static readonly int[][] LineRows = MakeLines();

        private class Table
        {
            public int[] Grid;
            public bool[] Removed;
            public int Bet;
            public int Free;
        }

        /// <summary>The draw of icons (a test may set it).</summary>
        public Random Random = new Random();
        private readonly Dictionary<int, Table> tables = new Dictionary<int, Table>();

        private static int[][] MakeLines()
        {
            List<int[]> lines = new List<int[]>();
            for (int a = 0; a < Rows; a++)
            {
                for (int b = 0; b < Rows; b++)
                {
                    for (int c = 0; c < Rows && lines.Count < Lines; c++)
                    {
                        lines.Add(new[] { a, b, c, b, a });
                        if (lines.Count < Lines && (a != c || a != b))
                        {
                            lines.Add(new[] { a, b, c, c, c });
                        }
                    }
                }
            }
            return lines.GetRange(0, Lines).ToArray();
        }

        private int BaseBet
        {
            get { return Math.Max(1, Room.BasePoint); }
        }

        public override byte[] StationData(RoomUser user)
        {
            int[] odds = new int[31];
            Array.Copy(Odds, odds, Odds.Length);
            odds[30] = FreeSpins;
            return HNNetToolKit.Instance.StructToBytes(new CMD_SC_GameStation { i64UserMoney = Money(user), iScore = BaseBet, byOdds = odds });
        }

        public override void OnUp(RoomUser user)
        {
            tables.Remove(user.Account.UserID);
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            Table table;
            if (!tables.TryGetValue(user.Account.UserID, out table))
            {
                table = new Table();
                tables[user.Account.UserID] = table;
            }
            switch (package.AssID)
            {
                case GameProtocol.ASS_BE_GAME_BEGIN:
                    byte[] data = package.GetData();
                    int total = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
                    int perLine = total / Lines;
                    if (table.Free > 0 || total % Lines != 0 || perLine < BaseBet || perLine > 10 * BaseBet || perLine % BaseBet != 0 || !Pay(user, -total))
                    {
                        return;
                    }
                    table.Bet = perLine;
                    Spin(user, table, true);
                    break;
                case GameProtocol.ASS_BE_INTO_FREE:
                    if (table.Free <= 0)
                    {
                        return;
                    }
                    table.Free--;
                    Spin(user, table, false);
                    break;
                case GameProtocol.ASS_BE_CONTINUE_REMOVE:
                    if (table.Removed == null)
                    {
                        return;
                    }
                    Drop(table);
                    Send(user, GameProtocol.ASS_SC_CONTINUE_RESULT, Result(user, table, false));
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        /// <summary>Draws a grid; only a paid spin's scatters give free spins, so a run of free spins ends.</summary>
        private void Spin(RoomUser user, Table table, bool paid)
        {
            table.Grid = new int[Columns * Rows];
            for (int i = 0; i < table.Grid.Length; i++)
            {
                table.Grid[i] = Random.Next(Icons);
            }
            Send(user, GameProtocol.ASS_SC_ROLL_RESULT, Result(user, table, paid));
        }

        /// <summary>Drops the cells left in each column to the bottom and fills the top with new icons.</summary>
        private void Drop(Table table)
        {
            for (int col = 0; col < Columns; col++)
            {
                List<int> left = new List<int>();
                for (int row = 0; row < Rows; row++)
                {
                    if (!table.Removed[Columns * row + col])
                    {
                        left.Add(table.Grid[Columns * row + col]);
                    }
                }
                while (left.Count < Rows)
                {
                    left.Insert(0, Random.Next(Icons));
                }
                for (int row = 0; row < Rows; row++)
                {
                    table.Grid[Columns * row + col] = left[row];
                }
            }
        }

        /// <summary>Pays the grid's lines (and scatters on a paid spin's grid), marks the winning cells and builds the answer.</summary>
        private CMD_S_TypeScroll Result(RoomUser user, Table table, bool paid)
        {
            CMD_S_TypeScroll result = new CMD_S_TypeScroll
            {
                iTypeImgid = new byte[Columns * Rows], iRemoveImgid = new byte[Columns * Rows], iLine = new int[Lines],
            };
            bool[] removed = new bool[Columns * Rows];
            long win = 0;
            for (int line = 0; line < Lines; line++)
            {
                int icon = -1;
                int count = 0;
                for (int col = 0; col < Columns; col++)
                {
                    int cell = table.Grid[Columns * LineRows[line][col] + col];
                    if (cell == Scatter || (icon >= 0 && cell != icon && cell != Wild))
                    {
                        break;
                    }
                    if (icon < 0 && cell != Wild)
                    {
                        icon = cell;
                    }
                    count++;
                }
                if (count < 3 || icon < 0)
                {
                    continue;
                }
                result.iLine[line] = count;
                win += (long)table.Bet * Odds[icon * 3 + count - 3];
                for (int col = 0; col < count; col++)
                {
                    removed[Columns * LineRows[line][col] + col] = true;
                }
            }
            result.byIsFirstIntoFree = 0;
            if (paid && Array.FindAll(table.Grid, c => c == Scatter).Length >= 3)
            {
                result.byIsFirstIntoFree = 1;
                table.Free = FreeSpins;
            }
            for (int i = 0; i < table.Grid.Length; i++)
            {
                result.iTypeImgid[i] = (byte)table.Grid[i];
                result.iRemoveImgid[i] = (byte)(removed[i] ? 255 : 0);
            }
            table.Removed = win > 0 ? removed : null;
            Pay(user, win);
            result.iWinMoney = win;
            result.iFreeGames = table.Free;
            result.iPondType = win == 0 ? 0 : win >= 10L * table.Bet * Lines ? 2 : 1;
            result.lUserMoney = Money(user);
            return result;
        }
    }
}
