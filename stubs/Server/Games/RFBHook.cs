// Stand-in for the game's servers: RFB's table (RFB.RFB_GameLogicTable), red against black, one table a
// room for everyone seated. Rounds on a timer: free (100), bets (101; 92 from a player is taken and told
// to everyone as 93, refused with 94; area 3 repeats the player's bets of the last round), cards (102),
// settle (103) and, when the winning hand is a triple, the jackpot (104, a record 98 to everyone). The
// first eight seated players hold the desk seats (95 as they sit, 97 with the money after a round; the player list 96 anew after it); a
// newcomer's game info gets the seats, the player list (96) and the jackpot records (98). Areas: 0 black, 1 red (paid 1:1),
// 2 lucky (paid by the winning hand from a pair of nines up). A card byte is suit * 16 + rank (1..13).
using System;
using System.Collections.Generic;
using System.IO;
using RFB;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class RFBHook : GameHook
    {
        public override string GameName
        {
            get { return "RFB"; }
        }

        private const int Areas = GameConstData.BetAreas;
        private const int Seats = GameConstData.DeskSeatCount;
        /// <summary>Seconds of free, bets, cards, settle and jackpot (the client's draw and prize show take ten).</summary>
        private static readonly int[] Times = { 3, 12, 12, 6, 12 };
        /// <summary>Three chips for each of three money levels.</summary>
        private static readonly long[] Chips = { 100, 1000, 10000, 1000, 10000, 100000, 10000, 100000, 1000000 };
        private static readonly long[] Limits = { 1000000, 1000000, 100000 };
        /// <summary>Lucky odds by hand: high card, small pair, pair of nines up, straight, flush, straight flush, triple.</summary>
        private static readonly int[] LuckyOdds = { 0, 0, 1, 2, 3, 5, 10 };

        private GameState state = GameState.Free;
        private int left = Times[0];
        private readonly long[] total = new long[Areas];
        private readonly Dictionary<RoomUser, long[]> bets = new Dictionary<RoomUser, long[]>();
        private readonly Dictionary<Account, long[]> last = new Dictionary<Account, long[]>();
        private readonly List<byte> history = new List<byte>();
        private readonly List<byte> shapes = new List<byte>();
        private readonly List<LotteryData> records = new List<LotteryData>();
        private long jackpot = 500000;
        /// <summary>The jackpot pool (a test may set it).</summary>
        public long Pool { get { return jackpot; } set { jackpot = value; } }
        private S_C_Card card;
        private S_C_Settle settle;
        private S_C_Jackpot prize;
        private readonly Dictionary<RoomUser, long> won = new Dictionary<RoomUser, long>();
        /// <summary>The dealer's shuffle (a test may stack it).</summary>
        public Random Random = new Random();

        protected override void Init()
        {
            Every(1, Tick);
        }

        /// <summary>The players at the desk seats: the first eight seated.</summary>
        private List<RoomUser> AtSeats()
        {
            List<RoomUser> players = Seated();
            return players.GetRange(0, Math.Min(Seats, players.Count));
        }

        private long[] Mine(RoomUser user)
        {
            long[] mine;
            return bets.TryGetValue(user, out mine) ? mine : new long[Areas];
        }

        public override byte Station(RoomUser user)
        {
            return (byte)state;
        }

        public override int WaitTime(RoomUser user)
        {
            return left;
        }

        private static sbyte[] Name(RoomUser user)
        {
            return TcpStandIn.Field(user != null ? user.Account.NickName : "", GameConstData.UserNameLength);
        }

        private static byte[] Filled(List<byte> values, int count)
        {
            byte[] bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                bytes[i] = i < values.Count ? values[values.Count - Math.Min(values.Count, count) + i] : (byte)255;
            }
            return bytes;
        }

        private S_C_GS_Base Base(RoomUser user)
        {
            return new S_C_GS_Base
            {
                remainTime = left, chipNums = (long[])Chips.Clone(), chipLimits = (long[])Limits.Clone(),
                historyData = new InitHistoryData { historyMap = Filled(history, GameConstData.MaxHistoryCount), cardShape = Filled(shapes, GameConstData.MaxHistoryCount / 6) },
                totalPlayer = Seated().Count, jackpotMoney = jackpot, countTime = (int[])Times.Clone(), myCurrentMoney = Money(user)
            };
        }

        public override byte[] StationData(RoomUser user)
        {
            Join(user);
            S_C_GS_Bet bet = new S_C_GS_Bet { baseData = Base(user), areaTotalMoney = (long[])total.Clone(), areaMyMoney = (long[])Mine(user).Clone() };
            S_C_GS_Card deal = new S_C_GS_Card { baseBet = bet, cardData = card };
            S_C_GS_Settle end = new S_C_GS_Settle { baseCard = deal, userIcon = settle.userIcon, userName = settle.userName, userWinMoney = settle.userWinMoney };
            switch (state)
            {
                case GameState.Bet:
                    return HNNetToolKit.Instance.StructToBytes(bet);
                case GameState.Deing:
                    return HNNetToolKit.Instance.StructToBytes(deal);
                case GameState.Settle:
                    return HNNetToolKit.Instance.StructToBytes(end);
                case GameState.Jackpot:
                    return HNNetToolKit.Instance.StructToBytes(new S_C_GS_Jackpot { settleData = end, jackpotData = prize });
                default:
                    return HNNetToolKit.Instance.StructToBytes(bet.baseData);
            }
        }

        private DeskPlayerInfo Seat(RoomUser user, long change)
        {
            return new DeskPlayerInfo
            {
                userID = user.Account.UserID, userSeatNo = (byte)user.Seat, userMoney = Money(user), userIcon = (byte)user.Account.LogoID,
                userName = Name(user), userChangeMoney = change
            };
        }

        private PlayerInfo Row(RoomUser user)
        {
            return new PlayerInfo
            {
                userID = user.Account.UserID, userSeatNo = user.Seat, userMoney = Money(user), userIcon = (byte)user.Account.LogoID,
                betMoney = Sum(Mine(user)), userName = Name(user)
            };
        }

        /// <summary>The others at the table learn of a newcomer as he sits (his desk seat, his row in the player list).</summary>
        public override void OnSit(RoomUser user)
        {
            int mine = AtSeats().IndexOf(user);
            foreach (RoomUser one in Seated())
            {
                if (one == user)
                {
                    continue;
                }
                if (mine >= 0)
                {
                    Send(one, RFB_ProtocolID.S_C_DESK_PLAYER_IN, Seat(user, 0));
                }
                Send(one, RFB_ProtocolID.S_C_PLAYER_LIST_REFRESH, Row(user));
            }
        }

        /// <summary>The newcomer's game (its game info request) gets the desk seats, the player list and the jackpot records.</summary>
        private void Join(RoomUser user)
        {
            List<RoomUser> seats = AtSeats();
            for (int i = 0; i < seats.Count; i++)
            {
                Send(user, RFB_ProtocolID.S_C_DESK_PLAYER_IN, Seat(seats[i], 0));
            }
            foreach (RoomUser one in Seated())
            {
                Send(user, RFB_ProtocolID.S_C_PLAYER_LIST_REFRESH, Row(one));
            }
            foreach (LotteryData record in records)
            {
                Send(user, RFB_ProtocolID.S_C_ADD_REWARD_RECORD, record);
            }
        }

        public override void OnUp(RoomUser user)
        {
            bets.Remove(user);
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
            if (package.AssID != RFB_ProtocolID.C_S_XIA_ZHU)
            {
                base.OnGameMessage(user, package);
                return;
            }
            C_S_UserBetInfo bet = (C_S_UserBetInfo)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(C_S_UserBetInfo));
            if (state != GameState.Bet || bet.betArea > Areas)
            {
                return;
            }
            long[] mine = Mine(user);
            long[] adds = new long[Areas];
            long[] before;
            if (bet.betArea == Areas)
            {
                if (!last.TryGetValue(user.Account, out before))
                {
                    Refuse(user, 8);
                    return;
                }
                Array.Copy(before, adds, Areas);
            }
            else
            {
                adds[bet.betArea] = bet.betMoney;
            }
            bool repeat = bet.betArea == Areas;
            int error = 0;
            for (int area = 0; area < Areas && error == 0; area++)
            {
                if (adds[area] > 0 && total[area] + adds[area] > Limits[area])
                {
                    error = 1;
                }
            }
            if (!repeat && bet.betMoney <= 0)
            {
                error = 9;
            }
            else if (error == 0 && mine[0] + adds[0] > 0 && mine[1] + adds[1] > 0)
            {
                error = repeat ? 7 : 4;
            }
            else if (error == 0 && !Pay(user, -Sum(adds)))
            {
                error = repeat ? 6 : 3;
            }
            if (error != 0)
            {
                Refuse(user, error);
                return;
            }
            for (int area = 0; area < Areas; area++)
            {
                mine[area] += adds[area];
                total[area] += adds[area];
            }
            bets[user] = mine;
            foreach (RoomUser one in Seated())
            {
                Send(one, RFB_ProtocolID.S_C_XIA_ZHU_RESULT, new UserBetResult
                {
                    betUserSeatNo = (byte)user.Seat, betMoney = repeat ? Sum(adds) : bet.betMoney, betArea = bet.betArea, betX = bet.betX, betY = bet.betY,
                    areaTotalBetMoney = (long[])total.Clone(), areaMyBetMoney = (long[])Mine(one).Clone()
                });
            }
        }

        private void Refuse(RoomUser user, int error)
        {
            Send(user, RFB_ProtocolID.S_C_XIA_ZHU_ERROR, new UserBetError { Error = error });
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
                case GameState.Free:
                    state = GameState.Bet;
                    foreach (RoomUser one in players)
                    {
                        Send(one, RFB_ProtocolID.S_C_BET, new S_C_Bet { rewardMoney = jackpot, totalPlayer = players.Count });
                    }
                    break;
                case GameState.Bet:
                    state = GameState.Deing;
                    Deal();
                    foreach (RoomUser one in players)
                    {
                        Send(one, RFB_ProtocolID.S_C_CARD, card);
                    }
                    break;
                case GameState.Deing:
                    state = GameState.Settle;
                    Settle(players);
                    break;
                case GameState.Settle:
                    if (card.cardResult[card.winArea % 2] == 6)
                    {
                        state = GameState.Jackpot;
                        Jackpot(players);
                        break;
                    }
                    Free(players);
                    break;
                default:
                    Free(players);
                    break;
            }
            left = Times[state == GameState.Free ? 0 : (int)state - (int)GameState.Bet + 1];
        }

        private void Free(List<RoomUser> players)
        {
            state = GameState.Free;
            foreach (KeyValuePair<RoomUser, long[]> pair in bets)
            {
                last[pair.Key.Account] = pair.Value;
            }
            bets.Clear();
            Array.Clear(total, 0, Areas);
            foreach (RoomUser one in players)
            {
                Send(one, RFB_ProtocolID.S_C_FREE, new S_C_Free());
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
            card = new S_C_Card { cardPoints = new byte[6], cardResult = new byte[2] };
            for (int i = 0; i < 6; i++)
            {
                int at = Random.Next(pack.Count);
                card.cardPoints[i] = pack[at];
                pack.RemoveAt(at);
            }
            int[] black = Rank(card.cardPoints, 0);
            int[] red = Rank(card.cardPoints, 3);
            card.cardResult[0] = (byte)black[0];
            card.cardResult[1] = (byte)red[0];
            int redWins = 0;
            for (int i = 0; i < black.Length && redWins == 0; i++)
            {
                redWins = red[i].CompareTo(black[i]);
            }
            int winner = redWins > 0 ? 1 : 0;
            bool lucky = LuckyOdds[card.cardResult[winner]] > 0;
            card.winArea = (byte)(lucky ? (int)WinArea.BlackCenter + winner : winner);
        }

        /// <summary>A hand's hand code (0..6, see LuckyOdds) then its ranks high to low (ace high) for ties.</summary>
        private static int[] Rank(byte[] cards, int from)
        {
            int[] ranks = new int[3];
            bool flush = true;
            for (int i = 0; i < 3; i++)
            {
                int rank = cards[from + i] & 15;
                ranks[i] = rank == 1 ? 14 : rank;
                flush &= (cards[from + i] >> 4) == (cards[from] >> 4);
            }
            Array.Sort(ranks);
            Array.Reverse(ranks);
            bool straight = (ranks[0] - ranks[1] == 1 && ranks[1] - ranks[2] == 1) || (ranks[0] == 14 && ranks[1] == 3 && ranks[2] == 2);
            int code;
            int pair = ranks[0] == ranks[1] || ranks[1] == ranks[2] ? ranks[1] : 0;
            if (ranks[0] == ranks[2])
            {
                code = 6;
            }
            else if (straight && flush)
            {
                code = 5;
            }
            else if (flush)
            {
                code = 4;
            }
            else if (straight)
            {
                code = 3;
            }
            else if (pair > 0)
            {
                code = pair >= 9 ? 2 : 1;
            }
            else
            {
                code = 0;
            }
            return new[] { code, pair, ranks[0], ranks[1], ranks[2] };
        }

        private void Settle(List<RoomUser> players)
        {
            int winner = card.winArea % 2;
            int odds = LuckyOdds[card.cardResult[winner]];
            won.Clear();
            RoomUser top = null;
            foreach (RoomUser one in players)
            {
                long[] mine = Mine(one);
                long back = mine[winner] * 2 + (odds > 0 ? mine[2] * (odds + 1) : 0);
                Pay(one, back);
                won[one] = back - Sum(mine);
                jackpot += Sum(mine) / 100;
                lock (one.Account.Lock)
                {
                    one.Account.Won += won[one];
                }
                if (won[one] > 0 && (top == null || won[one] > won[top]))
                {
                    top = one;
                }
            }
            history.Add((byte)winner);
            shapes.Add(card.cardResult[winner]);
            settle = new S_C_Settle
            {
                userIcon = top == null ? (byte)0 : (byte)top.Account.LogoID, userName = Name(top),
                history = new HistoryData { historyMap = (byte)winner, cardShape = card.cardResult[winner] }, userWinMoney = top == null ? 0 : won[top]
            };
            foreach (RoomUser one in players)
            {
                settle.myCurrentMoney = Money(one);
                Send(one, RFB_ProtocolID.S_C_SETTLE, settle);
            }
            // the desk seats' money (the last with handle code 1: the chips go back), then the player list anew
            List<RoomUser> seats = AtSeats();
            for (int i = 0; i < seats.Count; i++)
            {
                foreach (RoomUser one in players)
                {
                    one.Connection.Send(ClientPlat.RoomSocket.MDM_GM_GAME_NOTIFY, RFB_ProtocolID.S_C_REFRESH_DESK_PLAYER_MONEY, i == seats.Count - 1 ? 1u : 0u, Seat(seats[i], won[seats[i]]));
                }
            }
            foreach (RoomUser one in players)
            {
                foreach (RoomUser row in players)
                {
                    Send(one, RFB_ProtocolID.S_C_PLAYER_LIST_REFRESH, Row(row));
                }
            }
        }

        /// <summary>The jackpot goes to the players who bet on the winning side, by their stake there.</summary>
        private void Jackpot(List<RoomUser> players)
        {
            int winner = card.winArea % 2;
            List<RoomUser> winners = players.FindAll(u => Mine(u)[winner] > 0);
            winners.Sort((a, b) => Mine(b)[winner].CompareTo(Mine(a)[winner]));
            long stakes = 0;
            winners.ForEach(u => stakes += Mine(u)[winner]);
            long pot = jackpot / 2;
            prize = new S_C_Jackpot { topThree = new TopThreeUserInfo[3], totalMoney = pot };
            for (int i = 0; i < 3; i++)
            {
                prize.topThree[i] = new TopThreeUserInfo { userWinMoney = -1, userName = Name(null) };
            }
            Dictionary<RoomUser, long> share = new Dictionary<RoomUser, long>();
            foreach (RoomUser one in winners)
            {
                share[one] = pot * Mine(one)[winner] / stakes;
                Pay(one, share[one]);
                int at = winners.IndexOf(one);
                if (at < 3)
                {
                    prize.topThree[at] = new TopThreeUserInfo { userIcon = (byte)one.Account.LogoID, userWinMoney = share[one], userName = Name(one) };
                }
            }
            if (winners.Count > 0)
            {
                jackpot -= pot;
            }
            LotteryData record = new LotteryData
            {
                totalMoney = winners.Count > 0 ? pot : 0, firtWinMoney = winners.Count > 0 ? share[winners[0]] : 0,
                userIcon = winners.Count > 0 ? (byte)winners[0].Account.LogoID : (byte)0, winPeopleCount = winners.Count,
                time = TcpStandIn.Field(DateTime.Now.ToString("MM-dd HH:mm"), GameConstData.TimeLength), userName = Name(winners.Count > 0 ? winners[0] : null)
            };
            records.Add(record);
            foreach (RoomUser one in players)
            {
                long mine;
                prize.myWinMoney = share.TryGetValue(one, out mine) ? mine : 0;
                Send(one, RFB_ProtocolID.S_C_JACKPORT, prize);
                Send(one, RFB_ProtocolID.S_C_ADD_REWARD_RECORD, record);
            }
        }
    }
}
