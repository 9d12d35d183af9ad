// Stand-in for the game's servers: WaterMargin's table (WaterMargin.GameLogicTable), a 5x3 line slot
// with a double-up. Station (GS_WAIT_ARGEE): GameStation_Base (no admin, money, least stake a line,
// 9 lines). 81 raises (bUp 1) or lowers the stake a line in steps of the least stake, wrapping in
// 1..10 times it, and answers 61 (the new stake, the money); 93 sets it (a stake in that range).
// 82 pays stake x 9 and draws 15 icons (0..8, row-major, 5 wide); each line pays stake x odds for
// three or more alike from the left; the answer is 62 (money, win, icons). A win is held until it
// is taken (85, paid, answered 65) or doubled: 84 answers 64 with the last ten dice; a guess 86
// (0 small, 1 big, 2 middle) on two dice (2..6 small, 7 middle, 8..12 big) answers 66 with the
// total (iCard), the record and the win (doubled, four times on middle, 0 lost: the round ends).
// Mary (83) and the admin requests (87..89) are not the user's: no answer.
using System;
using System.Collections.Generic;
using Sockets;
using Tools;
using WaterMargin;

namespace ServerStandIn
{
    public class WaterMarginHook : GameHook
    {
        public override string GameName
        {
            get { return "WaterMargin"; }
        }

        private const int Lines = 9;
        private const int Columns = 5;
        private const int Icons = 9;
        /// <summary>Odds of icons 0..8 for 3, 4 and 5 alike.</summary>
        private static readonly int[][] Odds =
        {
            new[] { 2, 5, 10 }, new[] { 3, 10, 15 }, new[] { 5, 15, 25 }, new[] { 7, 20, 50 }, new[] { 10, 30, 70 },
            new[] { 15, 40, 100 }, new[] { 20, 80, 200 }, new[] { 25, 100, 400 }, new[] { 50, 200, 1000 },
        };
        private static readonly int[][] LineRows =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 },
            new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 }, new[] { 0, 0, 1, 2, 2 },
            new[] { 2, 2, 1, 0, 0 }, new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 },
        };

        /// <summary>A user's stake a line, the win not yet taken and the dice record.</summary>
        public class Table
        {
            public int Stake;
            public long Win;
            public readonly List<int> Record = new List<int>();
        }

        /// <summary>The draw of icons and dice (a test may seed it).</summary>
        public Random Draw = new Random();
        public readonly Dictionary<int, Table> Tables = new Dictionary<int, Table>();

        private int LeastStake
        {
            get { return Math.Max(1, Room.BasePoint); }
        }

        public override byte Station(RoomUser user)
        {
            return (byte)GameState.GS_WAIT_ARGEE;
        }

        public override byte[] StationData(RoomUser user)
        {
            Mine(user).Stake = LeastStake;
            return HNNetToolKit.Instance.StructToBytes(new GameStation_Base { bIsAdministrator = 0, i64UserMoney = Money(user), iBetMin = LeastStake, iLineCount = Lines });
        }

        private Table Mine(RoomUser user)
        {
            Table table;
            if (!Tables.TryGetValue(user.Account.UserID, out table))
            {
                table = new Table { Stake = LeastStake };
                Tables[user.Account.UserID] = table;
            }
            return table;
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            Table table = Mine(user);
            byte[] data = package.GetData();
            switch (package.AssID)
            {
                case ProtocolID.ASS_C_ADD_NOTE:
                    CMD_S_AddScore add = (CMD_S_AddScore)HNNetToolKit.Instance.BytesToStruct(data, typeof(CMD_S_AddScore));
                    if (table.Win != 0)
                    {
                        return;
                    }
                    int steps = table.Stake / LeastStake + (add.bUp != 0 ? 1 : -1);
                    table.Stake = (steps > 10 ? 1 : steps < 1 ? 10 : steps) * LeastStake;
                    Send(user, ProtocolID.ASS_S_ADD_NOTE_RESULT, new CMD_S_AddScore { bUp = add.bUp, iAddScore = table.Stake, iUserScore = Money(user) });
                    break;
                case ProtocolID.ASS_CS_SYNC_GAMEDATA:
                    CMD_CS_SyncGameData sync = (CMD_CS_SyncGameData)HNNetToolKit.Instance.BytesToStruct(data, typeof(CMD_CS_SyncGameData));
                    if (table.Win == 0 && sync.BetBaseNum >= LeastStake && sync.BetBaseNum <= 10 * LeastStake && sync.BetBaseNum % LeastStake == 0)
                    {
                        table.Stake = sync.BetBaseNum;
                    }
                    break;
                case ProtocolID.ASS_C_START_ROLL:
                    if (table.Win == 0 && Pay(user, -(long)table.Stake * Lines))
                    {
                        Spin(user, table);
                    }
                    break;
                case ProtocolID.ASS_C_GET_SCORE:
                    if (table.Win > 0)
                    {
                        long win = table.Win;
                        table.Win = 0;
                        Pay(user, win);
                        Send(user, ProtocolID.ASS_S_GETSCORE_RESULT, new CMD_S_WinScore { iWinScore = win, i64UserMoney = Money(user) });
                    }
                    break;
                case ProtocolID.ASS_C_GET_BIBEI:
                    if (table.Win > 0)
                    {
                        Send(user, ProtocolID.SUB_S_GETBIBEI_RESULT, new CMD_S_BiBeiData { iBiBeiData = Record(table) });
                    }
                    break;
                case ProtocolID.ASS_C_BIBEI:
                    CMD_C_DaXiaoStart guess = (CMD_C_DaXiaoStart)HNNetToolKit.Instance.BytesToStruct(data, typeof(CMD_C_DaXiaoStart));
                    if (table.Win > 0 && guess.iMaxOrOther >= 0 && guess.iMaxOrOther <= 2)
                    {
                        Guess(user, table, guess.iMaxOrOther);
                    }
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Spin(RoomUser user, Table table)
        {
            int[] grid = new int[Columns * 3];
            for (int i = 0; i < grid.Length; i++)
            {
                grid[i] = Draw.Next(Icons);
            }
            long win = 0;
            foreach (int[] rows in LineRows)
            {
                int icon = grid[rows[0] * Columns];
                int count = 1;
                while (count < Columns && grid[rows[count] * Columns + count] == icon)
                {
                    count++;
                }
                if (count >= 3)
                {
                    win += (long)table.Stake * Odds[icon][count - 3];
                }
            }
            table.Win = win;
            Send(user, ProtocolID.ASS_S_ROLL_RESULT, new CMD_S_TypeScroll { iUserScore = Money(user), iWinScore = win, iTypeImgid = grid });
        }

        private void Guess(RoomUser user, Table table, int guess)
        {
            int dice = Draw.Next(1, 7) + Draw.Next(1, 7);
            int side = dice < 7 ? 0 : dice > 7 ? 1 : 2;
            table.Record.Add(dice);
            if (table.Record.Count > 10)
            {
                table.Record.RemoveAt(0);
            }
            table.Win = side != guess ? 0 : side == 2 ? table.Win * 4 : table.Win * 2;
            Send(user, ProtocolID.ASS_S_BIBEI_RESULT, new CMD_S_DaXioRelult { iCard = dice, iCardRecord = Record(table), iWinMoney = table.Win });
        }

        private static int[] Record(Table table)
        {
            int[] record = new int[10];
            for (int i = 0; i < table.Record.Count; i++)
            {
                record[i] = table.Record[i];
            }
            return record;
        }
    }
}
