// Stand-in for the game's servers: JMGame's table (JMGame.GameLogicTable), a jewel maze: an 8x8 board
// (index row*8+col) of the five jewels (GameConfig.JewelsType 0..4), a bet on each.
// The station (GS_WAIT_ARGEE) gives the odds (Kind_Odds: six a jewel, in hundredths, by group size
// 4, 5, 6, 7, 8, 9 and more), the player's bets and money. 52 C_S_Game_Note moves the bet of one jewel
// (NoteType 0..4) or of all (5, GameConfig.JewelsType.TotalBet) one level up or down (Levels) and is
// echoed with the bets. 51 C_S_Game_Begin starts a round: it costs the bets' sum and is answered
// 53 with a fresh board (iGameState 1). Each group of four or more of one jewel (side by side) is
// numbered in nJewelsRemovePos and pays bet x odds (nWinMoney[group]). The client plays them out and
// sends 51 again: the groups go, the columns close toward row 0 and new jewels fill the rest (53,
// iGameState 2), until a board holds no group; that last answer carries the round's win (iWinMoney),
// which is paid then. i64GameMoney is the money before that win: the client adds the win itself.
// Random is the table's dice.
using System;
using System.Collections.Generic;
using JMGame;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class JMGameHook : GameHook
    {
        public override string GameName
        {
            get { return "JMGame"; }
        }

        private const int Size = 8;
        private const int Kinds = 5;
        private const int MinGroup = 4;
        private static readonly int[] Levels = { 10, 20, 50, 100, 200, 500, 1000 };
        private static readonly int[] Odds = {
            50, 100, 200, 200, 500, 1000,
            60, 120, 250, 250, 600, 1200,
            80, 150, 300, 300, 800, 1500,
            100, 200, 400, 400, 1000, 2000,
            150, 300, 500, 500, 1500, 3000 };

        private class Round
        {
            public byte[] Board;
            public byte[] Groups;
            public int[] Notes;
            public long Win;
        }

        public Random Random = new Random();
        private readonly Dictionary<int, int[]> notes = new Dictionary<int, int[]>();
        private readonly Dictionary<int, Round> rounds = new Dictionary<int, Round>();

        public override byte Station(RoomUser user)
        {
            return (byte)GameState.GS_WAIT_ARGEE;
        }

        public override byte[] StationData(RoomUser user)
        {
            S_C_Game_Config config = new S_C_Game_Config();
            config.iGameState = (int)GameState.GS_WAIT_ARGEE;
            config.Kind_Odds = (int[])Odds.Clone();
            config.nKindNote = (int[])Notes(user).Clone();
            config.i64GameMoney = Money(user);
            return HNNetToolKit.Instance.StructToBytes(config);
        }

        /// <summary>A player leaving in the middle of a round gets what is left of it played out and paid.</summary>
        public override void OnUp(RoomUser user)
        {
            Round round;
            if (rounds.TryGetValue(user.Account.UserID, out round))
            {
                for (int count = Next(round); count > 0; count = Next(round))
                {
                    for (int group = 1; group <= count; group++)
                    {
                        round.Win += GroupWin(round, group);
                    }
                }
                Pay(user, round.Win);
                rounds.Remove(user.Account.UserID);
            }
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (package.AssID == ProtocolID.ASS_S_ADD_Note)
            {
                C_S_Game_Note note = (C_S_Game_Note)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(C_S_Game_Note));
                int[] bets = Notes(user);
                for (int kind = 0; kind < Kinds; kind++)
                {
                    if (note.NoteType == kind || note.NoteType == (int)GameConfig.JewelsType.TotalBet)
                    {
                        int level = Array.IndexOf(Levels, bets[kind]) + (note.IsAdd == 1 ? 1 : -1);
                        bets[kind] = Levels[Math.Max(0, Math.Min(Levels.Length - 1, level))];
                    }
                }
                note.nKindNote = (int[])bets.Clone();
                Send(user, ProtocolID.ASS_S_ADD_Note, note);
                return;
            }
            if (package.AssID != ProtocolID.ASS_S_GAME_BEGIN)
            {
                base.OnGameMessage(user, package);
                return;
            }
            S_C_Game_Result result = new S_C_Game_Result();
            Round round;
            if (rounds.TryGetValue(user.Account.UserID, out round))
            {
                result.iGameState = 2;
                result.iRemoveIndex = Next(round);
            }
            else
            {
                C_S_Game_Begin begin = (C_S_Game_Begin)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(C_S_Game_Begin));
                long stake = 0;
                foreach (int bet in begin.nKindNote ?? new int[0])
                {
                    if (Array.IndexOf(Levels, bet) < 0)
                    {
                        return;
                    }
                    stake += bet;
                }
                if (stake == 0 || !Pay(user, -stake))
                {
                    return;
                }
                round = new Round();
                round.Notes = (int[])begin.nKindNote.Clone();
                round.Board = new byte[Size * Size];
                for (int i = 0; i < round.Board.Length; i++)
                {
                    round.Board[i] = (byte)Random.Next(Kinds);
                }
                rounds[user.Account.UserID] = round;
                result.iGameState = 1;
                result.iRemoveIndex = Find(round);
            }
            result.nJewelsType = (byte[])round.Board.Clone();
            result.nJewelsRemovePos = (byte[])round.Groups.Clone();
            result.nWinMoney = new int[22];
            for (int group = 1; group <= result.iRemoveIndex; group++)
            {
                result.nWinMoney[group] = GroupWin(round, group);
                round.Win += result.nWinMoney[group];
            }
            result.i64GameMoney = Money(user);
            if (result.iRemoveIndex == 0)
            {
                result.iWinMoney = (int)round.Win;
                Pay(user, round.Win);
                rounds.Remove(user.Account.UserID);
            }
            Send(user, ProtocolID.ASS_S_Game_Result, result);
        }

        private int[] Notes(RoomUser user)
        {
            int[] bets;
            if (!notes.TryGetValue(user.Account.UserID, out bets))
            {
                bets = new int[Kinds];
                for (int kind = 0; kind < Kinds; kind++)
                {
                    bets[kind] = Levels[0];
                }
                notes[user.Account.UserID] = bets;
            }
            return bets;
        }

        /// <summary>Numbers the groups of the board (1..n in Groups, 0 elsewhere); answers n.</summary>
        private int Find(Round round)
        {
            round.Groups = new byte[Size * Size];
            int count = 0;
            bool[] seen = new bool[Size * Size];
            for (int start = 0; start < seen.Length; start++)
            {
                if (seen[start])
                {
                    continue;
                }
                List<int> group = new List<int> { start };
                seen[start] = true;
                for (int i = 0; i < group.Count; i++)
                {
                    int cell = group[i], row = cell / Size, col = cell % Size;
                    foreach (int next in new[] { row > 0 ? cell - Size : -1, row < Size - 1 ? cell + Size : -1, col > 0 ? cell - 1 : -1, col < Size - 1 ? cell + 1 : -1 })
                    {
                        if (next >= 0 && !seen[next] && round.Board[next] == round.Board[start])
                        {
                            seen[next] = true;
                            group.Add(next);
                        }
                    }
                }
                if (group.Count >= MinGroup)
                {
                    count++;
                    foreach (int cell in group)
                    {
                        round.Groups[cell] = (byte)count;
                    }
                }
            }
            return count;
        }

        /// <summary>Takes the groups off, closes each column toward row 0, fills the rest anew; answers the new groups' count.</summary>
        private int Next(Round round)
        {
            for (int col = 0; col < Size; col++)
            {
                int to = 0;
                for (int row = 0; row < Size; row++)
                {
                    if (round.Groups[row * Size + col] == 0)
                    {
                        round.Board[to++ * Size + col] = round.Board[row * Size + col];
                    }
                }
                for (; to < Size; to++)
                {
                    round.Board[to * Size + col] = (byte)Random.Next(Kinds);
                }
            }
            return Find(round);
        }

        private int GroupWin(Round round, int group)
        {
            int size = 0, kind = 0;
            for (int cell = 0; cell < round.Groups.Length; cell++)
            {
                if (round.Groups[cell] == group)
                {
                    size++;
                    kind = round.Board[cell];
                }
            }
            return round.Notes[kind] * Odds[kind * 6 + Math.Min(size, MinGroup + 5) - MinGroup] / 100;
        }
    }
}
