// Stand-in for the game's servers: Baccarat_New's table (Baccarat_New.BJL_GameLogicTable). One table a
// room, rounds on a timer: free (100), bet (101; bets 92 answered 93 to everyone seated, or 94 to
// the bettor), deal (102), settle (105). Areas 0 xian, 1 zhuang, 2 he, 3 xian pair, 4 zhuang pair;
// cards 0..2 xian, 3..5 zhuang (the left hand and total are xian's in BJL_PokerView), a card byte
// is suit * 16 + rank (1..13); history 0 xian, 1 zhuang, 2 he, -1 empty.
using System;
using System.Collections.Generic;
using Baccarat_New;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class Baccarat_NewHook : GameHook
    {
        public override string GameName
        {
            get { return "Baccarat_New"; }
        }

        private const int Areas = GameConstData.BetAreas;
        private static readonly int[] Chips = { 100, 500, 1000, 5000, 10000 };
        /// <summary>Seconds of free, bet, deal and settle.</summary>
        private static readonly int[] Times = { 3, 12, 9, 10 };
        private const int Decks = 8;

        private readonly Random random = new Random();
        private GameState state = GameState.GS_Free;
        private int left;
        private int round;
        private readonly List<byte> shoe = new List<byte>();
        private readonly List<int> history = new List<int>();
        private readonly long[] totals = new long[Areas];
        /// <summary>Each user's bets this round, by user id.</summary>
        private readonly Dictionary<int, long[]> bets = new Dictionary<int, long[]>();
        private Deing cards;
        private readonly Dictionary<int, SettleData> settled = new Dictionary<int, SettleData>();

        protected override void Init()
        {
            Shuffle();
            left = Times[0];
            Every(1, Tick);
        }

        public override byte Station(RoomUser user)
        {
            return (byte)state;
        }

        public override int WaitTime(RoomUser user)
        {
            return left;
        }

        public override byte[] StationData(RoomUser user)
        {
            ChipsNum chipNum = new ChipsNum { chipNum = (int[])Chips.Clone() };
            CountingTime countTime = new CountingTime { countTime = (int[])Times.Clone() };
            switch (state)
            {
                case GameState.GS_Bet:
                    return HNNetToolKit.Instance.StructToBytes(new GameStation_Bet
                    {
                        gameState = state, chipNum = chipNum, countTime = countTime, historyData = History(),
                        CurrentCountTime = left, betData = BetData(user), RemainCard = shoe.Count, RoundCount = round,
                        TotalCardCount = Decks * 52
                    });
                case GameState.GS_Deing:
                    return HNNetToolKit.Instance.StructToBytes(new GameStation_Deing
                    {
                        gameState = state, chipNum = chipNum, countTime = countTime, historyData = History(),
                        CurrentCountTime = left, betData = BetData(user), cardData = cards, RemainCard = shoe.Count,
                        RoundCount = round, TotalCardCount = Decks * 52
                    });
                case GameState.GS_Settle:
                    SettleData settle;
                    if (!settled.TryGetValue(user.Account.UserID, out settle))
                    {
                        settle = Settle(user, new long[Areas]);
                    }
                    return HNNetToolKit.Instance.StructToBytes(new GameStation_Settle
                    {
                        gameState = state, chipNum = chipNum, countTime = countTime, CurrentCountTime = left,
                        settleData = settle, isReconnect = 0, RemainCard = shoe.Count, RoundCount = round,
                        TotalCardCount = Decks * 52
                    });
                default:
                    return HNNetToolKit.Instance.StructToBytes(new GameStation_Free
                    {
                        gameState = state, chipNum = chipNum, countTime = countTime, historyData = History(),
                        CurrentCountTime = left, RemainCard = shoe.Count, RoundCount = round, TotalCardCount = Decks * 52
                    });
            }
        }

        /// <summary>92 UserBet: one chip of chipNum[chipType] on betArea, in the bet phase only.</summary>
        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (package.AssID != BJL_ProtocolID.C_S_XIA_ZHU)
            {
                base.OnGameMessage(user, package);
                return;
            }
            UserBet bet = (UserBet)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(UserBet));
            if (state != GameState.GS_Bet || !user.Seated || bet.betArea < 0 || bet.betArea >= Areas || bet.chipType < 0 || bet.chipType >= Chips.Length)
            {
                return;
            }
            long[] mine = Mine(user);
            int other = bet.betArea == 0 ? 1 : bet.betArea == 1 ? 0 : -1;
            int error = 0;
            if (other >= 0 && mine[other] > 0)
            {
                error = 4;
            }
            else if (!Pay(user, -Chips[bet.chipType]))
            {
                error = 3;
            }
            if (error != 0)
            {
                Send(user, BJL_ProtocolID.S_C_XIA_ZHU_ERROR, new UserBetError { ChouMaType = bet.chipType, NoteArea = bet.betArea, Error = error });
                return;
            }
            mine[bet.betArea] += Chips[bet.chipType];
            totals[bet.betArea] += Chips[bet.chipType];
            foreach (RoomUser one in Seated())
            {
                Send(one, BJL_ProtocolID.S_C_XIA_ZHU_RESULT, new UserBetResult
                {
                    logicNo = (byte)user.Seat, betMoney = Chips[bet.chipType], betArea = bet.betArea,
                    PlayerAreaTotalBet = (long[])mine.Clone(), AreaTotalBet = (long[])totals.Clone(), MyAreaBet = (long[])Mine(one).Clone()
                });
            }
        }

        private void Tick()
        {
            if (--left > 0)
            {
                return;
            }
            switch (state)
            {
                case GameState.GS_Free:
                    state = GameState.GS_Bet;
                    round++;
                    Array.Clear(totals, 0, Areas);
                    bets.Clear();
                    settled.Clear();
                    foreach (RoomUser one in Seated())
                    {
                        Send(one, BJL_ProtocolID.S_C_BETING, new Bet { byIsPromptXiaZhu = 0, RoundCount = round });
                    }
                    break;
                case GameState.GS_Bet:
                    state = GameState.GS_Deing;
                    Deal();
                    foreach (RoomUser one in Seated())
                    {
                        Send(one, BJL_ProtocolID.S_C_DEING, cards);
                    }
                    break;
                case GameState.GS_Deing:
                    state = GameState.GS_Settle;
                    Result();
                    break;
                default:
                    state = GameState.GS_Free;
                    foreach (RoomUser one in Seated())
                    {
                        Send(one, BJL_ProtocolID.S_C_FREE, new Free());
                    }
                    break;
            }
            left = Times[state == GameState.GS_Free ? 0 : state == GameState.GS_Bet ? 1 : state == GameState.GS_Deing ? 2 : 3];
        }

        private long[] Mine(RoomUser user)
        {
            long[] mine;
            if (!bets.TryGetValue(user.Account.UserID, out mine))
            {
                mine = new long[Areas];
                bets[user.Account.UserID] = mine;
            }
            return mine;
        }

        private BetData BetData(RoomUser user)
        {
            long[] mine = Mine(user);
            return new BetData { TotalBet = (long[])totals.Clone(), TotalPlayerBet = (long[])totals.Clone(), MyBet = (long[])mine.Clone() };
        }

        private int[] History()
        {
            int[] data = new int[GameConstData.MaxHistoryCount];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = i < history.Count ? history[i] : -1;
            }
            return data;
        }

        private void Shuffle()
        {
            shoe.Clear();
            for (int deck = 0; deck < Decks; deck++)
            {
                for (int suit = 0; suit < 4; suit++)
                {
                    for (int rank = 1; rank <= 13; rank++)
                    {
                        shoe.Add((byte)(suit * 16 + rank));
                    }
                }
            }
            for (int i = shoe.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                byte t = shoe[i];
                shoe[i] = shoe[j];
                shoe[j] = t;
            }
        }

        private byte Draw()
        {
            byte card = shoe[shoe.Count - 1];
            shoe.RemoveAt(shoe.Count - 1);
            return card;
        }

        private static int Point(byte card)
        {
            int rank = card & 15;
            return rank >= 10 ? 0 : rank;
        }

        /// <summary>The baccarat drawing rules: xian draws on 0-5; zhuang by its total and xian's third card.</summary>
        private void Deal()
        {
            if (shoe.Count < 6)
            {
                Shuffle();
            }
            byte[] points = new byte[6];
            points[0] = Draw();
            points[3] = Draw();
            points[1] = Draw();
            points[4] = Draw();
            int xian = (Point(points[0]) + Point(points[1])) % 10;
            int zhuang = (Point(points[3]) + Point(points[4])) % 10;
            if (xian < 8 && zhuang < 8)
            {
                int third = -1;
                if (xian <= 5)
                {
                    points[2] = Draw();
                    third = Point(points[2]);
                    xian = (xian + third) % 10;
                }
                bool draw = third < 0 ? zhuang <= 5
                    : zhuang <= 2 || (zhuang == 3 && third != 8) || (zhuang == 4 && third >= 2 && third <= 7)
                    || (zhuang == 5 && third >= 4 && third <= 7) || (zhuang == 6 && (third == 6 || third == 7));
                if (draw)
                {
                    points[5] = Draw();
                    zhuang = (zhuang + Point(points[5])) % 10;
                }
            }
            cards = new Deing
            {
                CardPoints = points,
                XianCardType = new[] { 0, xian, 0, 0 },
                ZhuangCardType = new[] { 0, zhuang, 0, 0 },
                RemainCardNum = shoe.Count
            };
        }

        /// <summary>Wins: xian 1:1, zhuang 1:0.95, he 1:8, pairs 1:11; xian and zhuang bets come back on he.</summary>
        private void Result()
        {
            int xian = cards.XianCardType[1];
            int zhuang = cards.ZhuangCardType[1];
            int[] win = new int[Areas];
            win[0] = xian > zhuang ? 1 : 0;
            win[1] = zhuang > xian ? 1 : 0;
            win[2] = xian == zhuang ? 1 : 0;
            win[3] = (cards.CardPoints[0] & 15) == (cards.CardPoints[1] & 15) ? 1 : 0;
            win[4] = (cards.CardPoints[3] & 15) == (cards.CardPoints[4] & 15) ? 1 : 0;
            history.Add(win[2] == 1 ? 2 : win[1] == 1 ? 1 : 0);
            if (history.Count > GameConstData.MaxHistoryCount)
            {
                history.RemoveAt(0);
            }

            Dictionary<int, long[]> changes = new Dictionary<int, long[]>();
            List<RoomUser> seated = Seated();
            foreach (RoomUser one in seated)
            {
                long[] mine = Mine(one);
                long[] change = new long[Areas];
                long back = 0;
                for (int i = 0; i < Areas; i++)
                {
                    if (mine[i] == 0)
                    {
                        continue;
                    }
                    if (win[i] == 1)
                    {
                        change[i] = i == 0 ? mine[i] : i == 1 ? mine[i] * 95 / 100 : i == 2 ? mine[i] * 8 : mine[i] * 11;
                        back += mine[i] + change[i];
                    }
                    else if (win[2] == 1 && i < 2)
                    {
                        back += mine[i];
                    }
                    else
                    {
                        change[i] = -mine[i];
                    }
                }
                Pay(one, back);
                long net = 0;
                foreach (long c in change)
                {
                    net += c;
                }
                lock (one.Account.Lock)
                {
                    one.Account.Won += net;
                }
                changes[one.Account.UserID] = change;
            }

            List<RoomUser> top = seated.FindAll(u => Sum(changes[u.Account.UserID]) > 0);
            top.Sort((a, b) => Sum(changes[b.Account.UserID]).CompareTo(Sum(changes[a.Account.UserID])));
            foreach (RoomUser one in seated)
            {
                SettleData settle = Settle(one, changes[one.Account.UserID]);
                for (int i = 0; i < 3; i++)
                {
                    settle.TopThreeLogicNo[i] = i < top.Count ? top[i].Seat : -1;
                    settle.TopThreeMoneyChange[i] = i < top.Count ? Sum(changes[top[i].Account.UserID]) : 0;
                }
                settle.winArea = win;
                settled[one.Account.UserID] = settle;
                Send(one, BJL_ProtocolID.S_C_SETTLE, settle);
            }
        }

        private static long Sum(long[] values)
        {
            long sum = 0;
            foreach (long v in values)
            {
                sum += v;
            }
            return sum;
        }

        private SettleData Settle(RoomUser user, long[] change)
        {
            SettleData settle = new SettleData
            {
                winArea = new int[Areas],
                myAreaChangeMoney = change,
                TopThreeMoneyChange = new long[3],
                TopThreeLogicNo = new[] { -1, -1, -1 },
                historyData = History(),
                myMoneychange = Sum(change),
                playuserCurrentMoney = new long[GameConstData.MaxPlayerCount]
            };
            settle.winOrLose = (byte)(settle.myMoneychange > 0 ? 1 : 0);
            for (int i = 0; i < settle.playuserCurrentMoney.Length; i++)
            {
                settle.playuserCurrentMoney[i] = -1;
            }
            foreach (RoomUser one in Seated())
            {
                if (one.Seat < settle.playuserCurrentMoney.Length)
                {
                    settle.playuserCurrentMoney[one.Seat] = Money(one);
                }
            }
            return settle;
        }
    }
}
