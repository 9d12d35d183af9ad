// Stand-in for the game's servers: VelveVia's wheel (VelveVia.GameLogicTable), one a room, rounds on a
// timer: start (55), bets (56; 61 from a player: a chip on area 0..10, 11 repeats last round's bets,
// 12 takes this round's back; answered 61 to everyone seated), spin (57), result (58), settle (60).
// The wheel lands on an animal 0..8 (areas: 0-3 beasts, 4-7 birds, 8 silver shark) or 11 (gold
// shark, paid on area 8 at its own rate); 9 wins with any beast, 10 with any bird. 120 asks the
// pond rank list (the room's users by money won); 121 tells a new player who is at the table.
using System;
using System.Collections.Generic;
using ProtoType;
using Sockets;
using Tools;
using VelveVia;

namespace ServerStandIn
{
    /// <summary>
    /// A one-second timer walks the room through a fixed cycle. From the first wait of 3 seconds,
    /// or after a round, it opens betting for 15 seconds, closes it for 8, shows the result for 2,
    /// and waits 5 after settling. The station answers report that state and the seconds left. Each
    /// player's chips sit in their own array and are added into shared area totals, and every
    /// accepted bet adds a hundredth of its sum to the pond. A new round clears the totals and
    /// keeps each non-empty array as that player's repeat bet. Settling draws the gold shark 2
    /// times in 100, otherwise 0..8, then pays each seated player and adds the net to the account's
    /// won total under its lock.
    /// </summary>
    public class VelveViaHook : GameHook
    {
        public override string GameName
        {
            get { return "VelveVia"; }
        }

        private const int Areas = 11;
        private const int GoldShark = 11;
        private static readonly int[] Rates = { 8, 12, 8, 6, 12, 8, 8, 6, 24, 2, 2, 100 };
        private static readonly int[] Chips = { 10, 100, 1000, 5000, 10000, 50000 };
        private const long SingleLimit = 500000;
        private const int BetTime = 15;

        private readonly Random random = new Random();
        private GameState state = GameState.GS_WAIT_SETGAME;
        private int left = 3;
        private long pond = 1000000;
        private readonly List<int> history = new List<int>();
        private readonly int[] totals = new int[Areas];
        private readonly Dictionary<int, int[]> bets = new Dictionary<int, int[]>();
        private readonly Dictionary<int, int[]> lastBets = new Dictionary<int, int[]>();
        private readonly Dictionary<int, long> won = new Dictionary<int, long>();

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

