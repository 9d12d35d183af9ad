// Stand-in for the game's servers: the table of the fish shooters (Fisherman3D, EastSeaCatching,
// WuKongWithSeaEx), whose packets have the same ids and fields, each in its game's namespace. The
// station (GS_WAIT_SETGAME) gives the gun multiples and the fish table; fish swim in on a timer per
// desk (101, the kinds the game's own tables cover); a shot (2 CMD_C_UserFire) in the multiples is paid
// from the shooter's money and echoed to the desk (104 CMD_S_UserFire, fish_score = the money left); a
// hit (3 CMD_C_CatchFish) by an unspent shot of the shooter on a live fish catches it with odds 1 in
// the fish's multiple, pays shot multiple x fish multiple and tells the desk (105 CMD_S_CatchFish).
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
        private const uint S_FISH_TRACE = 101;
        private const uint S_USER_FIRE = 104;
        private const uint S_CATCH_FISH = 105;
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

        /// <summary>The speed the station gives a kind, in the type of the game's fish_speed.</summary>
        protected abstract object Speed(int kind);

        private class LiveFish
        {
            public int Kind;
            public DateTime Until;
        }

        private readonly Random random = new Random();
        private int nextFish = 1;
        /// <summary>Live fish by desk, then by id.</summary>
        private readonly Dictionary<int, Dictionary<int, LiveFish>> fish = new Dictionary<int, Dictionary<int, LiveFish>>();
        /// <summary>Each user's shots in flight (bullet id to multiple), by user id.</summary>
        private readonly Dictionary<int, Dictionary<int, int>> shots = new Dictionary<int, Dictionary<int, int>>();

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
            object config = Make("CMD_S_GameConfig");
            Set(config, "exchange_ratio_userscore", 1);
            Set(config, "exchange_ratio_fishscore", 1);
            Set(config, "exchange_count", 1);
            Set(config, "min_bullet_multiple", MinMultiple);
            Set(config, "max_bullet_multiple", MaxMultiple);
            Set(config, "oneAdd_bullet_multiple", MultipleStep);
            foreach (string name in new[] { "fish_multiple", "fish_multiple_min", "fish_multiple_max" })
            {
                Array multiples = Field(config, name);
                for (int i = 0; multiples != null && i < multiples.Length && i < FishMultiple.Length; i++)
                {
                    multiples.SetValue(FishMultiple[i], i);
                }
            }
            Array speeds = Field(config, "fish_speed");
            for (int i = 0; i < speeds.Length; i++)
            {
                speeds.SetValue(Speed(i), i);
            }
            object status = Make("CMD_S_GameStatus");
            Set(status, "game_version", 1);
            Array scores = Field(status, "fish_score");
            foreach (RoomUser one in AtDesk(user.Desk))
            {
                if (one.Seat < scores.Length)
                {
                    scores.SetValue(Money(one), one.Seat);
                }
            }
            object station = Make("GameStation");
            Set(station, "gameConfig", config);
            Set(station, "GameStatus", status);
            return HNNetToolKit.Instance.StructToBytes(station);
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
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Fire(RoomUser user, object fire)
        {
            int multiple = (int)Get(fire, "bullet_mulriple");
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
            mine[(int)Get(fire, "bullet_id")] = multiple;
            object echo = Make("CMD_S_UserFire");
            foreach (FieldInfo f in fire.GetType().GetFields())
            {
                Set(echo, f.Name, f.GetValue(fire));
            }
            Set(echo, "chair_id", (short)user.Seat);
            Set(echo, "bIsRobot", (byte)0);
            Set(echo, "fish_score", Money(user));
            SendToDesk(user.Desk, S_USER_FIRE, echo);
        }

        private void Catch(RoomUser user, object hit)
        {
            int bullet = (int)Get(hit, "bullet_id");
            int fishId = (int)Get(hit, "fish_id");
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
            object caught = Make("CMD_S_CatchFish");
            Set(caught, "chair_id", (short)user.Seat);
            Set(caught, "fish_id", fishId);
            Set(caught, "fish_kind", target.Kind);
            Set(caught, "fish_score", win);
            Set(caught, "i64UserFishScore_", Money(user));
            SendToDesk(user.Desk, S_CATCH_FISH, caught);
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
                    int kind = Math.Min(FishMultiple.Length - 1, (int)(FishMultiple.Length * Math.Pow(random.NextDouble(), 3)));
                    object trace = Make("FishTrace");
                    Set(trace, "init_count", 2);
                    Set(trace, "fish_kind", kind);
                    Set(trace, "fish_id", nextFish);
                    Set(trace, "trace_type", 0);
                    Set(trace, "TraceID", (byte)random.Next(10));
                    Array points = Field(trace, "init_pos");
                    for (int p = 0; p < 2; p++)
                    {
                        object point = Make("FPoint");
                        Set(point, "x", p == 0 ? -100f : 100f);
                        Set(point, "y", (float)random.Next(-30, 30));
                        points.SetValue(point, p);
                    }
                    live[nextFish++] = new LiveFish { Kind = kind, Until = DateTime.UtcNow.AddSeconds(FishLife) };
                    wave.AddRange(HNNetToolKit.Instance.StructToBytes(trace));
                }
                SendToDesk(desk, S_FISH_TRACE, wave.ToArray());
            }
        }

        #region the game's packets by name
        private Type Packet(string name)
        {
            return typeof(HNNetToolKit).Assembly.GetType(Namespace + "." + name, true);
        }

        /// <summary>A packet of the game with its fixed arrays made (as the marshaller needs them).</summary>
        private object Make(string name)
        {
            object packet = Activator.CreateInstance(Packet(name));
            foreach (FieldInfo f in packet.GetType().GetFields())
            {
                MarshalAsAttribute size = f.GetCustomAttribute<MarshalAsAttribute>();
                if (f.FieldType.IsArray && size != null)
                {
                    Array array = Array.CreateInstance(f.FieldType.GetElementType(), size.SizeConst);
                    for (int i = 0; i < array.Length && f.FieldType.GetElementType().IsValueType && !f.FieldType.GetElementType().IsPrimitive; i++)
                    {
                        array.SetValue(Make(f.FieldType.GetElementType().Name), i);
                    }
                    f.SetValue(packet, array);
                }
            }
            return packet;
        }

        private object Read(string name, NetPackage package)
        {
            return HNNetToolKit.Instance.BytesToStruct(package.GetData(), Packet(name));
        }

        private static object Get(object packet, string field)
        {
            return packet.GetType().GetField(field).GetValue(packet);
        }

        private static Array Field(object packet, string field)
        {
            FieldInfo f = packet.GetType().GetField(field);
            return f == null ? null : (Array)f.GetValue(packet);
        }

        /// <summary>Sets a field the packet has (a boxed struct is changed in place); one it lacks is skipped.</summary>
        private static void Set(object packet, string field, object value)
        {
            FieldInfo f = packet.GetType().GetField(field);
            if (f != null)
            {
                f.SetValue(packet, f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
            }
        }
        #endregion
    }
}
