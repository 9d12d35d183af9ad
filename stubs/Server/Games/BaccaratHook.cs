// Stand-in for the game's servers: Baccarat's 3D table (Baccarat.GameLogicTable), one a room, the house
// paying every bet, rounds on a timer: bet (101; bets 92 answered 93 to everyone seated or
// 94 to the bettor), cards (102), win areas (104), end (105), wait while nobody is the banker (100). Areas 0 xian, 1 xian
// natural, 2 xian pair, 3 zhuang, 4 zhuang natural, 5 zhuang pair, 6 he, 7 he on the same cards'
// points; cards 0..2 xian, 3..5 zhuang, a card byte suit * 16 + rank. A banker request (90 applies or
// steps down) is answered (91) to everyone with the queue; between rounds a banker who stepped down or
// left gives the seat to the queue's first. A player joining in states 21/22 is told the wait state
// (23).
using System;
using System.Collections.Generic;
using Baccarat;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class BaccaratHook : GameHook
    {
        public override string GameName
        {
            get { return "Baccarat"; }
        }

        private const int Areas = GameConst.BetAreas;
        private static readonly long[] Chips = { 100, 1000, 5000, 10000, 50000, 100000 };
        private static readonly int[] Rates = { 1, 2, 11, 1, 2, 11, 8, 32 };
        private static readonly long[] AreaMax = { 10000000, 1000000, 1000000, 10000000, 1000000, 1000000, 1000000, 100000 };
        private const int BetTime = 12, CardTime = 8, WinTime = 3, FreeTime = 5;

        public Random Random = new Random();
        private GameState state = GameState.GS_WAIT_NEXT;
        private int left = FreeTime;
        private readonly List<LuziData> road = new List<LuziData>();
        private readonly long[] totals = new long[Areas];
        private readonly Dictionary<int, long[]> bets = new Dictionary<int, long[]>();
        private readonly List<int> zhuangQueue = new List<int>();
        private int zhuang = -1;
        private bool zhuangLeaves;
        private S_C_SendCard cards;

        /// <summary>The seats that applied for the banker seat, in order.</summary>
        public int[] ZhuangQueue
        {
            get { return zhuangQueue.ToArray(); }
        }

        protected override void Init()
        {
            Every(1, Tick);
        }

        public override byte Station(RoomUser user)
        {
            return (byte)(state == GameState.GS_SEND_CARD || state == GameState.GS_SHOW_WIN ? GameState.GS_WAIT_NEXT : state);
        }

        public override int WaitTime(RoomUser user)
        {
            return left;
        }

        public override byte[] StationData(RoomUser user)
        {
            if (state == GameState.GS_NOTE_STATE)
            {
                return HNNetToolKit.Instance.StructToBytes(new GameStation_Bet
                {
                    byZhuangList = Queue(), TLuziData = Road(), iXiaZhuTime = BetTime, iKaiPaiTime = CardTime, iFreeTime = FreeTime,
                    iShowWinTime = WinTime, iNtStation = zhuang, i64MyMoney = Money(user), i64UserMaxNote = Money(user), i64ShangZhuangLimit = 1000000,
                    i64ZhongZhu = Sum(totals), i64QuYuZhu = (long[])totals.Clone(), i64QuYuZhuTrue = (long[])totals.Clone(),
                    i64UserXiaZhuData = (long[])Mine(user).Clone(), i64AreaMaxZhu = (long[])AreaMax.Clone()
                });
            }
            return HNNetToolKit.Instance.StructToBytes(new GameStationBase
            {
                byZhuangList = Queue(), TLuziData = Road(), iXiaZhuTime = BetTime, iKaiPaiTime = CardTime, iFreeTime = FreeTime,
                iShowWinTime = WinTime, iNtStation = zhuang, i64MyMoney = Money(user), i64UserMaxNote = Money(user), i64ShangZhuangLimit = 1000000
            });
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (!user.Seated)
            {
                return;
            }
            switch (package.AssID)
            {
                case ProtocolID.C_S_XIA_ZHU:
                    Bet(user, (C_S_UserNote)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(C_S_UserNote)));
                    break;
                case ProtocolID.C_S_APPLY_ZHUANG:
                    C_S_ApplyShangZhuang apply = (C_S_ApplyShangZhuang)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(C_S_ApplyShangZhuang));
                    zhuangQueue.Remove(user.Seat);
                    if (apply.bShangZhuang == 1 && zhuang != user.Seat)
                    {
                        zhuangQueue.Add(user.Seat);
                    }
                    else if (zhuang == user.Seat)
                    {
                        zhuangLeaves = apply.bShangZhuang == 0;
                    }
                    foreach (RoomUser one in Seated())
                    {
                        Send(one, ProtocolID.S_C_APPLY_ZHUANG_RESULT, new S_C_ApplyZhuangResult
                        {
                            bXiaZhuang = (byte)(apply.bShangZhuang == 1 ? 0 : 1), byDeskStation = (byte)user.Seat, byZhuangList = Queue(), iNowNtStation = zhuang
                        });
                    }
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        /// <summary>Errors (S_C_XIA_ZHU_RESULT_ERROR.error): 2 over the area's limit, 3 not enough gold (the number
        /// BJL_RoleDetail.GameBetBack shows as such; the struct's comment says 4, which the client takes for a bet).</summary>
        private void Bet(RoomUser user, C_S_UserNote note)
        {
            if (state != GameState.GS_NOTE_STATE || note.iNoteArea < 0 || note.iNoteArea >= Areas || note.iChouMaType < 0 || note.iChouMaType >= Chips.Length)
            {
                return;
            }
            long money = Chips[note.iChouMaType];
            int error = totals[note.iNoteArea] + money > AreaMax[note.iNoteArea] ? 2 : !Pay(user, -money) ? 3 : 0;
            if (error != 0)
            {
                Send(user, ProtocolID.S_C_XIA_ZHU_RESULT_NEW, new S_C_XIA_ZHU_RESULT_ERROR { ChouMaType = note.iChouMaType, NoteArea = note.iNoteArea, error = error });
                return;
            }
            long[] mine = Mine(user);
            mine[note.iNoteArea] += money;
            totals[note.iNoteArea] += money;
            foreach (RoomUser one in Seated())
            {
                Send(one, ProtocolID.S_C_XIA_ZHU_RESULT, new C_S_UserNoteResult
                {
                    byDeskStation = (byte)user.Seat, iArea = note.iNoteArea, i64Money = money, i64ZhongZhu = totals[note.iNoteArea],
                    i64QuYuZhuTrue = (long[])totals.Clone(), i64QuYuZhu = (long[])totals.Clone(), i64UserXiaZhuData = (long[])Mine(one).Clone(),
                    i64AreaMaxZhu = (long[])AreaMax.Clone(), iChouMaType = note.iChouMaType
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
                case GameState.GS_NOTE_STATE:
                    state = GameState.GS_SEND_CARD;
                    left = CardTime;
                    Deal();
                    ToSeated(ProtocolID.S_C_SEND_CARD, u => cards);
                    break;
                case GameState.GS_SEND_CARD:
                    state = GameState.GS_SHOW_WIN;
                    left = WinTime;
                    ToSeated(ProtocolID.S_C_SHOW_WINAREA, u => new S_C_ShowWinAreas { iWinQuYu = cards.iWinQuYu });
                    break;
                case GameState.GS_SHOW_WIN:
                    state = GameState.GS_WAIT_NEXT;
                    left = FreeTime;
                    if (zhuangLeaves || !Seated().Exists(u => u.Seat == zhuang))
                    {
                        zhuang = zhuangQueue.Count > 0 ? zhuangQueue[0] : -1;
                        zhuangQueue.Remove(zhuang);
                        zhuangLeaves = false;
                    }
                    Settle();
                    if (zhuang < 0)
                    {
                        ToSeated(ProtocolID.S_C_NO_NT_WAITE, u => new S_C_NoNtStation { iNowNtStation = zhuang });
                    }
                    break;
                default:
                    state = GameState.GS_NOTE_STATE;
                    left = BetTime;
                    Array.Clear(totals, 0, Areas);
                    bets.Clear();
                    ToSeated(ProtocolID.S_C_NOTICE_XIA_ZHU, u => new S_C_GameBegin
                    {
                        byZhuangList = Queue(), iGameCount = 1, iNowNtStation = zhuang, i64UserMoney = Money(u), i64MaxXiaZhu = Money(u),
                        i64AreaMaxZhu = (long[])AreaMax.Clone()
                    });
                    break;
            }
        }

        private static int Point(byte card)
        {
            int rank = card & 15;
            return rank >= 10 ? 0 : rank;
        }

        /// <summary>The drawing rules as in Baccarat_New's table; the win areas go with the cards.</summary>
        private void Deal()
        {
            byte[] dealt = new byte[6];
            Func<byte> draw = () => (byte)(Random.Next(4) * 16 + Random.Next(1, 14));
            dealt[0] = draw();
            dealt[3] = draw();
            dealt[1] = draw();
            dealt[4] = draw();
            int xianPoint = (Point(dealt[0]) + Point(dealt[1])) % 10, zhuangPoint = (Point(dealt[3]) + Point(dealt[4])) % 10;
            bool natural = xianPoint >= 8 || zhuangPoint >= 8;
            if (!natural)
            {
                int third = -1;
                if (xianPoint <= 5)
                {
                    dealt[2] = draw();
                    third = Point(dealt[2]);
                    xianPoint = (xianPoint + third) % 10;
                }
                bool more = third < 0 ? zhuangPoint <= 5
                    : zhuangPoint <= 2 || (zhuangPoint == 3 && third != 8) || (zhuangPoint == 4 && third >= 2 && third <= 7)
                    || (zhuangPoint == 5 && third >= 4 && third <= 7) || (zhuangPoint == 6 && (third == 6 || third == 7));
                if (more)
                {
                    dealt[5] = draw();
                    zhuangPoint = (zhuangPoint + Point(dealt[5])) % 10;
                }
            }
            int[] win = new int[Areas];
            win[0] = xianPoint > zhuangPoint ? 1 : 0;
            win[1] = xianPoint > zhuangPoint && xianPoint >= 8 && dealt[2] == 0 ? 1 : 0;
            win[2] = (dealt[0] & 15) == (dealt[1] & 15) ? 1 : 0;
            win[3] = zhuangPoint > xianPoint ? 1 : 0;
            win[4] = zhuangPoint > xianPoint && zhuangPoint >= 8 && dealt[5] == 0 ? 1 : 0;
            win[5] = (dealt[3] & 15) == (dealt[4] & 15) ? 1 : 0;
            win[6] = xianPoint == zhuangPoint ? 1 : 0;
            win[7] = xianPoint == zhuangPoint && (dealt[0] & 15) + (dealt[1] & 15) == (dealt[3] & 15) + (dealt[4] & 15) ? 1 : 0;
            cards = new S_C_SendCard
            {
                byUserCard = dealt, iXPaiXing = new[] { 0, xianPoint, 0, 0, 0 }, iZPaiXing = new[] { 0, zhuangPoint, 0, 0, 0 }, iWinQuYu = win
            };
            road.Add(new LuziData { byZPoint = (byte)zhuangPoint, byXpoint = (byte)xianPoint, byWinResult = (byte)(win[6] == 1 ? 2 : win[0] == 1 ? 1 : 0) });
            if (road.Count > GameConst.GameMaxCount)
            {
                road.RemoveAt(0);
            }
        }

        /// <summary>Pays the winning areas (stake back plus rate); xian and zhuang stakes come back on he.</summary>
        private void Settle()
        {
            foreach (RoomUser one in Seated())
            {
                long[] mine = Mine(one);
                long[] score = new long[Areas];
                long back = 0;
                for (int i = 0; i < Areas; i++)
                {
                    if (mine[i] == 0)
                    {
                        continue;
                    }
                    if (cards.iWinQuYu[i] == 1)
                    {
                        score[i] = mine[i] * Rates[i];
                        back += mine[i] + score[i];
                    }
                    else if (cards.iWinQuYu[6] == 1 && (i == 0 || i == 3))
                    {
                        back += mine[i];
                    }
                    else
                    {
                        score[i] = -mine[i];
                    }
                }
                Pay(one, back);
                long net = Sum(score);
                lock (one.Account.Lock)
                {
                    one.Account.Won += net;
                }
                Send(one, ProtocolID.S_C_GAME_END, new S_C_GameResult
                {
                    byZhuangList = Queue(), i64UserAreaScore = score, i64UserScoreSum = net, i64UserWin = net, i64UserMoney = Money(one), TLuziData = Road(), iNowNtStation = zhuang
                });
            }
        }

        private void ToSeated(int id, Func<RoomUser, object> body)
        {
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)id, body(one));
            }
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

        private static long Sum(long[] values)
        {
            long sum = 0;
            foreach (long v in values)
            {
                sum += v;
            }
            return sum;
        }

        /// <summary>The banker queue: seats in order, 255 after the last.</summary>
        private byte[] Queue()
        {
            byte[] list = new byte[GameConst.PlayerCount];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = (byte)(i < zhuangQueue.Count ? zhuangQueue[i] : 255);
            }
            return list;
        }

        /// <summary>The road, oldest first; rounds not played have xian point 255.</summary>
        private LuziData[] Road()
        {
            LuziData[] data = new LuziData[GameConst.GameMaxCount];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = i < road.Count ? road[i] : new LuziData { byXpoint = 255, byWinResult = 255 };
            }
            return data;
        }
    }
}
