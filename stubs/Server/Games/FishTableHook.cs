// Stand-in for the game's servers: the table of the fish shooters (Fisherman3D, EastSeaCatching,
// WuKongWithSeaEx), whose packets have the same ids and fields, each in its game's namespace. The
// station (GS_WAIT_SETGAME) gives the gun multiples and the fish table; fish swim in on a timer per
// desk (101, the kinds the game's own tables cover); a shot (2 CMD_C_UserFire) in the multiples is paid
// from the shooter's money and echoed to the desk (104 CMD_S_UserFire, fish_score = the money left); a
// hit (3 CMD_C_CatchFish) by an unspent shot of the shooter on a live fish catches it with odds 1 in
// the fish's multiple, pays shot multiple x fish multiple and tells the desk (105 CMD_S_CatchFish).
// Where the game has a sweep fish (SweepKind), every twentieth fish is one: its catch is told as the start
// of its sweep (108); the sweep's catch list (4) of live fish is paid once at the sweep shot's multiple (109).
// Admin requests (6, 11..17) are a super user's: nobody here is one, so they get no answer.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public abstract class FishTableHook : GameHook
    {
        private const uint C_USER_FIRE = 2;
        private const uint C_CATCH_FISH = 3;
        private const uint C_CATCH_SWEEP_FISH = 4;
        private const uint S_FISH_TRACE = 101;
        private const uint S_USER_FIRE = 104;
        private const uint S_CATCH_FISH = 105;
        private const uint S_CATCH_SWEEP_FISH = 108;
        private const uint S_CATCH_SWEEP_FISH_RESULT = 109;
        protected const int MinMultiple = 10;
        protected const int MaxMultiple = 100;
        protected const int MultipleStep = 10;
        private const int FishPerWave = 4;
        /// <summary>Seconds a fish lives before it has swum off.</summary>
        private const int FishLife = 60;

        /// <summary>The game's namespace, where its packets are.</summary>
        protected abstract string Namespace { get; }

        /// <summary>Each fish kind's multiple, as the game's own table has them.</summary>
        protected abstract int[] FishMultiple { get; }

        /// <summary>The kind of the game's sweep fish (its sweep bomb), or -1 for none.</summary>
        protected virtual int SweepKind
        {
            get { return -1; }
        }

        /// <summary>The speed the station gives a kind, in the type of the game's fish_speed.</summary>
        protected abstract object Speed(int kind);

        private class LiveFish
        {
            public int Kind;
            public DateTime Until;
        }

        private Random random = new Random();

        /// <summary>The table's dice (a test may set its own).</summary>
        public Random Random
        {
            get { return random; }
            set { random = value; }
        }

        private int nextFish = 1;
        /// <summary>Live fish by desk, then by id.</summary>
        private readonly Dictionary<int, Dictionary<int, LiveFish>> fish = new Dictionary<int, Dictionary<int, LiveFish>>();
        /// <summary>Each user's shots in flight (bullet id to multiple), by user id.</summary>
        private readonly Dictionary<int, Dictionary<int, int>> shots = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>Sweep fish caught whose sweep is not yet in: fish id to the user id and the shot's multiple.</summary>
        private readonly Dictionary<int, KeyValuePair<int, int>> sweeps = new Dictionary<int, KeyValuePair<int, int>>();

        protected override void Init()
        {
            Every(3, Spawn);
        }

        public override byte Station(RoomUser user)
        {
            return 0;
        }

        public override byte[] StationData(RoomUser user)
        {
            byte[] config = Make("CMD_S_GameConfig");
            Put(config, "CMD_S_GameConfig", "exchange_ratio_userscore", 1);
            Put(config, "CMD_S_GameConfig", "exchange_ratio_fishscore", 1);
            Put(config, "CMD_S_GameConfig", "exchange_count", 1);
            Put(config, "CMD_S_GameConfig", "min_bullet_multiple", MinMultiple);
            Put(config, "CMD_S_GameConfig", "max_bullet_multiple", MaxMultiple);
            Put(config, "CMD_S_GameConfig", "oneAdd_bullet_multiple", MultipleStep);
            for (int i = 0; i < FishMultiple.Length; i++)
            {
                foreach (string name in new[] { "fish_multiple", "fish_multiple_min", "fish_multiple_max" })
                {
                    Put(config, "CMD_S_GameConfig", name, FishMultiple[i], i);
                }
                Put(config, "CMD_S_GameConfig", "fish_speed", Speed(i), i);
            }
            byte[] status = Make("CMD_S_GameStatus");
            Put(status, "CMD_S_GameStatus", "game_version", 1);
            foreach (RoomUser one in AtDesk(user.Desk))
            {
                Put(status, "CMD_S_GameStatus", "fish_score", Money(one), one.Seat);
            }
            byte[] station = Make("GameStation");
            Array.Copy(config, 0, station, Offset("GameStation", "gameConfig"), config.Length);
            Array.Copy(status, 0, station, Offset("GameStation", "GameStatus"), status.Length);
            return station;
        }

        public override void OnUp(RoomUser user)
        {
            shots.Remove(user.Account.UserID);
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (!user.Seated)
            {
                return;
            }
            switch (package.AssID)
            {
                case C_USER_FIRE:
                    Fire(user, Read("CMD_C_UserFire", package));
                    break;
                case C_CATCH_FISH:
                    Catch(user, Read("CMD_C_CatchFish", package));
                    break;
                case C_CATCH_SWEEP_FISH:
                    Sweep(user, Read("CMD_C_CatchSweepFish", package));
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Fire(RoomUser user, byte[] fire)
        {
            int multiple = Get(fire, "CMD_C_UserFire", "bullet_mulriple");
            if (multiple < MinMultiple || multiple > MaxMultiple || !Pay(user, -multiple))
            {
                return;
            }
            Dictionary<int, int> mine;
            if (!shots.TryGetValue(user.Account.UserID, out mine))
            {
                mine = new Dictionary<int, int>();
                shots[user.Account.UserID] = mine;
            }
            mine[Get(fire, "CMD_C_UserFire", "bullet_id")] = multiple;
            // The echo holds the shot's fields as sent, with the shooter's chair and money.
            byte[] echo = Make("CMD_S_UserFire");
            foreach (FieldInfo f in Packet("CMD_C_UserFire").GetFields())
            {
                int from = Offset("CMD_C_UserFire", f.Name);
                Array.Copy(fire, from, echo, Offset("CMD_S_UserFire", f.Name), Marshal.SizeOf(f.FieldType));
            }
            Put(echo, "CMD_S_UserFire", "chair_id", (short)user.Seat);
            Put(echo, "CMD_S_UserFire", "bIsRobot", (byte)0);
            Put(echo, "CMD_S_UserFire", "fish_score", Money(user));
            SendToDesk(user.Desk, S_USER_FIRE, echo);
        }

        private void Catch(RoomUser user, byte[] hit)
        {
            int bullet = Get(hit, "CMD_C_CatchFish", "bullet_id");
            int fishId = Get(hit, "CMD_C_CatchFish", "fish_id");
            Dictionary<int, int> mine;
            int multiple;
            Dictionary<int, LiveFish> live;
            LiveFish target;
            if (!shots.TryGetValue(user.Account.UserID, out mine) || !mine.TryGetValue(bullet, out multiple)
                || !fish.TryGetValue(user.Desk, out live) || !live.TryGetValue(fishId, out target))
            {
                return;
            }
            mine.Remove(bullet);
            if (random.Next(FishMultiple[target.Kind]) != 0)
            {
                return;
            }
            live.Remove(fishId);
            long win = (long)multiple * FishMultiple[target.Kind];
            Pay(user, win);
            if (target.Kind == SweepKind)
            {
                sweeps[fishId] = new KeyValuePair<int, int>(user.Account.UserID, multiple);
                byte[] sweep = Make("CMD_S_CatchSweepFish");
                Put(sweep, "CMD_S_CatchSweepFish", "chair_id", (short)user.Seat);
                Put(sweep, "CMD_S_CatchSweepFish", "fish_id", fishId);
                Put(sweep, "CMD_S_CatchSweepFish", "i64FishSocre", win);
                SendToDesk(user.Desk, S_CATCH_SWEEP_FISH, sweep);
                return;
            }
            byte[] caught = Make("CMD_S_CatchFish");
            Put(caught, "CMD_S_CatchFish", "chair_id", (short)user.Seat);
            Put(caught, "CMD_S_CatchFish", "fish_id", fishId);
            Put(caught, "CMD_S_CatchFish", "fish_kind", target.Kind);
            Put(caught, "CMD_S_CatchFish", "fish_score", win);
            Put(caught, "CMD_S_CatchFish", "i64UserFishScore_", Money(user));
            SendToDesk(user.Desk, S_CATCH_FISH, caught);
        }

        private void Sweep(RoomUser user, byte[] sweep)
        {
            int fishId = Get(sweep, "CMD_C_CatchSweepFish", "fish_id");
            KeyValuePair<int, int> sweeper;
            Dictionary<int, LiveFish> live;
            if (!sweeps.TryGetValue(fishId, out sweeper) || sweeper.Key != user.Account.UserID || !fish.TryGetValue(user.Desk, out live))
            {
                return;
            }
            sweeps.Remove(fishId);
            byte[] result = Make("CMD_S_CatchSweepFishResult");
            int count = 0;
            long sum = 0;
            for (int i = 0; i < Math.Min(Get(sweep, "CMD_C_CatchSweepFish", "catch_fish_count"), 200); i++)
            {
                int id = BitConverter.ToInt32(sweep, Offset("CMD_C_CatchSweepFish", "catch_fish_id") + 4 * i);
                LiveFish caught;
                if (live.TryGetValue(id, out caught))
                {
                    live.Remove(id);
                    Put(result, "CMD_S_CatchSweepFishResult", "catch_fish_id", id, count);
                    Put(result, "CMD_S_CatchSweepFishResult", "fish_score", sweeper.Value * FishMultiple[caught.Kind], count++);
                    sum += sweeper.Value * FishMultiple[caught.Kind];
                }
            }
            Pay(user, sum);
            Put(result, "CMD_S_CatchSweepFishResult", "chair_id", (short)user.Seat);
            Put(result, "CMD_S_CatchSweepFishResult", "fish_id", fishId);
            Put(result, "CMD_S_CatchSweepFishResult", "catch_fish_count", count);
            Put(result, "CMD_S_CatchSweepFishResult", "fish_score_Sum", sum);
            Put(result, "CMD_S_CatchSweepFishResult", "i64UserFishScore_", Money(user));
            SendToDesk(user.Desk, S_CATCH_SWEEP_FISH_RESULT, result);
        }

        /// <summary>A wave of fish for each desk someone sits at; fish past their life are dropped.</summary>
        private void Spawn()
        {
            HashSet<int> desks = new HashSet<int>();
            foreach (RoomUser one in Room.Users)
            {
                if (one.Seated)
                {
                    desks.Add(one.Desk);
                }
            }
            foreach (int desk in desks)
            {
                Dictionary<int, LiveFish> live;
                if (!fish.TryGetValue(desk, out live))
                {
                    live = new Dictionary<int, LiveFish>();
                    fish[desk] = live;
                }
                foreach (int id in new List<int>(live.Keys))
                {
                    if (live[id].Until < DateTime.UtcNow)
                    {
                        live.Remove(id);
                    }
                }
                List<byte> wave = new List<byte>();
                for (int i = 0; i < FishPerWave; i++)
                {
                    // Small fish come far more often than big ones.
                    int kind = SweepKind >= 0 && nextFish % 20 == 0 ? SweepKind : Math.Min(FishMultiple.Length - 1, (int)(FishMultiple.Length * Math.Pow(random.NextDouble(), 3)));
                    byte[] trace = Make("FishTrace");
                    float[][] path = Path();
                    Put(trace, "FishTrace", "init_count", path.Length);
                    Put(trace, "FishTrace", "fish_kind", kind);
                    Put(trace, "FishTrace", "fish_id", nextFish);
                    Put(trace, "FishTrace", "trace_type", 0);
                    Put(trace, "FishTrace", "TraceID", (byte)random.Next(10));
                    int points = Offset("FishTrace", "init_pos");
                    for (int p = 0; p < path.Length; p++)
                    {
                        Array.Copy(BitConverter.GetBytes(path[p][0]), 0, trace, points + 8 * p, 4);
                        Array.Copy(BitConverter.GetBytes(path[p][1]), 0, trace, points + 8 * p + 4, 4);
                    }
                    live[nextFish++] = new LiveFish { Kind = kind, Until = DateTime.UtcNow.AddSeconds(FishLife) };
                    wave.AddRange(trace);
                }
                SendToDesk(desk, S_FISH_TRACE, wave.ToArray());
            }
        }

        /// <summary>A fish's path points (x, y) in the game's own coordinates (FishTrace.init_pos).</summary>
        protected virtual float[][] Path()
        {
            return new[] { new[] { -100f, random.Next(-30, 30) }, new[] { 100f, random.Next(-30, 30) } };
        }

        #region the game's packets by name
        // Packets are built and read as bytes at the offsets of the game's own (Pack = 1) structs:
        // a field of a packed struct may lie unaligned, where setting it through reflection is unsafe.
        private Type Packet(string name)
        {
            return typeof(HNNetToolKit).Assembly.GetType(Namespace + "." + name, true);
        }

        private byte[] Make(string name)
        {
            return new byte[Marshal.SizeOf(Packet(name))];
        }

        private int Offset(string name, string field)
        {
            return (int)Marshal.OffsetOf(Packet(name), field);
        }

        private byte[] Read(string name, NetPackage package)
        {
            byte[] packet = Make(name);
            byte[] data = package.GetData();
            Array.Copy(data, packet, Math.Min(data.Length, packet.Length));
            return packet;
        }

        private int Get(byte[] packet, string name, string field)
        {
            return BitConverter.ToInt32(packet, Offset(name, field));
        }

        /// <summary>Writes a number as the field's type (element index of an array field); a field the packet lacks is skipped.</summary>
        private void Put(byte[] packet, string name, string field, object value, int index = 0)
        {
            FieldInfo f = Packet(name).GetField(field);
            if (f == null)
            {
                return;
            }
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            MarshalAsAttribute size = f.GetCustomAttribute<MarshalAsAttribute>();
            if (f.FieldType.IsArray && (size == null || index >= size.SizeConst))
            {
                return;
            }
            object number = Convert.ChangeType(value, type);
            byte[] bytes = number is byte ? new[] { (byte)number } : (byte[])typeof(BitConverter).GetMethod("GetBytes", new[] { type }).Invoke(null, new[] { number });
            Array.Copy(bytes, 0, packet, Offset(name, field) + index * bytes.Length, bytes.Length);
        }
        #endregion
    }
}
