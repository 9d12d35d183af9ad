// Stand-in for the game's servers: MoreWealthMoreLuck (5x3 slot, 25 lines). A spin (82) costs
// multiple x lines x base and is answered with its symbols and win (62); the multiple goes up and down
// (66); standing up forgets it, and the client coming back gives it again (96), answered as a change
// (66); five of the top symbol on a row win half the pond, and the winners (the latest ten) are the
// jackpot rank (100), answered with its rows and an end row (userId 0). Random is the table's dice.
using System;
using System.Collections.Generic;
using MoreWealthMoreLuck;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class MoreWealthHook : GameHook
    {
        private const byte GS_WAIT_ARGEE = 1;
        private const int Lines = 25;
        private const int BaseMultipler = 1;
        private const int MaxMultiple = 10;
        private const int Symbols = 9;
        private readonly Dictionary<RoomUser, int> multiples = new Dictionary<RoomUser, int>();
        public Random Random = new Random();
        private readonly List<CMD_S_Pond_Win_User> winners = new List<CMD_S_Pond_Win_User>();
        private long pond = 100000;

        public override string GameName
        {
            get { return "MoreWealth"; }
        }

        public override byte Station(RoomUser user)
        {
            return GS_WAIT_ARGEE;
        }

        public override byte[] StationData(RoomUser user)
        {
            CMD_S_GameStation station = new CMD_S_GameStation();
            station.byGameStation = GS_WAIT_ARGEE;
            station.iLineCount = Lines;
            station.i64UserMoney = Money(user);
            station.i64Pond = pond;
            station.iMultiple = Multiple(user);
            station.iBaseMultipler = BaseMultipler;
            return HNNetToolKit.Instance.StructToBytes(station);
        }

        public override void OnUp(RoomUser user)
        {
            multiples.Remove(user);
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            switch (package.AssID)
            {
                case ProtocolID.ASS_C_START_ROLL:
                    Spin(user);
                    break;
                case ProtocolID.ASS_S_MSG_ADD_BeiShu:
                    CMD_C_ADD_BeiShu add = (CMD_C_ADD_BeiShu)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_ADD_BeiShu));
                    multiples[user] = Math.Max(1, Math.Min(MaxMultiple, Multiple(user) + (add.iAdd == 1 ? 1 : -1)));
                    CMD_S_ADD_BeiShu reply = new CMD_S_ADD_BeiShu();
                    reply.curBeiShu = Multiple(user);
                    reply.scrollScore = Bet(user);
                    Send(user, ProtocolID.ASS_S_MSG_ADD_BeiShu, reply);
                    break;
                case ProtocolID.ASS_C_SYNC_GAMEDATA:
                    CMD_C_SyncGameData sync = (CMD_C_SyncGameData)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_SyncGameData));
                    multiples[user] = Math.Max(1, Math.Min(MaxMultiple, sync.iBaseMultipler));
                    CMD_S_ADD_BeiShu synced = new CMD_S_ADD_BeiShu();
                    synced.curBeiShu = Multiple(user);
                    synced.scrollScore = Bet(user);
                    Send(user, ProtocolID.ASS_S_MSG_ADD_BeiShu, synced);
                    break;
                case ProtocolID.ASS_S_Win_User_Pond_List:
                    for (int i = winners.Count - 1; i >= 0 && i >= winners.Count - 10; i--)
                    {
                        Send(user, ProtocolID.ASS_S_Win_User_Pond_List, winners[i]);
                    }
                    CMD_S_Pond_Win_User end = new CMD_S_Pond_Win_User();
                    end.szName = new sbyte[64];
                    Send(user, ProtocolID.ASS_S_Win_User_Pond_List, end);
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private int Multiple(RoomUser user)
        {
            int multiple;
            return multiples.TryGetValue(user, out multiple) ? multiple : 1;
        }

        private int Bet(RoomUser user)
        {
            return Multiple(user) * Lines * BaseMultipler;
        }

        /// <summary>
        /// 62: 15 symbols (1..Symbols; index column x 3 + row); the three rows are the lines paid:
        /// three or more alike from the left pay the line bet times 2, 5 or 10.
        /// </summary>
        private void Spin(RoomUser user)
        {
            int bet = Bet(user);
            if (!Pay(user, -bet))
            {
                return;
            }
            CMD_S_TypeScroll result = new CMD_S_TypeScroll();
            result.iTypeImgid = new int[15];
            result.iLine = new int[Lines];
            result.iHitImgid = new byte[15];
            for (int i = 0; i < 15; i++)
            {
                result.iTypeImgid[i] = Random.Next(1, Symbols + 1);
            }
            int lineBet = bet / Lines;
            int[] pays = { 0, 0, 0, 2, 5, 10 };
            for (int row = 0; row < 3; row++)
            {
                int run = 1;
                while (run < 5 && result.iTypeImgid[run * 3 + row] == result.iTypeImgid[row])
                {
                    run++;
                }
                if (run >= 3)
                {
                    result.iLine[row] = 1;
                    result.iWinMoney += lineBet * pays[run];
                    for (int col = 0; col < run; col++)
                    {
                        result.iHitImgid[col * 3 + row] = 1;
                    }
                    if (run == 5 && result.iTypeImgid[row] == Symbols && result.i64WinPond == 0)
                    {
                        result.i64WinPond = pond / 2;
                    }
                }
            }
            result.iWinType = result.iWinMoney > 0 ? 1 : 0;
            // the money after the stake: the client adds the win it shows (ShowTurnResult.GoBackHome)
            result.lUserMoney = Money(user);
            Pay(user, result.iWinMoney + result.i64WinPond);
            if (result.i64WinPond > 0)
            {
                pond -= result.i64WinPond;
                CMD_S_Pond_Win_User winner = new CMD_S_Pond_Win_User();
                winner.userId = user.Account.UserID;
                winner.iLogoID = (int)user.Account.LogoID;
                winner.winPondValue = (int)result.i64WinPond;
                winner.iTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                winner.szName = TcpStandIn.Field(user.Account.NickName ?? "", 64);
                winners.Add(winner);
            }
            pond += bet / 10;
            Send(user, ProtocolID.ASS_S_ROLL_RESULT, result);
        }
    }
}
