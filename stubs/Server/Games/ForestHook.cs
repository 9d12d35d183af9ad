// Stand-in for the game's servers: Forest (the animal wheel). One table a room: bet phase (55, bets 56
// answered 57 or 70, exchange 60 answered 61), the spin (58), the settlement (59) and a pause, on
// a timer. Chips are bought with gold at the room's rate and go back to gold when the player stands up.
using System;
using System.Collections.Generic;
using Forest;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class ForestHook : GameHook
    {
        private const byte GS_BET = 20;
        private const byte GS_PLAY_GAME = 22;
        private const byte GS_WAIT_NEXT = 23;
        private const int BetTime = 15;
        private const int PlayTime = 20;
        private const int ResultTime = 5;
        private const int Rate = 10;
        private const int AreaLimit = 10000;
        private static readonly int[] NoteValues = { 1, 5, 10, 50, 100, 500 };
        private static readonly int[] Multiplying = { 8, 7, 5, 13, 11, 7, 23, 20, 12, 46, 40, 25 };

        private class Player
        {
            public long Chips;
            public int[] Bet = new int[13];
        }

        private readonly Dictionary<RoomUser, Player> players = new Dictionary<RoomUser, Player>();
        private readonly Random random = new Random();
        private readonly List<THistory> history = new List<THistory>();
        private byte[] animals = new byte[24];
        private byte[] colors = { 2, 1, 3, 2, 3, 3, 3, 2, 2, 3, 1, 1, 1, 1, 2, 2, 1, 3, 2, 3, 1, 1, 3, 2 };
        private byte phase = GS_BET;
        private int rest = BetTime;
        private int round;
        private T_SC_Result result;

        public override string GameName
        {
            get { return "Forest"; }
        }

        protected override void Init()
        {
            for (int i = 0; i < animals.Length; i++)
            {
                animals[i] = (byte)(i % 4 + 1);
            }
            Every(1, Tick);
        }

        public override byte Station(RoomUser user)
        {
            return phase;
        }

        public override byte[] StationData(RoomUser user)
        {
            T_SC_GameStationBase info = Base(user);
            if (phase == GS_PLAY_GAME)
            {
                T_SC_GamePlayStation play = new T_SC_GamePlayStation();
                play.baseinfo = info;
                play.result = result;
                play.iOwnNotes = (int[])Of(user).Bet.Clone();
                return HNNetToolKit.Instance.StructToBytes(play);
            }
            if (phase == GS_BET)
            {
                T_SC_GameBetStation bet = new T_SC_GameBetStation();
                bet.baseinfo = info;
                return HNNetToolKit.Instance.StructToBytes(bet);
            }
            return HNNetToolKit.Instance.StructToBytes(info);
        }

        public override void OnSit(RoomUser user)
        {
            Of(user);
        }

        /// <summary>Chips left go back to gold.</summary>
        public override void OnUp(RoomUser user)
        {
            Player player;
            if (players.TryGetValue(user, out player))
            {
                Pay(user, player.Chips * Rate);
                players.Remove(user);
            }
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            switch (package.AssID)
            {
                case ProtocolDefine.ASS_XIAZHU:
                    Bet(user, (T_CS_BetPackage)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(T_CS_BetPackage)));
                    break;
                case ProtocolDefine.ASS_EXCHANGE:
                    Exchange(user, (T_CSC_Exchange)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(T_CSC_Exchange)));
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private Player Of(RoomUser user)
        {
            Player player;
            if (!players.TryGetValue(user, out player))
            {
                player = new Player();
                players[user] = player;
            }
            return player;
        }

        /// <summary>56: the whole table of the user's bets (in chips, the last the total); 57 or 70.</summary>
        private void Bet(RoomUser user, T_CS_BetPackage bet)
        {
            Player player = Of(user);
            int total = 0;
            bool allowed = phase == GS_BET;
            for (int i = 0; i < 12; i++)
            {
                allowed &= bet.iBetArea[i] >= 0 && bet.iBetArea[i] <= AreaLimit;
                total += bet.iBetArea[i];
            }
            if (!allowed || total > player.Chips)
            {
                Send(user, ProtocolDefine.ASS_XIAZHU_RESULT_ERROR, BitConverter.GetBytes(allowed ? 1 : 2));
                return;
            }
            Array.Copy(bet.iBetArea, player.Bet, 12);
            player.Bet[12] = total;
            T_SC_BetPackageResult reply = new T_SC_BetPackageResult();
            reply.iBetArea = (int[])player.Bet.Clone();
            reply.iOwerRestBet = (int)(player.Chips - total);
            Send(user, ProtocolDefine.ASS_XIAZHU_RESULT, reply);
        }

        /// <summary>60: buys iNote chips at Rate gold each; 61 with the chips and gold after.</summary>
        private void Exchange(RoomUser user, T_CSC_Exchange exchange)
        {
            Player player = Of(user);
            if (exchange.iNote > 0 && Pay(user, -exchange.iNote * Rate))
            {
                player.Chips += exchange.iNote;
            }
            T_CSC_Exchange_Result reply = new T_CSC_Exchange_Result();
            reply.CurruntChip = player.Chips - player.Bet[12];
            reply.CurruntGold = Money(user);
            Send(user, ProtocolDefine.ASS_EXCHANGE_RESULT, reply);
        }

        private void Tick()
        {
            if (--rest > 0)
            {
                return;
            }
            if (phase == GS_BET)
            {
                phase = GS_PLAY_GAME;
                rest = PlayTime;
                Spin();
            }
            else if (phase == GS_PLAY_GAME)
            {
                phase = GS_WAIT_NEXT;
                rest = ResultTime;
                Settle();
            }
            else
            {
                phase = GS_BET;
                rest = BetTime;
                foreach (RoomUser user in Seated())
                {
                    Send(user, ProtocolDefine.ASS_BEGIN, new byte[] { 1 });
                }
            }
        }

        private List<RoomUser> Seated()
        {
            return Room.Users.FindAll(u => u.Seated && players.ContainsKey(u));
        }

        /// <summary>
        /// 58: the pointer stops at a random slot; the animal ring turns whole rounds (first animal
        /// 0), so the slot's animal and colour win. Win area: rabbit 1-3, monkey 4-6, panda 7-9,
        /// lion 10-12, each red, green, yellow (the client's AwardResult).
        /// </summary>
        private void Spin()
        {
            round++;
            int finger = random.Next(24);
            byte animal = animals[finger];
            byte color = colors[finger];
            int[] animalBase = { 0, 9, 6, 3, 0 };
            int[] colorOffset = { 0, 1, 3, 2 };
            byte area = (byte)(animalBase[animal] + colorOffset[color]);
            int[] recordBase = { 0, 8, 22, 1, 15 };
            int[] recordColor = { 0, 0, 2, 1 };
            THistory record = new THistory();
            record.byHistoryPic = (byte)(recordBase[animal] + recordColor[color]);
            record.byMultiple = (byte)Multiplying[area - 1];
            history.Add(record);
            if (history.Count > 10)
            {
                history.RemoveAt(0);
            }
            result = new T_SC_Result();
            result.byplaytime = round;
            result.byResultNum = 1;
            result.byMultiple = 1;
            result.byfirstAnimal = new byte[12];
            result.byStopRunAinamalNum = new byte[12];
            result.byFinger = new byte[12];
            result.byFinger[0] = (byte)finger;
            result.bywinArea = new byte[11];
            result.bywinArea[0] = area;
            result.ByWinAreaNum = 1;
            result.byHistoryLen = (byte)history.Count;
            result.tHistory = History();
            result.byResultAnimal = new byte[11];
            result.byResultAnimal[0] = animal;
            result.byResultColor = new byte[11];
            result.byResultColor[0] = color;
            foreach (RoomUser user in Seated())
            {
                Send(user, ProtocolDefine.ASS_PLAY_GAME, result);
            }
        }

        /// <summary>59: each player's bets are paid at the winning area's odds; the next ring order.</summary>
        private void Settle()
        {
            int area = result.bywinArea[0] - 1;
            animals = Shuffle(animals);
            foreach (RoomUser user in Seated())
            {
                Player player = players[user];
                long win = (long)player.Bet[area] * Multiplying[area];
                long noted = player.Bet[12];
                player.Chips += win - noted;
                T_SC_GameFinishResult finish = new T_SC_GameFinishResult();
                finish.byColor = (byte[])colors.Clone();
                finish.byAnimal = (byte[])animals.Clone();
                finish.Point = result.byFinger[0];
                finish.i64dWinMoney = win;
                finish.i64dNoteMoney = noted;
                finish.iOwerNote = player.Chips;
                finish.iOwerMoney = Money(user);
                Send(user, ProtocolDefine.ASS_NEWTURN_START, finish);
                player.Bet = new int[13];
            }
        }

        private byte[] Shuffle(byte[] order)
        {
            byte[] copy = (byte[])order.Clone();
            for (int i = copy.Length - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                byte swap = copy[i];
                copy[i] = copy[j];
                copy[j] = swap;
            }
            return copy;
        }

        private THistory[] History()
        {
            THistory[] list = new THistory[10];
            history.CopyTo(list);
            return list;
        }

        private T_SC_GameStationBase Base(RoomUser user)
        {
            T_SC_GameStationBase info = new T_SC_GameStationBase();
            info.byBeginTime = 3;
            info.byBetTime = BetTime;
            info.byWaitTime = ResultTime;
            info.byPlayTime = PlayTime;
            info.byResultTime = ResultTime;
            info.byRestTime = rest;
            info.byColor = (byte[])colors.Clone();
            info.byAnimal = (byte[])animals.Clone();
            info.HistoryLength = (byte)history.Count;
            info.iAreaNoteLimit = AreaLimit;
            info.iRateMoney = Rate;
            info.iRateBet = 1;
            info.iMultiplying = (int[])Multiplying.Clone();
            info.iNoteValue = (int[])NoteValues.Clone();
            info.tHistory = History();
            info.byRunRound = (byte)(round % 100);
            info.byRunRestTime = (byte)rest;
            info.currentMoney = Money(user);
            return info;
        }
    }
}
