// Stand-in for the game's servers: BelveNia's fish table (BelveNia.GameLogicTable), 6 seats a desk,
// money is the fish score. The snapshot is GS_WAIT_SETGAME's GameStation (config and status: gun
// multiples 10 to 100 in steps of 10, the game's own fish multiples); a fish swims in (101, a
// three-point trace across the 1400 x 900 server field) every 2 seconds, every fifth one a sweep fish
// (22 the sweep bomb, 23 the eight toad whose sweep takes the fish of its second kind); a shot (2)
// costs its multiple and is told to the desk (104, with the money left); a hit (3) by a shot of the
// shooter's catches the fish with odds of one in its multiple (Random is the table's dice) and pays
// multiple times the shot: a sweep fish is told to the desk as the start of its sweep (108), any other
// as caught (105, with the money before the win: the client counts the win in when its coins land);
// the sweep's catch list (4) of live fish is paid once for that sweep fish, at the sweep shot's
// multiple (109, with the money before).
using System;
using System.Collections.Generic;
using BelveNia;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class BelveNiaHook : GameHook
    {
        public override string GameName
        {
            get { return "BelveNia"; }
        }

        private const int Kinds = 27;
        private const int Seats = 8;
        private const int MinMultiple = 10;
        private const int MaxMultiple = 100;
        private const int MultipleStep = 10;
        private static readonly int[] Multiples = new GameConfig().fish_multiple_max;

        /// <summary>The table's dice: a hit catches when it rolls 0 of the fish's multiple.</summary>
        public Random Random = new Random();
        private readonly Random swim = new Random();
        private int nextFish = 1;
        /// <summary>The fish swimming now: id to kind.</summary>
        private readonly Dictionary<int, int> fish = new Dictionary<int, int>();
        /// <summary>Each user's shots in flight (bullet id to multiple), by user id.</summary>
        private readonly Dictionary<int, Dictionary<int, int>> shots = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>Sweep fish caught whose sweep is not yet in: fish id to the user id and the shot's multiple.</summary>
        private readonly Dictionary<int, KeyValuePair<int, int>> sweeps = new Dictionary<int, KeyValuePair<int, int>>();

        protected override void Init()
        {
            Every(2, Spawn);
        }

        public override byte Station(RoomUser user)
        {
            return (byte)GameState.GS_WAIT_SETGAME;
        }

        public override byte[] StationData(RoomUser user)
        {
            CMD_S_GameConfig config = new CMD_S_GameConfig
            {
                exchange_ratio_userscore = 1, exchange_ratio_fishscore = 1, exchange_count = 1,
                min_bullet_multiple = MinMultiple, max_bullet_multiple = MaxMultiple, oneAdd_bullet_multiple = MultipleStep,
                bomb_range_width = 600, bomb_range_height = 400,
                fish_multiple_min = (int[])Multiples.Clone(), fish_multiple_max = (int[])Multiples.Clone(),
                fish_speed = Fill(Kinds, 4), fish_bounding_box_width = Fill(Kinds, 100), fish_bounding_box_height = Fill(Kinds, 60),
                fish_hit_radius = Fill(Kinds, 40), bullet_speed = Fill(8, 600), net_radius = Fill(8, 60)
            };
            long[] scores = new long[Seats];
            foreach (RoomUser one in AtDesk(user.Desk))
            {
                if (one.Seat < Seats)
                {
                    scores[one.Seat] = Money(one);
                }
            }
            CMD_S_GameStatus status = new CMD_S_GameStatus
            {
                game_version = 1, Scene_Style_Kind_ = 0, iUserFireBase = Fill(Seats, MinMultiple), fish_score = scores, exchange_fish_score = new long[Seats]
            };
            return HNNetToolKit.Instance.StructToBytes(new GameStation { gameConfig = config, GameStatus = status });
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (!user.Seated)
            {
                return;
            }
            Dictionary<int, int> mine;
            if (!shots.TryGetValue(user.Account.UserID, out mine))
            {
                mine = shots[user.Account.UserID] = new Dictionary<int, int>();
            }
            switch (package.AssID)
            {
                case ProtocolID.SUB_C_USER_FIRE:
                    CMD_C_UserFire fire = (CMD_C_UserFire)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_UserFire));
                    if (fire.bullet_mulriple < MinMultiple || fire.bullet_mulriple > MaxMultiple || !Pay(user, -fire.bullet_mulriple))
                    {
                        return;
                    }
                    mine[fire.bullet_id] = fire.bullet_mulriple;
                    SendToDesk(user.Desk, ProtocolID.SUB_S_USER_FIRE, new CMD_S_UserFire
                    {
                        chair_id = (short)user.Seat, bullet_kind = fire.bullet_kind, bullet_id = fire.bullet_id, angle = fire.angle,
                        bullet_mulriple = fire.bullet_mulriple, bIsRobot = 0, lock_fishid = fire.lock_fishid, fish_score = Money(user)
                    });
                    break;
                case ProtocolID.SUB_C_CATCH_FISH:
                    CMD_C_CatchFish hit = (CMD_C_CatchFish)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_CatchFish));
                    int multiple, kind;
                    if (!mine.TryGetValue(hit.bullet_id, out multiple) || !fish.TryGetValue(hit.fish_id, out kind))
                    {
                        return;
                    }
                    mine.Remove(hit.bullet_id);
                    if (Random.Next(Multiples[kind]) != 0)
                    {
                        return;
                    }
                    fish.Remove(hit.fish_id);
                    long before = Money(user);
                    long score = (long)Multiples[kind] * multiple;
                    Pay(user, score);
                    Won(user, score);
                    if (kind == (int)FishType.FISH_SWEEP_BOMB || kind == (int)FishType.FISH_EIGHT_TOAD)
                    {
                        sweeps[hit.fish_id] = new KeyValuePair<int, int>(user.Account.UserID, multiple);
                        SendToDesk(user.Desk, ProtocolID.SUB_S_CATCH_SWEEP_FISH, new CMD_S_CatchSweepFish
                        {
                            chair_id = user.Seat, fish_id = hit.fish_id, i64FishSocre = score
                        });
                        break;
                    }
                    SendToDesk(user.Desk, ProtocolID.SUB_S_CATCH_FISH, new CMD_S_CatchFish
                    {
                        chair_id = (short)user.Seat, fish_id = hit.fish_id, fish_kind = kind, fish_score = score, i64UserFishScore_ = before, bullet_ion = 0
                    });
                    break;
                case ProtocolID.SUB_C_CATCH_SWEEP_FISH:
                    CMD_C_CatchSweepFish sweep = (CMD_C_CatchSweepFish)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_CatchSweepFish));
                    KeyValuePair<int, int> sweeper;
                    if (!sweeps.TryGetValue(sweep.fish_id, out sweeper) || sweeper.Key != user.Account.UserID)
                    {
                        return;
                    }
                    sweeps.Remove(sweep.fish_id);
                    CMD_S_CatchSweepFishResult result = new CMD_S_CatchSweepFishResult
                    {
                        chair_id = (short)user.Seat, fish_id = sweep.fish_id, catch_fish_id = new int[200], fish_score = new int[200]
                    };
                    for (int i = 0; i < Math.Min(sweep.catch_fish_count, 200); i++)
                    {
                        int caught;
                        if (fish.TryGetValue(sweep.catch_fish_id[i], out caught))
                        {
                            fish.Remove(sweep.catch_fish_id[i]);
                            result.catch_fish_id[result.catch_fish_count] = sweep.catch_fish_id[i];
                            result.fish_score[result.catch_fish_count] = Multiples[caught] * sweeper.Value;
                            result.fish_score_Sum += Multiples[caught] * sweeper.Value;
                            result.catch_fish_count++;
                        }
                    }
                    result.i64UserFishScore_ = Money(user);
                    Pay(user, result.fish_score_Sum);
                    Won(user, result.fish_score_Sum);
                    SendToDesk(user.Desk, ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT, result);
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        public override void OnUp(RoomUser user)
        {
            shots.Remove(user.Account.UserID);
        }

        private void Spawn()
        {
            List<RoomUser> seated = Room.Users.FindAll(u => u.Seated);
            if (seated.Count == 0)
            {
                fish.Clear();
                sweeps.Clear();
                return;
            }
            int id = nextFish++;
            int kind = id % 10 == 0 ? (int)FishType.FISH_EIGHT_TOAD : id % 5 == 0 ? (int)FishType.FISH_SWEEP_BOMB
                : swim.Next(100) < 80 ? swim.Next(10) : swim.Next((int)FishType.FISH_SWEEP_BOMB);
            fish[id] = kind;
            if (fish.Count > 60)
            {
                foreach (int old in new List<int>(fish.Keys))
                {
                    fish.Remove(old);
                    if (fish.Count <= 40)
                    {
                        break;
                    }
                }
            }
            // The eight toad carries the kind of the fish before it, which swims on screen with it.
            int second;
            if (!fish.TryGetValue(id - 1, out second) || second >= (int)FishType.FISH_SWEEP_BOMB)
            {
                second = swim.Next(10);
            }
            bool fromLeft = swim.Next(2) == 0;
            FishTrace trace = new FishTrace
            {
                init_pos = new[]
                {
                    new FPoint { x = fromLeft ? -100 : 1500, y = swim.Next(100, 800) },
                    new FPoint { x = 700, y = swim.Next(100, 800) },
                    new FPoint { x = fromLeft ? 1500 : -100, y = swim.Next(100, 800) },
                    new FPoint(), new FPoint()
                },
                init_count = 3, fish_kind = kind, fish_kind_ex = new[] { second, 0, 0, 0, 0 }, fish_id = id, trace_type = (int)TraceType.TRACE_BEZIER
            };
            foreach (RoomUser one in seated)
            {
                Send(one, ProtocolID.SUB_S_FISH_TRACE, trace);
            }
        }

        private static void Won(RoomUser user, long amount)
        {
            lock (user.Account.Lock)
            {
                user.Account.Won += amount;
            }
        }

        private static int[] Fill(int count, int value)
        {
            int[] values = new int[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = value;
            }
            return values;
        }
    }
}
