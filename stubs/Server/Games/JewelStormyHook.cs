// Stand-in for the game's servers: JewelStormy's table (JewelStormy.GameLogicTable), a gem board of
// 6x6 (index row*6+col, row 5 lowest) over a wall; the gems are JewelType 2..16 (five kinds a level),
// 1 is a drill. A start (1 C_S_GameStart) costs lines x line stake and is answered 102 GameBegin_Data
// (the board, the waiting gem of each column in fill row 6). After each animation the client asks for
// the next step (2): the groups of four or more of one kind side by side (104 each, paying
// stake x (size - 3) x the kind's rank / 10) and the drills on the lowest row (103: each breaks one
// piece of the wall), then 105; after the explosions 106 gives the supply the columns are filled
// from (the gems above close down, then the waiting gem, then the supply from row 5 up: the client's
// own order); after the fill the board is checked again; a board without groups or drills ends the
// round (107). A broken wall raises the level; level 4 is the treasure search (3 C_S_Search: 112 with
// the chest's money, paid, then 116); after level 5 the game starts over (108).
using System;
using System.Collections.Generic;
using JewelStormy;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class JewelStormyHook : GameHook
    {
        public override string GameName
        {
            get { return "JewelStormy"; }
        }

        private const int Cols = 6;
        private const int Rows = 6;
        private const int Drill = (int)JewelType.G_ZUAN_TOU;
        private const int BetMin = 10;
        private const int BetMax = 200;
        private const int BetOnce = 10;
        private const int Walls = 2;

        private class Game
        {
            public int Level = 1;
            public int Stake;
            public long GameMoney;
            public int[] Board = new int[Rows * Cols];
            public int[] Waiting = new int[Cols];
            public int[] Supply = new int[7 * Cols];
            public byte[] Wall = new byte[Cols];
            public bool Cleared;
            public bool Playing;
            public int[] Treasure = new int[5];
        }

        private readonly Random random = new Random();
        private readonly Dictionary<int, Game> games = new Dictionary<int, Game>();

        public override byte Station(RoomUser user)
        {
            return 1;
        }

        public override byte[] StationData(RoomUser user)
        {
            Game game = Of(user);
            S_C_GameStation station = new S_C_GameStation();
            station.iBetMin = BetMin;
            station.iBetMax = BetMax;
            station.iOnce = BetOnce;
            station.iLineCount = 5;
            station.iLineMoney = BetMin;
            station.i64GameMoney = game.GameMoney;
            station.i64UserMoney = Money(user);
            return HNNetToolKit.Instance.StructToBytes(station);
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            Game game = Of(user);
            if (package.AssID == ProtocolID.C_S_GAME_START)
            {
                C_S_GameStart start = (C_S_GameStart)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(C_S_GameStart));
                if (game.Playing || game.Level == 4 || start.iLineCount < 1 || start.iLineCount > 5 || start.iLineMoney < BetMin
                    || start.iLineMoney > BetMax || start.iLineMoney % BetOnce != 0 || !Pay(user, -(long)start.iLineCount * start.iLineMoney))
                {
                    return;
                }
                game.Stake = start.iLineCount * start.iLineMoney;
                game.Playing = true;
                game.Cleared = false;
                for (int i = 0; i < game.Board.Length; i++)
                {
                    game.Board[i] = Gem(game);
                }
                for (int col = 0; col < Cols; col++)
                {
                    game.Waiting[col] = Gem(game);
                }
                GameBegin_Data begin = new GameBegin_Data();
                begin.byGameLevel = (byte)game.Level;
                begin.iGemArraryData = (int[])game.Board.Clone();
                begin.iFillGemArrayData = new int[7 * Cols];
                Array.Copy(game.Waiting, 0, begin.iFillGemArrayData, Rows * Cols, Cols);
                begin.iGameMoney = (int)game.GameMoney;
                begin.i64UserMoney = Money(user);
                Send(user, ProtocolID.S_C_GAME_BEGIN, begin);
            }
            else if (package.AssID == ProtocolID.C_S_NEXT_OPERATION && game.Playing)
            {
                if (game.Cleared)
                {
                    Fill(user, game);
                }
                else if (!Clear(user, game))
                {
                    End(user, game);
                }
            }
            else if (package.AssID == ProtocolID.C_S_SEARCH && game.Level == 4)
            {
                C_S_Search search = (C_S_Search)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(C_S_Search));
                if (search.iIndex < 0 || search.iIndex >= game.Treasure.Length)
                {
                    return;
                }
                Pay(user, game.Treasure[search.iIndex]);
                game.GameMoney += game.Treasure[search.iIndex];
                game.Level = 5;
                S_C_FindResult find = new S_C_FindResult();
                find.iResult = search.iIndex;
                find.i64GameMoney = game.GameMoney;
                Send(user, ProtocolID.S_C_FIND_RESULT, find);
                S_C_GameOver over = new S_C_GameOver();
                over.i64GameMoney = game.GameMoney;
                over.i64UserMoney = Money(user);
                Send(user, ProtocolID.S_C_GAME_OVER, over);
            }
            else
            {
                base.OnGameMessage(user, package);
            }
        }

        private Game Of(RoomUser user)
        {
            Game game;
            if (!games.TryGetValue(user.Account.UserID, out game))
            {
                game = new Game();
                NewWall(game);
                games[user.Account.UserID] = game;
            }
            return game;
        }

        private void NewWall(Game game)
        {
            for (int i = 0; i < Cols; i++)
            {
                game.Wall[i] = (byte)(i < Walls ? 1 : 0);
            }
        }

        /// <summary>A gem of the level's five kinds, now and then a drill.</summary>
        private int Gem(Game game)
        {
            if (random.Next(15) == 0)
            {
                return Drill;
            }
            return 2 + (game.Level - 1) % 3 * 5 + random.Next(5);
        }

        /// <summary>Sends the groups and the drills on the lowest row to clear, then 105; false when there are none.</summary>
        private bool Clear(RoomUser user, Game game)
        {
            bool any = false;
            bool[] seen = new bool[game.Board.Length];
            for (int start = 0; start < game.Board.Length; start++)
            {
                if (seen[start] || game.Board[start] == Drill)
                {
                    continue;
                }
                List<int> group = new List<int> { start };
                seen[start] = true;
                for (int i = 0; i < group.Count; i++)
                {
                    int cell = group[i], row = cell / Cols, col = cell % Cols;
                    foreach (int next in new[] { row > 0 ? cell - Cols : -1, row < Rows - 1 ? cell + Cols : -1, col > 0 ? cell - 1 : -1, col < Cols - 1 ? cell + 1 : -1 })
                    {
                        if (next >= 0 && !seen[next] && game.Board[next] == game.Board[start])
                        {
                            seen[next] = true;
                            group.Add(next);
                        }
                    }
                }
                if (group.Count < 4)
                {
                    continue;
                }
                S_C_ClearConnectedJewel clear = new S_C_ClearConnectedJewel();
                clear.byGemKind = (byte)game.Board[start];
                clear.iLineMoney = game.Stake * (group.Count - 3) * (1 + (game.Board[start] - 2) % 5) / 10;
                clear.iClearCount = group.Count;
                clear.byClearIndex = new byte[Rows * Cols];
                for (int i = 0; i < group.Count; i++)
                {
                    clear.byClearIndex[i] = (byte)group[i];
                }
                foreach (int cell in group)
                {
                    game.Board[cell] = 0;
                }
                Pay(user, clear.iLineMoney);
                game.GameMoney += clear.iLineMoney;
                Send(user, ProtocolID.S_C_CLEAR_CONNECTED, clear);
                any = true;
            }
            for (int cell = (Rows - 1) * Cols; cell < Rows * Cols; cell++)
            {
                if (game.Board[cell] == Drill)
                {
                    game.Board[cell] = 0;
                    int piece = Array.IndexOf(game.Wall, (byte)1);
                    if (piece >= 0)
                    {
                        game.Wall[piece] = 0;
                    }
                    S_C_ClearDrill drill = new S_C_ClearDrill();
                    drill.iDrillPosition = cell;
                    drill.byWallInfoData = (byte[])game.Wall.Clone();
                    Send(user, ProtocolID.S_C_CLEAR_DRILL, drill);
                    any = true;
                }
            }
            if (any)
            {
                game.Cleared = true;
                Send(user, ProtocolID.S_C_START_CLEAR, new byte[0]);
            }
            return any;
        }

        /// <summary>Sends a new supply and fills the columns from it as the client does (DropControl.FillOneLineTask).</summary>
        private void Fill(RoomUser user, Game game)
        {
            for (int i = 0; i < Rows * Cols; i++)
            {
                game.Supply[i] = Gem(game);
            }
            S_C_FillGems fill = new S_C_FillGems();
            fill.iFillGemArrayData = (int[])game.Supply.Clone();
            for (int col = 0; col < Cols; col++)
            {
                Queue<int> from = new Queue<int>();
                for (int row = Rows - 1; row >= 0; row--)
                {
                    if (game.Board[row * Cols + col] != 0)
                    {
                        from.Enqueue(game.Board[row * Cols + col]);
                    }
                }
                bool waitingUsed = from.Count < Rows;
                if (waitingUsed)
                {
                    from.Enqueue(game.Waiting[col]);
                }
                int supplyRow = Rows - 1;
                for (int row = Rows - 1; row >= 0; row--)
                {
                    if (from.Count == 0)
                    {
                        from.Enqueue(game.Supply[supplyRow-- * Cols + col]);
                    }
                    game.Board[row * Cols + col] = from.Dequeue();
                }
                if (waitingUsed)
                {
                    game.Waiting[col] = game.Supply[supplyRow * Cols + col];
                }
            }
            game.Cleared = false;
            Send(user, ProtocolID.S_C_FILL_GEMS, fill);
        }

        /// <summary>Ends the round: a broken wall raises the level (4 brings the chests, past 5 the game starts over).</summary>
        private void End(RoomUser user, Game game)
        {
            game.Playing = false;
            if (Array.IndexOf(game.Wall, (byte)1) < 0)
            {
                NewWall(game);
                if (game.Level == 5)
                {
                    game.Level = 1;
                    GameFinish_Data finish = new GameFinish_Data();
                    finish.byGameLevel = 1;
                    finish.iGemArraryData = new int[Rows * Cols];
                    finish.iFillGemArrayData = new int[7 * Cols];
                    finish.iGameMoney = (int)game.GameMoney;
                    finish.i64UserMoney = Money(user);
                    game.GameMoney = 0;
                    Send(user, ProtocolID.S_C_GAME_FINISH, finish);
                    return;
                }
                game.Level++;
            }
            S_C_GameEnd end = new S_C_GameEnd();
            end.byCheckLevel = (byte)game.Level;
            end.i64GameMoney = game.GameMoney;
            end.i64UserMoney = Money(user);
            end.iTreasureMoney = new int[5];
            if (game.Level == 4)
            {
                for (int i = 0; i < 5; i++)
                {
                    game.Treasure[i] = game.Stake * (1 + random.Next(10));
                }
                end.iTreasureMoney = (int[])game.Treasure.Clone();
            }
            Send(user, ProtocolID.S_C_GAME_END, end);
        }
    }
}
