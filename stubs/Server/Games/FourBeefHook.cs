// Stand-in for the game's servers: FourBeef's desks (FourBeef.FBNetWorkMessageHandler), 4 seats a desk,
// rounds on a timer per desk with someone seated: free (114), ready (115; 137 from a player is echoed
// to the desk as ready), banker bids (139; 138 echoed), cards (112; 140 show echoed), result (113).
// The banker is a random bidder (else a random ready player) and plays each other ready player: the
// better bull wins the base point times the winner's odds. A card byte is suit * 16 + rank (1..13).
using System;
using System.Collections.Generic;
using FourBeef;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class FourBeefHook : GameHook
    {
        public override string GameName
        {
            get { return "FourBeef"; }
        }

        private const int Seats = GameConst.PlayerCount;
        /// <summary>Odds of no bull, bull 1..9 and bull-bull.</summary>
        private static readonly int[] Odds = { 1, 1, 1, 1, 1, 1, 1, 2, 2, 3, 4 };

        private class Desk
        {
            public GameState State = GameState.GS_GAME_WAIT_PLAYER;
            public int Left;
            public byte[] Ready = new byte[Seats];
            public byte[] Bids = new byte[Seats];
            public int Zhuang = -1;
            public tagKaiPai Cards;
            public tagResult Result;
        }

        private readonly Dictionary<int, Desk> desks = new Dictionary<int, Desk>();
        /// <summary>The banker bids and shows taken (their request ids), for the tests.</summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<uint> Taken = new System.Collections.Concurrent.ConcurrentQueue<uint>();
        private readonly Random random = new Random();

        protected override void Init()
        {
            Every(1, Tick);
        }

        private Desk DeskOf(int desk)
        {
            Desk one;
            if (!desks.TryGetValue(desk, out one))
            {
                one = new Desk();
                desks[desk] = one;
            }
            return one;
        }

        public override byte Station(RoomUser user)
        {
            return (byte)DeskOf(user.Desk).State;
        }

        public override int WaitTime(RoomUser user)
        {
            return DeskOf(user.Desk).Left;
        }

        public override byte[] StationData(RoomUser user)
        {
            Desk desk = DeskOf(user.Desk);
            switch (desk.State)
            {
                case GameState.GS_GAME_READY:
                    return HNNetToolKit.Instance.StructToBytes(new TagGameStation_Ready
                    {
                        byGameStaion = (byte)desk.State, iDownTime = desk.Left, iready = (byte[])desk.Ready.Clone(), iNiuOdds = (int[])Odds.Clone()
                    });
                case GameState.GS_GAME_ZHUANG:
                    return HNNetToolKit.Instance.StructToBytes(new TagGameStation_Zhuang
                    {
                        byGameStaion = (byte)desk.State, iDownTime = desk.Left, iready = (byte[])desk.Ready.Clone(),
                        iGameZhuangs = (byte[])desk.Bids.Clone(), iNiuOdds = (int[])Odds.Clone()
                    });
                case GameState.GS_OPEN_CARD:
                    return HNNetToolKit.Instance.StructToBytes(new TagGameStation_Card
                    {
                        byGameStaion = (byte)desk.State, iDownTime = desk.Left, iZhuang = desk.Zhuang, iready = (byte[])desk.Ready.Clone(),
                        pai = desk.Cards.pai, paiShape = desk.Cards.paiShape, iCardCount = desk.Cards.iCardCount,
                        iComputePoint = new int[Seats], iCardCornerMark = desk.Cards.iCardCornerMark, iNiuOdds = (int[])Odds.Clone()
                    });
                case GameState.GS_SETTLE_MONEY:
                    return HNNetToolKit.Instance.StructToBytes(new TagGameStation_Result
                    {
                        byGameStaion = (byte)desk.State, iDownTime = desk.Left, iZhuang = desk.Zhuang, iready = desk.Result.iready,
                        iUserFen = desk.Result.iUserFen, iUserCurrentMoney = desk.Result.iUserCurrentMoney, iNiuOdds = (int[])Odds.Clone()
                    });
                default:
                    return HNNetToolKit.Instance.StructToBytes(new TagGameStation_Free
                    {
                        byGameStaion = (byte)desk.State, iDownTime = desk.Left, iNiuOdds = (int[])Odds.Clone()
                    });
            }
        }

        public override void OnSit(RoomUser user)
        {
            Desk desk = DeskOf(user.Desk);
            if (desk.State == GameState.GS_GAME_WAIT_PLAYER)
            {
                Free(user.Desk, desk);
            }
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (!user.Seated || user.Seat >= Seats)
            {
                return;
            }
            Desk desk = DeskOf(user.Desk);
            switch (package.AssID)
            {
                case (uint)NNCowMessage.HN_C_USER_READY:
                    if (desk.State == GameState.GS_GAME_READY && desk.Ready[user.Seat] == 0)
                    {
                        desk.Ready[user.Seat] = 1;
                        SendToDesk(user.Desk, (uint)NNCowMessage.HN_S_ALL_USER_READY, new S_C_UserAskReady { byStation = user.Seat, isReady = 1 });
                        if (AtDesk(user.Desk).TrueForAll(u => u.Seat >= Seats || desk.Ready[u.Seat] == 1))
                        {
                            desk.Left = 1;
                        }
                    }
                    break;
                case (uint)NNCowMessage.HN_C_USER_ASK_ZHUANG:
                    if (desk.State == GameState.GS_GAME_ZHUANG && desk.Ready[user.Seat] == 1)
                    {
                        desk.Bids[user.Seat] = 1;
                        Taken.Enqueue(package.AssID);
                        SendToDesk(user.Desk, (uint)NNCowMessage.HN_S_ALL_USER_ASK_ZHUANG, new S_C_UserAskZhuangs { byStation = user.Seat });
                    }
                    break;
                case (uint)NNCowMessage.HN_C_TAN_PAI_HANDLE:
                    if (desk.State == GameState.GS_OPEN_CARD && desk.Ready[user.Seat] == 1)
                    {
                        Taken.Enqueue(package.AssID);
                        SendToDesk(user.Desk, (uint)NNCowMessage.HN_S_TAN_PAI_HANDLE_RESULT, new S_C_UserTanPai { byStation = user.Seat });
                    }
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Tick()
        {
            foreach (KeyValuePair<int, Desk> pair in new List<KeyValuePair<int, Desk>>(desks))
            {
                int number = pair.Key;
                Desk desk = pair.Value;
                if (AtDesk(number).Count == 0)
                {
                    desk.State = GameState.GS_GAME_WAIT_PLAYER;
                    continue;
                }
                if (desk.State == GameState.GS_GAME_WAIT_PLAYER || --desk.Left > 0)
                {
                    continue;
                }
                switch (desk.State)
                {
                    case GameState.GS_GAME_FREE:
                        desk.State = GameState.GS_GAME_READY;
                        desk.Left = 10;
                        Array.Clear(desk.Ready, 0, Seats);
                        SendToDesk(number, (uint)NNCowMessage.HN_S_ALL_GM_READY, new tagReadyData { iDownTime = desk.Left });
                        break;
                    case GameState.GS_GAME_READY:
                        if (Array.IndexOf(desk.Ready, (byte)1) < 0)
                        {
                            Free(number, desk);
                            break;
                        }
                        desk.State = GameState.GS_GAME_ZHUANG;
                        desk.Left = 5;
                        Array.Clear(desk.Bids, 0, Seats);
                        SendToDesk(number, (uint)NNCowMessage.HN_S_ALL_GM_ZHUANG, new S_C_GameStart { iDownTime = desk.Left });
                        break;
                    case GameState.GS_GAME_ZHUANG:
                        desk.State = GameState.GS_OPEN_CARD;
                        desk.Left = 10;
                        desk.Zhuang = Pick(Array.IndexOf(desk.Bids, (byte)1) >= 0 ? desk.Bids : desk.Ready);
                        Deal(desk);
                        SendToDesk(number, (uint)NNCowMessage.HN_S_ALL_GM_KAIPAI, desk.Cards);
                        break;
                    case GameState.GS_OPEN_CARD:
                        desk.State = GameState.GS_SETTLE_MONEY;
                        desk.Left = 8;
                        Settle(number, desk);
                        SendToDesk(number, (uint)NNCowMessage.HN_S_ALL_GM_RESULT, desk.Result);
                        break;
                    default:
                        Free(number, desk);
                        break;
                }
            }
        }

        private void Free(int number, Desk desk)
        {
            desk.State = GameState.GS_GAME_FREE;
            desk.Left = 3;
            SendToDesk(number, (uint)NNCowMessage.HN_S_ALL_GM_FREE, new tagFree { iDownTime = desk.Left });
        }

        /// <summary>A random seat among those marked 1.</summary>
        private int Pick(byte[] marks)
        {
            List<int> seats = new List<int>();
            for (int i = 0; i < marks.Length; i++)
            {
                if (marks[i] == 1)
                {
                    seats.Add(i);
                }
            }
            return seats[random.Next(seats.Count)];
        }

        private void Deal(Desk desk)
        {
            List<byte> pack = new List<byte>();
            for (int suit = 0; suit < 4; suit++)
            {
                for (int rank = 1; rank <= 13; rank++)
                {
                    pack.Add((byte)(suit * 16 + rank));
                }
            }
            tagKaiPai cards = new tagKaiPai
            {
                pai = new byte[Seats * 5], paiShape = new int[Seats], iCardCount = new int[Seats],
                iCardCornerMark = new int[Seats * 2], iDownTime = desk.Left, iZhuang = desk.Zhuang
            };
            for (int seat = 0; seat < Seats; seat++)
            {
                cards.iCardCornerMark[seat * 2] = -1;
                cards.iCardCornerMark[seat * 2 + 1] = -1;
                if (desk.Ready[seat] == 0)
                {
                    continue;
                }
                for (int i = 0; i < 5; i++)
                {
                    int at = random.Next(pack.Count);
                    cards.pai[seat * 5 + i] = pack[at];
                    pack.RemoveAt(at);
                }
                cards.iCardCount[seat] = 5;
                int[] rest;
                cards.paiShape[seat] = BullHand.Shape(cards.pai, seat * 5, out rest);
                if (rest != null)
                {
                    cards.iCardCornerMark[seat * 2] = seat * 5 + rest[0];
                    cards.iCardCornerMark[seat * 2 + 1] = seat * 5 + rest[1];
                }
            }
            desk.Cards = cards;
        }

        private static int Odd(int shape)
        {
            return shape == (int)PaiShape.EBCT_TYPE_BULL_BULL ? Odds[10] : Odds[shape - (int)PaiShape.EBCT_TYPE_NO_POINT];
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

        private void Settle(int number, Desk desk)
        {
            tagKaiPai cards = desk.Cards;
            long[] fen = new long[Seats];
            int zhuang = desk.Zhuang;
            for (int seat = 0; seat < Seats; seat++)
            {
                if (seat == zhuang || desk.Ready[seat] == 0)
                {
                    continue;
                }
                bool playerWins = cards.paiShape[seat] != cards.paiShape[zhuang]
                    ? cards.paiShape[seat] > cards.paiShape[zhuang]
                    : Best(cards.pai, seat * 5) > Best(cards.pai, zhuang * 5);
                long amount = Room.BasePoint * (long)Odd(playerWins ? cards.paiShape[seat] : cards.paiShape[zhuang]);
                fen[seat] += playerWins ? amount : -amount;
                fen[zhuang] -= playerWins ? amount : -amount;
            }
            long[] money = new long[Seats];
            foreach (RoomUser one in AtDesk(number))
            {
                if (one.Seat >= Seats)
                {
                    continue;
                }
                if (fen[one.Seat] != 0 && !Pay(one, fen[one.Seat]))
                {
                    fen[one.Seat] = -Money(one);
                    Pay(one, fen[one.Seat]);
                }
                lock (one.Account.Lock)
                {
                    one.Account.Won += fen[one.Seat];
                }
                money[one.Seat] = Money(one);
            }
            desk.Result = new tagResult { iZhuang = zhuang, iready = (byte[])desk.Ready.Clone(), iUserFen = fen, iUserCurrentMoney = money, iDownTime = desk.Left };
        }
    }
}
