// Stand-in for the game's servers: RALNEVO's table (RALNEVO.RALNEVO_GameLogicTable), one table a room
// for everyone seated. Rounds on a timer: free (114), bets (111; 130 from a player is taken and told to
// everyone, 94 when refused; 124 repeats the player's bets of the last round), cards (112), result
// (113, then 123 each player's money and 136 the robot's). Four areas each play the banker's hand; the
// banker is the first of the queue (131 applies or leaves, told to everyone; a banker who leaves steps
// down at the round's end, at once when he leaves the table), else the robot (seat 251, 134 and 135 when
// it takes the seat). Stakes are taken at the bet; the settlement pays back the stake and the win, or
// takes the rest of the loss (stake times the winning hand's odds). A bet may not pass 1/8 of the
// player's or the banker's gold. A card byte is suit * 16 + rank (1..13).
using System;
using System.Collections.Generic;
using RALNEVO;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class RALNEVOHook : GameHook
    {
        public override string GameName
        {
            get { return "RALNEVO"; }
        }

        private const int Areas = GameConst.maxNoteCount;
        private const int FreeTime = 3;
        private const int BetTime = 8;
        private const int CardTime = 5;
        private const int SettleTime = 9;
        private const long ShangZhuangLimit = 50000;
        private const int BankerRounds = 5;
        private const byte Robot = 251;
        private const byte None = 255;
        private const string RobotName = "系统庄家";
        private const string OddText = "无牛至牛六1倍，牛七、牛八2倍，牛九3倍，牛牛4倍";
        private static readonly long[] Chips = { 100, 1000, 5000, 10000, 50000 };

        private GameStage state = GameStage.RALNEVO_FREE;
        private int left = FreeTime;
        private byte zhuang = Robot;
        private int zhuangRounds;
        private bool zhuangLeaves;
        private long robotMoney = 10000000;
        private readonly List<byte> queue = new List<byte>();
        private readonly Dictionary<RoomUser, long[]> bets = new Dictionary<RoomUser, long[]>();
        private Dictionary<RoomUser, long[]> lastBets = new Dictionary<RoomUser, long[]>();
        private readonly Dictionary<RoomUser, long[]> changes = new Dictionary<RoomUser, long[]>();
        private readonly long[] areaTotal = new long[Areas];
        private readonly List<sbyte[]> history = new List<sbyte[]>();
        private byte[] cards = new byte[25];
        private int[] shapes = new int[5];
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

        private byte[] List()
        {
            byte[] list = new byte[GameConst.PlayerCount];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = i < queue.Count ? queue[i] : None;
            }
            return list;
        }

        private sbyte[] History()
        {
            sbyte[] data = new sbyte[GameConst.gameSaveCount * Areas];
            for (int i = 0; i < history.Count; i++)
            {
                Array.Copy(history[i], 0, data, i * Areas, Areas);
            }
            return data;
        }

        private long[] Mine(RoomUser user)
        {
            long[] mine;
            return bets.TryGetValue(user, out mine) ? mine : new long[Areas];
        }

        private long BankerMoney()
        {
            RoomUser banker = Seated().Find(u => u.Seat == zhuang);
            return banker != null ? Money(banker) : zhuang == Robot ? robotMoney : 0;
        }

        public override byte[] StationData(RoomUser user)
        {
            // Who sits at the table: the newcomer hears of the others, the others of the newcomer.
            foreach (RoomUser one in Seated())
            {
                if (one != user)
                {
                    Send(user, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_USERIN, new SC_MSG_PlayerIn { UserId = one.Account.UserID, Money = Money(one) });
                    Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_USERIN, new SC_MSG_PlayerIn { UserId = user.Account.UserID, Money = Money(user) });
                }
            }
            SC_MSG_GS_BASE base_ = new SC_MSG_GS_BASE
            {
                byGameStaion = (byte)state, iXiaZhuTime = BetTime, iKaiPaiTime = CardTime, iSettleTime = SettleTime,
                iFreeTime = FreeTime, iRemaindTime = left, bZhuangLogicNo = zhuang, bHistoryData = History(), bZhuangList = List(),
                i64ShangZhuangLimit = ShangZhuangLimit, i64ChoumaValue = (long[])Chips.Clone(), robotMoney = robotMoney,
                robotHeadId = 3, robotName = HNNetToolKit.Instance.StringToSbyteArray(RobotName), myCurrentMoney = Money(user),
                ODD = HNNetToolKit.Instance.StringToSbyteArray(OddText)
            };
            SC_MSG_GS_BET bet = new SC_MSG_GS_BET
            {
                baseData = base_, iQuYuZhu = (long[])areaTotal.Clone(), iQuYuZhuTrue = (long[])areaTotal.Clone(), iMyZhu = (long[])Mine(user).Clone()
            };
            SC_MSG_GS_CARD card = new SC_MSG_GS_CARD { baseBet = bet, byCard = (byte[])cards.Clone(), playerHasBet = (byte)(bets.ContainsKey(user) ? 1 : 0) };
            switch (state)
            {
                case GameStage.RALNEVO_BET:
                    return HNNetToolKit.Instance.StructToBytes(bet);
                case GameStage.RALNEVO_CARD:
                    return HNNetToolKit.Instance.StructToBytes(card);
                case GameStage.RALNEVO_SETTLE:
                    long[] change;
                    changes.TryGetValue(user, out change);
                    return HNNetToolKit.Instance.StructToBytes(new SC_MSG_GS_RESULT
                    {
                        baseCard = card, ipaiShape = (int[])shapes.Clone(), iWinArea = WinAreas(), i64MyAreaChange = change ?? new long[Areas],
                        bTopThree = new byte[] { None, None, None }, i64TopThreeMoney = new long[3], iUserCurrentMoney = Money(user)
                    });
                default:
                    return HNNetToolKit.Instance.StructToBytes(base_);
            }
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (!user.Seated)
            {
                return;
            }
            switch (package.AssID)
            {
                case (uint)BaoHu.BH_NOTIFY.EC_GM_C_BEGIN_BET:
                    Bet(user, (CS_MSG_USER_BET)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CS_MSG_USER_BET)));
                    break;
                case (uint)BaoHu.BH_NOTIFY.EC_GM_C_NOTIFY_AUTOBET:
                    AutoBet(user);
                    break;
                case (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_SHANGZHUANG:
                    Banker(user, (BH_MSG_SHANG_ZHUANG)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(BH_MSG_SHANG_ZHUANG)));
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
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

        /// <summary>0 when the stake may be placed, else the error the client shows (-1 gold, -2 banker's gold, -3 own limit).</summary>
        private sbyte Check(RoomUser user, long money)
        {
            long mine = Sum(Mine(user));
            if (Money(user) < money)
            {
                return -1;
            }
            if ((Sum(areaTotal) + money) * 8 > BankerMoney())
            {
                return -2;
            }
            return (sbyte)((mine + money) * 8 > Money(user) + mine ? -3 : 0);
        }

        private void Take(RoomUser user, int area, long money)
        {
            long[] mine = Mine(user);
            bets[user] = mine;
            mine[area] += money;
            areaTotal[area] += money;
            Pay(user, -money);
        }

        private void Bet(RoomUser user, CS_MSG_USER_BET bet)
        {
            if (state != GameStage.RALNEVO_BET || bet.betAreaIndex >= Areas || bet.chipsIndex >= Chips.Length || user.Seat == zhuang)
            {
                return;
            }
            long money = Chips[bet.chipsIndex];
            sbyte error = Check(user, money);
            if (error != 0)
            {
                Send(user, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_BETERROR, new SC_MSG_BET_ERROR { iError = error });
                return;
            }
            Take(user, bet.betAreaIndex, money);
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_BETRESULT, new SC_MSG_BET_RESULT
                {
                    userSeatNo = (byte)user.Seat, iBetArea = bet.betAreaIndex, iChouMaType = bet.chipsIndex,
                    i64UserXiaZhu = (long[])Mine(one).Clone(), i64QuYuZhu = (long[])areaTotal.Clone(), i64QuYuZhuTrue = (long[])areaTotal.Clone()
                });
            }
        }

        /// <summary>Repeats the player's bets of the last round (none: answered with zeros).</summary>
        private void AutoBet(RoomUser user)
        {
            long[] last;
            if (state != GameStage.RALNEVO_BET || user.Seat == zhuang || !lastBets.TryGetValue(user, out last))
            {
                last = new long[Areas];
            }
            sbyte error = Check(user, Sum(last));
            long[] placed = new long[Areas];
            if (error == 0)
            {
                for (int area = 0; area < Areas; area++)
                {
                    if (last[area] > 0)
                    {
                        Take(user, area, last[area]);
                        placed[area] = last[area];
                    }
                }
            }
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_AUTOBET, new BH_MSG_AUTOBET
                {
                    seatNo = (byte)user.Seat, isSuccess = error, areaBetMoney = placed,
                    areaTotalMoney = (long[])areaTotal.Clone(), playerAutoBetMoney = (long[])placed.Clone()
                });
            }
        }

        private void Banker(RoomUser user, BH_MSG_SHANG_ZHUANG request)
        {
            byte seat = (byte)user.Seat;
            byte success = 1;
            sbyte error = 0;
            if (request.bIsShangZhuang == 1)
            {
                if (Money(user) < ShangZhuangLimit)
                {
                    success = 0;
                    error = -1;
                }
                else if (queue.Contains(seat) || zhuang == seat)
                {
                    success = 0;
                    error = -2;
                }
                else
                {
                    queue.Add(seat);
                }
            }
            else if (zhuang == seat)
            {
                zhuangLeaves = true;
            }
            else if (!queue.Remove(seat))
            {
                success = 0;
                error = -2;
            }
            TellQueue(seat, request.bIsShangZhuang, success, error);
        }

        private void TellQueue(byte seat, byte up, byte success, sbyte error)
        {
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_SHANGZHUANG, new BH_MSG_SHANG_ZHUANG
                {
                    bLogicNo = seat, bIsShangZhuang = up, bZhuangList = List(), bSuccess = success, errorCode = error, bZhuangLogicNo = zhuang
                });
            }
        }

        public override void OnUp(RoomUser user)
        {
            if (queue.Remove((byte)user.Seat))
            {
                TellQueue((byte)user.Seat, 0, 1, 0);
            }
            bets.Remove(user);
            lastBets.Remove(user);
            // a banker who leaves the table gives the seat to the robot at once (a newcomer may take his seat number)
            if (zhuang == user.Seat)
            {
                zhuang = Robot;
                TellBanker(Seated().FindAll(u => u != user));
            }
        }

        private void Tick()
        {
            List<RoomUser> players = Seated();
            if (players.Count == 0 || --left > 0)
            {
                return;
            }
            switch (state)
            {
                case GameStage.RALNEVO_FREE:
                    state = GameStage.RALNEVO_BET;
                    left = BetTime;
                    foreach (RoomUser one in players)
                    {
                        Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_BET, new SC_MSG_GAME_BET());
                    }
                    break;
                case GameStage.RALNEVO_BET:
                    state = GameStage.RALNEVO_CARD;
                    left = CardTime;
                    Deal();
                    foreach (RoomUser one in players)
                    {
                        Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_CARD, new SC_MSG_GAME_CARD { bpai = (byte[])cards.Clone(), playerHasBet = (byte)(bets.ContainsKey(one) ? 1 : 0) });
                    }
                    break;
                case GameStage.RALNEVO_CARD:
                    state = GameStage.RALNEVO_SETTLE;
                    left = SettleTime;
                    Settle(players);
                    break;
                default:
                    Free(players);
                    break;
            }
        }

        /// <summary>Next round: the banker steps down after his rounds, when he asked or when short; the queue's first takes the seat, else the robot.</summary>
        private void Free(List<RoomUser> players)
        {
            state = GameStage.RALNEVO_FREE;
            left = FreeTime;
            lastBets = new Dictionary<RoomUser, long[]>(bets);
            bets.Clear();
            changes.Clear();
            Array.Clear(areaTotal, 0, Areas);
            RoomUser banker = players.Find(u => u.Seat == zhuang);
            byte before = zhuang;
            if (zhuang != Robot && (zhuangLeaves || zhuangRounds >= BankerRounds || banker == null || Money(banker) < ShangZhuangLimit))
            {
                zhuang = Robot;
            }
            if (zhuang == Robot && queue.Count > 0)
            {
                zhuang = queue[0];
                queue.RemoveAt(0);
            }
            if (zhuang != before)
            {
                TellBanker(players);
            }
            foreach (RoomUser one in players)
            {
                Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_FREE, new SC_MSG_GAME_FREE { iZhuang = zhuang });
            }
        }

        private void TellBanker(List<RoomUser> players)
        {
            zhuangRounds = 0;
            zhuangLeaves = false;
            foreach (RoomUser one in players)
            {
                Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_ZHUANG_CHANGE, new SC_MSG_ZHUANG_CHANGE { byNowNtStation = zhuang, bZhuangList = List() });
                if (zhuang == Robot)
                {
                    Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_ROBOT_SHANG_ZHUANG, new SC_MSG_ROBOT_ZHUANG
                    {
                        iUserMoney = robotMoney, HeadId = 3, iName = HNNetToolKit.Instance.StringToSbyteArray(RobotName)
                    });
                }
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
            for (int hand = 0; hand < 5; hand++)
            {
                for (int i = 0; i < 5; i++)
                {
                    int at = random.Next(pack.Count);
                    cards[hand * 5 + i] = pack[at];
                    pack.RemoveAt(at);
                }
                shapes[hand] = BullHand.Shape(cards, hand * 5, out _);
            }
        }

        /// <summary>Odds of a hand: to bull 6 once, bull 7 and 8 twice, bull 9 three times, bull-bull four times.</summary>
        private static int Odds(int shape)
        {
            int bull = shape - (int)PaiShape.EBCT_TYPE_NO_POINT;
            return shape == (int)PaiShape.EBCT_TYPE_BULL_BULL ? 4 : bull == 9 ? 3 : bull >= 7 ? 2 : 1;
        }

        private int Highest(int hand)
        {
            int best = 0;
            for (int i = 0; i < 5; i++)
            {
                best = Math.Max(best, cards[hand * 5 + i] & 15);
            }
            return best;
        }

        /// <summary>The greater shape wins, then the highest card (no suits); a tie is the banker's.</summary>
        private bool AreaWins(int area)
        {
            int mine = shapes[area + 1];
            return mine != shapes[0] ? mine > shapes[0] : Highest(area + 1) > Highest(0);
        }

        /// <summary>One byte an area (1 won), the fifth when the banker takes all.</summary>
        private byte[] WinAreas()
        {
            byte[] win = new byte[5];
            win[4] = 1;
            for (int area = 0; area < Areas; area++)
            {
                if (AreaWins(area))
                {
                    win[area] = 1;
                    win[4] = 0;
                }
            }
            return win;
        }

        private void Settle(List<RoomUser> players)
        {
            long bankerFen = 0;
            List<KeyValuePair<long, byte>> winners = new List<KeyValuePair<long, byte>>();
            foreach (RoomUser one in players)
            {
                long[] mine = Mine(one);
                long[] change = new long[Areas];
                for (int area = 0; area < Areas; area++)
                {
                    if (mine[area] == 0)
                    {
                        continue;
                    }
                    if (AreaWins(area))
                    {
                        change[area] = mine[area] * Odds(shapes[area + 1]);
                        Pay(one, mine[area] + change[area]);
                    }
                    else
                    {
                        long rest = Math.Min(mine[area] * (Odds(shapes[0]) - 1), Money(one));
                        Pay(one, -rest);
                        change[area] = -(mine[area] + rest);
                    }
                }
                changes[one] = change;
                long total = Sum(change);
                bankerFen -= total;
                lock (one.Account.Lock)
                {
                    one.Account.Won += total;
                }
                if (total > 0)
                {
                    winners.Add(new KeyValuePair<long, byte>(total, (byte)one.Seat));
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
            }
            else if (zhuang == Robot)
            {
                robotMoney += bankerFen;
            }
            if (bankerFen > 0)
            {
                winners.Add(new KeyValuePair<long, byte>(bankerFen, zhuang));
            }
            winners.Sort((a, b) => b.Key.CompareTo(a.Key));
            byte[] top = { None, None, None };
            long[] topMoney = new long[3];
            for (int i = 0; i < 3 && i < winners.Count; i++)
            {
                top[i] = winners[i].Value;
                topMoney[i] = winners[i].Key;
            }
            sbyte[] record = new sbyte[Areas];
            for (int area = 0; area < Areas; area++)
            {
                record[area] = (sbyte)(AreaWins(area) ? 1 : -1);
            }
            history.Add(record);
            if (history.Count > GameConst.gameSaveCount)
            {
                history.RemoveAt(0);
            }
            foreach (RoomUser one in players)
            {
                Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_GAME_RESULT, new SC_MSG_GAME_RESULT
                {
                    ipaiShape = (int[])shapes.Clone(), bWinArea = WinAreas(), i64MyAreaChange = changes[one], bTopThree = top,
                    i64TopThreeMoney = topMoney, bHistoryData = History(), i64UserFen = Sum(changes[one]), iUserCurrentMoney = Money(one)
                });
                foreach (RoomUser other in players)
                {
                    Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_LISTMONEY, new SC_MSG_UpdateListMoney { iuserID = other.Account.UserID, i64userMoney = Money(other) });
                }
                if (zhuang == Robot)
                {
                    Send(one, (uint)BaoHu.BH_NOTIFY.EC_GM_S_NOTIFY_ROBOT_UPDATE_MONEY, new SC_MSG_ROBOT_ZHUANG
                    {
                        iUserMoney = robotMoney, HeadId = 3, iName = HNNetToolKit.Instance.StringToSbyteArray(RobotName)
                    });
                }
            }
        }
    }
}