        /// <summary>The snapshot of the state; the new player also hears who is at the table (121).</summary>
        public override byte[] StationData(RoomUser user)
        {
            foreach (RoomUser one in Seated())
            {
                Send(user, (uint)VelveViaAssistantID.ASSI_GS_USER_JOIN_GAME, Row(one, Money(one)));
                if (one != user)
                {
                    Send(one, (uint)VelveViaAssistantID.ASSI_GS_USER_JOIN_GAME, Row(user, Money(user)));
                }
            }
            Send(user, (uint)VelveViaAssistantID.ASSI_GS_UPDATE_POND, new CMD_S_Pond { i64Pond = pond });
            switch (state)
            {
                case GameState.GS_XIAZHU_FINISH:
                case GameState.GS_KAIJIANG:
                    return HNNetToolKit.Instance.StructToBytes(new GameStation_KaiJiang());
                case GameState.GS_GAME_FINISH:
                    long realMoney;
                    won.TryGetValue(user.Account.UserID, out realMoney);
                    return HNNetToolKit.Instance.StructToBytes(new GameStation_GameFinish { ab = Snapshot(user), iRealMoney = realMoney });
                default:
                    return HNNetToolKit.Instance.StructToBytes(new GameStation_Waite { ab = Snapshot(user), iMyMoney = Money(user) });
            }
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            switch (package.AssID)
            {
                case (uint)VelveViaAssistantID.ASS_GS_ADD_NOTE:
                    Bet(user, (GameXiaZhuRsp)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(GameXiaZhuRsp)));
                    break;
                case (uint)VelveViaAssistantID.ASSI_GS_POND_RANKLIST:
                    List<RoomUser> users = new List<RoomUser>(Room.Users);
                    users.Sort((a, b) => Won(b).CompareTo(Won(a)));
                    foreach (RoomUser one in users)
                    {
                        Send(user, (uint)VelveViaAssistantID.ASSI_GS_POND_RANKLIST, Row(one, Won(one)));
                    }
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Bet(RoomUser user, GameXiaZhuRsp request)
        {
            if (state != GameState.GS_XIAZHU || !user.Seated)
            {
                return;
            }
            int[] mine = Mine(user);
            GameXiaZhuRsp answer = new GameXiaZhuRsp { iType = request.iType, bDeskStation = (byte)user.Seat };
            if (request.iType == 12)
            {
                long back = 0;
                for (int i = 0; i < Areas; i++)
                {
                    back += mine[i];
                    totals[i] -= mine[i];
                    mine[i] = 0;
                }
                Pay(user, back);
            }
            else
            {
                int[] wanted = new int[Areas];
                int[] last;
                if (request.iType == 11)
                {
                    if (lastBets.TryGetValue(user.Account.UserID, out last))
                    {
                        Array.Copy(last, wanted, Areas);
                    }
                }
                else if (request.iType >= 0 && request.iType < Areas && Array.IndexOf(Chips, request.iNoteNum) >= 0)
                {
                    wanted[request.iType] = request.iNoteNum;
                    answer.iNoteNum = request.iNoteNum;
                }
                long sum = 0;
                foreach (int v in wanted)
                {
                    sum += v;
                }
                if (Sum(mine) + sum > SingleLimit || !Pay(user, -sum))
                {
                    answer.bError = 1;
                }
                else
                {
                    for (int i = 0; i < Areas; i++)
                    {
                        mine[i] += wanted[i];
                        totals[i] += wanted[i];
                    }
                    pond += sum / 100;
                }
            }
            answer.iOwnNotes = (int[])mine.Clone();
            answer.iOwnAllCountNote = (int)Sum(mine);
            answer.iUserMoney = Money(user);
            answer.iNotebyregion = (int[])totals.Clone();
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)VelveViaAssistantID.ASS_GS_ADD_NOTE, answer);
                if (one != user)
                {
                    Send(one, (uint)VelveViaAssistantID.ASSI_GS_UPDATE_USER_BET, new CMD_S_UpdateBet { UserId = user.Account.UserID });
                    Send(one, (uint)VelveViaAssistantID.ASSI_GS_UPDATE_USER_MONEY, new CMD_S_UpdateMoney { UserId = user.Account.UserID, iUserMoney = answer.iUserMoney });
                }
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
                case GameState.GS_XIAZHU:
                    state = GameState.GS_XIAZHU_FINISH;
                    left = 8;
                    ToSeated(VelveViaAssistantID.ASS_GS_PLAY_STATE, u => new GamePlay());
                    break;
                case GameState.GS_XIAZHU_FINISH:
                    state = GameState.GS_KAIJIANG;
                    left = 2;
                    ToSeated(VelveViaAssistantID.ASS_GS_PLAY_RESULT, u => new GamePlayResult());
                    break;
                case GameState.GS_KAIJIANG:
                    state = GameState.GS_GAME_FINISH;
                    left = 5;
                    Settle();
                    break;
                default:
                    state = GameState.GS_XIAZHU;
                    left = BetTime;
                    Array.Clear(totals, 0, Areas);
                    foreach (KeyValuePair<int, int[]> pair in bets)
                    {
                        if (Sum(pair.Value) > 0)
                        {
                            lastBets[pair.Key] = pair.Value;
                        }
                    }
                    bets.Clear();
                    won.Clear();
                    ToSeated(VelveViaAssistantID.ASS_GS_GAME_START, u => new GameBeginStruct
                    {
                        iBaseNote = Chips[0], iLimitNote = SingleLimit, iMyMoney = Money(u), iSingleNoteLimit = SingleLimit,
                        imultiplying = (int[])Rates.Clone(), itime = BetTime, iBetValue = (int[])Chips.Clone()
                    });
                    ToSeated(VelveViaAssistantID.ASSI_GS_UPDATE_POND, u => new CMD_S_Pond { i64Pond = pond });
                    ToSeated(VelveViaAssistantID.ASS_GS_NOTE_STATE, u => new GameNote { itime = BetTime });
                    break;
            }
        }

        private void Settle()
        {
            int animal = random.Next(100) < 2 ? GoldShark : random.Next(9);
            history.Add(animal);
            if (history.Count > 10)
            {
                history.RemoveAt(0);
            }
            foreach (RoomUser one in Seated())
            {
                int[] mine = Mine(one);
                long win = 0;
                for (int area = 0; area < Areas; area++)
                {
                    if (mine[area] == 0)
                    {
                        continue;
                    }
                    bool hit = area == animal || (area == 8 && animal == GoldShark) || (area == 9 && animal <= 3) || (area == 10 && animal >= 4 && animal <= 7);
                    if (hit)
                    {
                        win += (long)mine[area] * Rates[area == 8 && animal == GoldShark ? GoldShark : area];
                    }
                }
                Pay(one, win);
                long net = win - Sum(mine);
                lock (one.Account.Lock)
                {
                    one.Account.Won += net;
                }
                won[one.Account.UserID] = win;
                Send(one, (uint)VelveViaAssistantID.ASS_GS_FINISH, new GameEndMsg
                {
                    iDesktionChageMoney = (int)net, iOwnAllNote = (int)Sum(mine), iHistory = History(), iRealMoney = win,
                    bIsShowResult = 1, iWinType = win > 0 ? 0 : -1, iAnimalType = animal, i64UserMoney = Money(one)
                });
            }
        }

        private void ToSeated(VelveViaAssistantID id, Func<RoomUser, object> body)
        {
            foreach (RoomUser one in Seated())
            {
                Send(one, (uint)id, body(one));
            }
        }

        private int[] Mine(RoomUser user)
        {
            int[] mine;
            if (!bets.TryGetValue(user.Account.UserID, out mine))
            {
                mine = new int[Areas];
                bets[user.Account.UserID] = mine;
            }
            return mine;
        }

        private static long Sum(int[] values)
        {
            long sum = 0;
            foreach (int v in values)
            {
                sum += v;
            }
            return sum;
        }

        private static long Won(RoomUser user)
        {
            lock (user.Account.Lock)
            {
                return user.Account.Won;
            }
        }

        private int[] History()
        {
            int[] data = new int[10];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = i < history.Count ? history[i] : -1;
            }
            return data;
        }

        private GameStation_0 Snapshot(RoomUser user)
        {
            return new GameStation_0
            {
                bGameStation = (byte)state, iMyMoney = Money(user), iSingleNoteLimit = SingleLimit, imultiplying = (int[])Rates.Clone(),
                itime = left, iHistory = History(), iOwnNotes = (int[])Mine(user).Clone(), iBetValue = (int[])Chips.Clone(), iAllNotes = (int[])totals.Clone()
            };
        }

        private static CMD_S_PondRankList Row(RoomUser user, long money)
        {
            string name;
            int logo;
            lock (user.Account.Lock)
            {
                name = user.Account.NickName;
                logo = (int)user.Account.LogoID;
            }
            return new CMD_S_PondRankList { UserId = user.Account.UserID, Money = money, bLogoID = logo, szName = HNNetToolKit.Instance.StringToSbyteArray(name ?? "") };
        }
    }
}
