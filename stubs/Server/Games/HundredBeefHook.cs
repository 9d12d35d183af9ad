// Stand-in for the game's servers: HundredBeef's table (HundredBeef.GameLogicTable), one table a room
// for everyone seated. Rounds on a timer: free (114 with a banker, 115 without), bets (111; 130 from a
// player is taken and told to everyone, 94 when refused), dice (133), cards (112), result (113).
// Four areas (East, South, West, North) each play the banker's hand; the banker is the first of the
// queue (131 applies or leaves; a banker who leaves steps down at the round's end), else the house.
// Stakes are taken at the bet; the settlement pays back the stake and the win, or takes the rest of
// the loss (stake times the winning hand's odds). A card byte is suit * 16 + rank (1..13).
using System;
using System.Collections.Generic;
using System.IO;
using HundredBeef;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class HundredBeefHook : GameHook
    {
        public override string GameName
        {
            get { return "HundredBeef"; }
        }

        private const int Areas = GameConst.maxNoteCount;
        private const int FreeTime = 4;
        private const int BetTime = 10;
        private const int DiceTime = 2;
        private const int KaiPaiTime = 10;
        private const int ResultTime = 8;
        private const long ShangZhuangLimit = 50000;
        private const long AreaLimit = 50000;
        private const int BankerRounds = 5;
        private static readonly long[] Chips = { 100, 1000, 10000, 100000, 1000000, 10000000 };
        /// <summary>Odds of no bull, bull 1..9, bomb, five flowers and bull-bull (shape minus 1000).</summary>
        private static readonly byte[] Odds = { 1, 1, 1, 1, 1, 1, 1, 2, 2, 3, 4, 5, 4 };

        private GameState state = GameState.GS_FREE;
        private int left = FreeTime;
        private int zhuang = -1;
        private int zhuangRounds;
        private long zhuangWin;
        private bool zhuangLeaves;
        private readonly List<int> queue = new List<int>();
        private readonly Dictionary<RoomUser, long[]> bets = new Dictionary<RoomUser, long[]>();
        private readonly long[] areaTotal = new long[Areas];
        private KAI_PAI cards;
        private int gameCount;
        private readonly Random random = new Random();

        protected override void Init()
        {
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

        private short[] List()
        {
            short[] list = new short[362];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = (short)(i < queue.Count ? queue[i] : -1);
            }
            return list;
        }

        private long[] Mine(RoomUser user)
        {
            long[] mine;
            return bets.TryGetValue(user, out mine) ? mine : new long[Areas + 1];
        }

        public override byte[] StationData(RoomUser user)
        {
            TagGameStation_Bet station = new TagGameStation_Bet
            {
                byGameStaion = (byte)state, bMaxBase = 5, bCardShapeBase = Odds.Clone() as byte[],
                iXiaZhuTime = BetTime, iKaiPaiTime = KaiPaiTime, iFreeTime = FreeTime, iRemaindTime = left,
                iNowNtStation = zhuang, iGameBeen = gameCount, iZhuangBaShu = zhuangRounds, iGameCount = gameCount,
                i64NtWin = zhuangWin, iResultInfo = new sbyte[288], idzhuangstation = List(),
                i64ShangZhuangLimit = ShangZhuangLimit, i64MaxNote = AreaLimit * Areas,
                i64RectNoteMax = new[] { AreaLimit, AreaLimit, AreaLimit, AreaLimit }, i64ChoumaValue = (long[])Chips.Clone(),
                iZhongZhu = Sum(areaTotal), iQuYuZhu = (long[])areaTotal.Clone(), iQuYuZhuTrue = (long[])areaTotal.Clone(), iMyZhu = new long[Areas]
            };
            Array.Copy(Mine(user), station.iMyZhu, Areas);
            byte[] bet = HNNetToolKit.Instance.StructToBytes(station);
            // The snapshots share their leading fields: base is the bet snapshot's head, the card and
            // result snapshots add their own fields after it.
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            switch (state)
            {
                case GameState.GS_BET:
                    return bet;
                case GameState.GS_SEND_CARD:
                    writer.Write(bet);
                    writer.Write(cards.pai);
                    writer.Write(new byte[] { 5, 5, 5, 5, 5 });
                    Array.ForEach(cards.iComputePoint, writer.Write);
                    Array.ForEach(cards.paiShape, writer.Write);
                    return stream.ToArray();
                case GameState.GS_PLAY_GAME:
                    writer.Write(bet);
                    writer.Write(cards.pai);
                    writer.Write(new byte[] { 5, 5, 5, 5, 5 });
                    writer.Write(0L);
                    writer.Write(0L);
                    writer.Write(0L);
                    writer.Write(Money(user));
                    return stream.ToArray();
                default:
                    byte[] head = new byte[HNNetToolKit.Instance.ObjectSize(typeof(TagGameStation_Base))];
                    Array.Copy(bet, head, head.Length);
                    return head;
            }
        }

        private static long Sum(long[] values)
        {
            long sum = 0;
            foreach (long value in values)
            {
                sum += value;
            }
            return sum;
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (!user.Seated)
            {
                return;
            }
            switch (package.AssID)
            {
                case (uint)CowCow_SUB_S.SUB_S_PLAY_BET:
                    Bet(user, (TagXiaZhu)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(TagXiaZhu)));
                    break;
                case (uint)CowCow_SUB_S.SUB_S_RANK_NT:
                    Banker(user, (SHANG_ZHUANG)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(SHANG_ZHUANG)));
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Bet(RoomUser user, TagXiaZhu bet)
        {
            long money = bet.iChouMaType >= 0 && bet.iChouMaType < Chips.Length ? Chips[bet.iChouMaType] : 0;
            if (state != GameState.GS_BET || bet.iBetArea < 0 || bet.iBetArea >= Areas || money == 0 || user.Seat == zhuang)
            {
                return;
            }
            // 3: the area is full, 2: not enough money.
            int error = areaTotal[bet.iBetArea] + money > AreaLimit ? 3 : !Pay(user, -money) ? 2 : 0;
            if (error != 0)
            {
                Send(user, (uint)CowCow_SUB_S.SUB_S_PLAY_BET_FAIL, new C_S_UserNoteResult_Error { iChouMaType = bet.iChouMaType, iNoteArea = bet.iBetArea, iError = error });
                return;
            }
            long[] mine = Mine(user);
            bets[user] = mine;
            mine[bet.iBetArea] += money;
            mine[Areas] += money;
            areaTotal[bet.iBetArea] += money;
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)CowCow_SUB_S.SUB_S_PLAY_BET, new TagXiaZhu
                {
                    byStation = (byte)user.Seat, iBetArea = bet.iBetArea, iChouMaType = bet.iChouMaType, iMoney = (int)money,
                    iMaxZhu = AreaLimit * Areas, iZhongZhu = Sum(areaTotal), iUserXiaZhu = (long[])(one == user ? mine : Mine(one)).Clone(),
                    iQuYuZhu = (long[])areaTotal.Clone(), iQuYuZhuTrue = (long[])areaTotal.Clone()
                });
            }
        }

        private void Banker(RoomUser user, SHANG_ZHUANG request)
        {
            byte success = 1;
            if (request.shang == 1)
            {
                if (queue.Contains(user.Seat) || zhuang == user.Seat || Money(user) < ShangZhuangLimit)
                {
                    success = 0;
                }
                else
                {
                    queue.Add(user.Seat);
                }
            }
            else if (zhuang == user.Seat)
            {
                zhuangLeaves = true;
            }
            else if (!queue.Remove(user.Seat))
            {
                success = 0;
            }
            TellQueue(user.Seat, request.shang, success);
        }

        private void TellQueue(int station, byte shang, byte success)
        {
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)CowCow_SUB_S.SUB_S_RANK_NT, new SHANG_ZHUANG { station = station, shang = shang, dzhuangstation = List(), success = success });
            }
        }

        public override void OnUp(RoomUser user)
        {
            if (queue.Remove(user.Seat))
            {
                TellQueue(user.Seat, 0, 1);
            }
            if (zhuang == user.Seat)
            {
                zhuangLeaves = true;
            }
            bets.Remove(user);
        }

        private void Tick()
        {
            List<RoomUser> players = Seated();
            if (players.Count == 0)
            {
                return;
            }
            if (--left > 0)
            {
                return;
            }
            switch (state)
            {
                case GameState.GS_FREE:
                    state = GameState.GS_BET;
                    left = BetTime;
                    gameCount++;
                    foreach (RoomUser one in players)
                    {
                        long[] nt = new long[4];
                        nt[0] = zhuang;
                        Send(one, (uint)CowCow_SUB_S.SUB_S_GAME_START, new BEGIN_DATA
                        {
                            iMaxBase = 5, iNTdata = nt, iShangZhuangLimit = ShangZhuangLimit, iMaxZhu = AreaLimit * Areas,
                            i64ChoumaValue = (long[])Chips.Clone(), iNTlist = List(), iGameBeen = gameCount, iZhuangBaShu = zhuangRounds,
                            iNowNtStation = zhuang, iGameCount = gameCount, iXiaZhuTime = BetTime, iKaiPaiTime = KaiPaiTime, iFreeTime = FreeTime
                        });
                    }
                    break;
                case GameState.GS_BET:
                    state = GameState.GS_SEND_CARD;
                    left = DiceTime + KaiPaiTime;
                    Deal();
                    foreach (RoomUser one in players)
                    {
                        Send(one, (uint)CowCow_SUB_S.SUB_S_SEND_CARD_FINISH, random.Next(5));
                        Send(one, (uint)CowCow_SUB_S.SUB_S_SEND_CARD, cards);
                    }
                    break;
                case GameState.GS_SEND_CARD:
                    state = GameState.GS_PLAY_GAME;
                    left = ResultTime;
                    Settle(players);
                    break;
                default:
                    Free(players);
                    break;
            }
        }

        /// <summary>Next round: the banker steps down after his rounds or when he asked, the queue's first takes the seat.</summary>
        private void Free(List<RoomUser> players)
        {
            state = GameState.GS_FREE;
            left = FreeTime;
            bets.Clear();
            Array.Clear(areaTotal, 0, Areas);
            RoomUser banker = players.Find(u => u.Seat == zhuang);
            if (zhuang >= 0 && (zhuangLeaves || zhuangRounds >= BankerRounds || banker == null || Money(banker) < ShangZhuangLimit))
            {
                zhuang = -1;
            }
            if (zhuang < 0 && queue.Count > 0)
            {
                zhuang = queue[0];
                queue.RemoveAt(0);
                zhuangRounds = 0;
                zhuangWin = 0;
                zhuangLeaves = false;
                foreach (RoomUser one in players)
                {
                    Send(one, (uint)CowCow_SUB_S.SUB_S_CHANGE_BANKER, new byte[1]);
                }
            }
            foreach (RoomUser one in players)
            {
                Send(one, zhuang < 0 ? (uint)CowCow_SUB_S.SUB_S_ADMIN : (uint)CowCow_SUB_S.SUB_S_AMDIN_COMMAND,
                    new DENG_DAI { iZhuang = zhuang, iZhuangBaShu = zhuangRounds, iNtWin = zhuangWin, dzhuangstation = List() });
            }
        }

        private void Deal()
        {
            List<byte> pack = new List<byte>();
            for (int suit = 0; suit < 4; suit++)
            {
                for (int rank = 1; rank <= 13; rank++)
                {
                    pack.Add((byte)(suit * 16 + rank));
                }
            }
            cards = new KAI_PAI { pai = new byte[25], paiShape = new int[5], iCardCount = new int[5], iComputePoint = new int[Areas] };
            for (int hand = 0; hand < 5; hand++)
            {
                for (int i = 0; i < 5; i++)
                {
                    int at = random.Next(pack.Count);
                    cards.pai[hand * 5 + i] = pack[at];
                    pack.RemoveAt(at);
                }
                cards.iCardCount[hand] = 5;
                cards.paiShape[hand] = BullHand.Shape(cards.pai, hand * 5, out _);
            }
            for (int area = 0; area < Areas; area++)
            {
                cards.iComputePoint[area] = AreaWins(area) ? Odds[cards.paiShape[area + 1] - BullHand.NoPoint] : -Odds[cards.paiShape[0] - BullHand.NoPoint];
            }
        }

        /// <summary>The best card of a hand (rank, then suit) breaks a tie of shapes.</summary>
        private static int Best(byte[] pai, int from)
        {
            int best = 0;
            for (int i = 0; i < 5; i++)
            {
                int card = pai[from + i];
                best = Math.Max(best, (card & 15) * 16 + (card >> 4));
            }
            return best;
        }

        private bool AreaWins(int area)
        {
            int mine = cards.paiShape[area + 1];
            int banker = cards.paiShape[0];
            return mine != banker ? mine > banker : Best(cards.pai, (area + 1) * 5) > Best(cards.pai, 0);
        }

        private void Settle(List<RoomUser> players)
        {
            long bankerFen = 0;
            Dictionary<RoomUser, long> fen = new Dictionary<RoomUser, long>();
            foreach (RoomUser one in players)
            {
                long[] mine = Mine(one);
                long change = 0;
                for (int area = 0; area < Areas; area++)
                {
                    if (mine[area] == 0)
                    {
                        continue;
                    }
                    long amount = mine[area] * Math.Abs(cards.iComputePoint[area]);
                    if (cards.iComputePoint[area] > 0)
                    {
                        Pay(one, mine[area] + amount);
                        change += amount;
                    }
                    else
                    {
                        long rest = Math.Min(amount - mine[area], Money(one));
                        Pay(one, -rest);
                        change -= mine[area] + rest;
                    }
                }
                fen[one] = change;
                bankerFen -= change;
                lock (one.Account.Lock)
                {
                    one.Account.Won += change;
                }
            }
            RoomUser banker = players.Find(u => u.Seat == zhuang);
            if (banker != null)
            {
                if (!Pay(banker, bankerFen))
                {
                    Pay(banker, -Money(banker));
                }
                zhuangRounds++;
                zhuangWin += bankerFen;
                fen[banker] = bankerFen;
            }
            foreach (RoomUser one in players)
            {
                Send(one, (uint)CowCow_SUB_S.SUB_S_SEND_CARD_RESULT, new tagResult
                {
                    byNoteInfo = new byte[288], byUserDeskStation = new byte[4], iResultInfo = new sbyte[288],
                    iZhuangFen = bankerFen, iXianFen = -bankerFen, iUserFen = fen[one], iNtWin = zhuangWin,
                    iGradeInfo = new long[4], iUserCurrentMoney = Money(one)
                });
            }
        }
    }
}
