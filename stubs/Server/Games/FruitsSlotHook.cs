// Stand-in for the game's servers: FruitsSlot's table (FruitsSlot.GameLogicTable), a 5x3 fruit slot on
// 9 lines. The station (GS_WAIT_ARGEE) gives the lines and the multiple; bet up/down (81) moves the
// multiple 1..10 (wrapping) and is answered 61 (isEnough 0: the stake is more than the money), max bet
// (90) is answered 70 with the highest multiple the money pays. A spin (82) costs multiple x lines and
// is answered 62 with 15 fruits 0..10 (index row * 5 + column); a line (ilinWin, the 9 patterns
// below) whose first 3..5 fruits from the left are one fruit pays its odds x (count - 2) x multiple.
// The win waits until the client collects it (85, answered 65 with the money after it), or the next
// spin or leaving (the table then forgets the player; the client's 91 gives back the multiple).
// i64UserMoney is the money after the stake. The pond grows by 1% of each stake (91).
// The little Mary bonus (isMary) comes with the Mary fruit (the last) on every reel, one chance for each
// beyond four; each round (83, answered 63) lights one of the 24 border cells (0, 6, 12 and 18 take a
// chance, the others show station.iMaLi in order) and draws 4 centre fruits: a fruit cell pays its odds x
// the multiple, once more for each centre fruit like it, at once. m_GameCount is the chances before the
// round. Random is the table's dice.
using System;
using System.Collections.Generic;
using FruitsSlot;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class FruitsSlotHook : GameHook
    {
        public override string GameName
        {
            get { return "FruitsSlot"; }
        }

        private class Player
        {
            public int Multiple = MinMultiple;
            public long Win;
            public int Mary;
        }

        private const int Lines = 9;
        private const int MinMultiple = 1;
        private const int MaxMultiple = 10;
        private static readonly int[] Odds = { 2, 2, 3, 3, 4, 5, 6, 8, 10, 15, 20 };
        private static readonly int[][] Patterns = {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 },
            new[] { 2, 1, 0, 1, 2 }, new[] { 0, 0, 1, 0, 0 }, new[] { 2, 2, 1, 2, 2 }, new[] { 1, 2, 2, 2, 1 },
            new[] { 1, 0, 0, 0, 1 } };

        public Random Random = new Random();
        private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
        private long pond = 100000;

        public override byte Station(RoomUser user)
        {
            return (byte)GameState.GS_WAIT_ARGEE;
        }

        public override byte[] StationData(RoomUser user)
        {
            Send(user, ProtocolID.ASS_S_UPDATE_POND, new CMD_S_Pond { i64Pond = pond });
            GameStation_Base station = new GameStation_Base();
            station.byGameStation = (byte)GameState.GS_WAIT_ARGEE;
            station.iLineCount = Lines;
            station.iBetBaseMoney = Of(user).Multiple;
            station.i64UserMoney = Money(user);
            station.iMaLi = new int[20];
            for (int i = 0; i < station.iMaLi.Length; i++)
            {
                station.iMaLi[i] = i % Odds.Length;
            }
            station.iMaLiRate = new[] { 2, 5, 10, 20, 50, 100, 200 };
            return HNNetToolKit.Instance.StructToBytes(station);
        }

        public override void OnUp(RoomUser user)
        {
            Collect(user, Of(user));
            players.Remove(user.Account.UserID);
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            Player player = Of(user);
            switch (package.AssID)
            {
                case ProtocolID.ASS_C_ADD_NOTE:
                    CMD_S_AddScore add = (CMD_S_AddScore)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_S_AddScore));
                    int multiple = add.isEnough != 0 ? (player.Multiple >= MaxMultiple ? MinMultiple : player.Multiple + 1)
                        : (player.Multiple <= MinMultiple ? MaxMultiple : player.Multiple - 1);
                    add.isEnough = (byte)((long)multiple * Lines <= Money(user) ? 1 : 0);
                    if (add.isEnough != 0)
                    {
                        player.Multiple = multiple;
                    }
                    add.iAddScore = player.Multiple;
                    Send(user, ProtocolID.ASS_S_ADD_NOTE_RESULT, add);
                    break;
                case ProtocolID.ASS_C_MAX_BET:
                    player.Multiple = (int)Math.Max(MinMultiple, Math.Min(MaxMultiple, Money(user) / Lines));
                    Send(user, ProtocolID.ASS_S_MAX_BET_RESULT, new CMD_C_MaxBet { byDeskStation = 1, iBetMoney = player.Multiple, iLineCount = Lines });
                    break;
                case ProtocolID.ASS_C_SYNC_GAMEDATA:
                    CMD_CS_SyncData sync = (CMD_CS_SyncData)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_CS_SyncData));
                    if (sync.iBetBaseMoney >= MinMultiple && sync.iBetBaseMoney <= MaxMultiple)
                    {
                        player.Multiple = sync.iBetBaseMoney;
                    }
                    break;
                case ProtocolID.ASS_C_START_ROLL:
                    Spin(user, player, (CMD_C_StartRoll)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_StartRoll)));
                    break;
                case ProtocolID.ASS_C_GET_MALI:
                    if (player.Mary > 0)
                    {
                        Mary(user, player);
                    }
                    break;
                case ProtocolID.ASS_C_GET_SCORE:
                    long win = player.Win;
                    Collect(user, player);
                    Send(user, ProtocolID.ASS_S_GETSCORE_RESULT, new CMD_S_WinScore { iWinScore = (int)win, iUser64Money = Money(user) });
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        /// <summary>82: the multiple the table holds for the player must be the one asked, and the stake paid.</summary>
        private void Spin(RoomUser user, Player player, CMD_C_StartRoll roll)
        {
            Collect(user, player);
            if (roll.LineNum != Lines || roll.Straightbet < MinMultiple || roll.Straightbet > MaxMultiple || !Pay(user, -(long)roll.Straightbet * Lines))
            {
                return;
            }
            player.Multiple = roll.Straightbet;
            pond += roll.Straightbet * Lines / 100;
            CMD_S_TypeScroll result = new CMD_S_TypeScroll();
            result.iTypeImgid = new int[15];
            result.ilinWin = new int[9];
            result.iTypeImgHit = new byte[15];
            for (int i = 0; i < 15; i++)
            {
                result.iTypeImgid[i] = Random.Next(Odds.Length);
            }
            for (int line = 0; line < Lines; line++)
            {
                int[] pattern = Patterns[line];
                int fruit = result.iTypeImgid[pattern[0] * 5];
                int count = 1;
                while (count < 5 && result.iTypeImgid[pattern[count] * 5 + count] == fruit)
                {
                    count++;
                }
                if (count < 3)
                {
                    continue;
                }
                result.ilinWin[line] = 1;
                result.iWinScore += Odds[fruit] * (count - 2) * roll.Straightbet;
                for (int column = 0; column < count; column++)
                {
                    result.iTypeImgHit[pattern[column] * 5 + column] = 1;
                }
            }
            int reels = 0, maryFruits = 0;
            for (int column = 0; column < 5; column++)
            {
                int here = 0;
                for (int row = 0; row < 3; row++)
                {
                    here += result.iTypeImgid[row * 5 + column] == Odds.Length - 1 ? 1 : 0;
                }
                reels += here > 0 ? 1 : 0;
                maryFruits += here;
            }
            player.Mary = reels == 5 ? maryFruits - 4 : 0;
            result.isMary = player.Mary > 0 ? 1 : 0;
            int win = result.iWinScore;
            result.iWinType = win == 0 ? 0 : win >= 50 * roll.Straightbet ? 3 : win >= 10 * roll.Straightbet ? 2 : 1;
            result.i64UserMoney = Money(user);
            player.Win = win;
            Send(user, ProtocolID.ASS_S_ROLL_RESULT, result);
            SendToDesk(user.Desk, ProtocolID.ASS_S_UPDATE_POND, new CMD_S_Pond { i64Pond = pond });
        }

        /// <summary>83: one Mary round, paid at once; a corner cell takes a chance.</summary>
        private void Mary(RoomUser user, Player player)
        {
            CMD_S_MaLi mary = new CMD_S_MaLi();
            int cell = Random.Next(24);
            mary.m_TypeIndex = cell;
            mary.m_GameCount = player.Mary;
            mary.m_ThreeTypeId = new int[4];
            mary.byThreeTypeIdsWin = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                mary.m_ThreeTypeId[i] = Random.Next(Odds.Length);
            }
            if (cell % 6 == 0)
            {
                player.Mary--;
            }
            else
            {
                int fruit = (cell - cell / 6 - 1) % Odds.Length;
                mary.m_AddScore = Odds[fruit] * player.Multiple;
                for (int i = 0; i < 4; i++)
                {
                    if (mary.m_ThreeTypeId[i] == fruit)
                    {
                        mary.byThreeTypeIdsWin[i] = 1;
                        mary.m_AddScore += Odds[fruit] * player.Multiple;
                    }
                }
                Pay(user, mary.m_AddScore);
            }
            mary.iUser64Money = Money(user);
            Send(user, ProtocolID.SUB_S_MALI_START, mary);
        }

        private void Collect(RoomUser user, Player player)
        {
            if (player.Win > 0)
            {
                Pay(user, player.Win);
                player.Win = 0;
            }
        }

        private Player Of(RoomUser user)
        {
            Player player;
            if (!players.TryGetValue(user.Account.UserID, out player))
            {
                player = new Player();
                players[user.Account.UserID] = player;
            }
            return player;
        }
    }
}
