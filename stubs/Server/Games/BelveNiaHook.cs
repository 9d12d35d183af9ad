// Stand-in for the game's servers: BelveNia's fish table (BelveNia.GameLogicTable), 6 seats a desk,
// money is the fish score. The snapshot is GS_WAIT_SETGAME's GameStation (config and status); a fish
// swims in (101, a three-point trace across the 1400 x 900 server field) every 2 seconds; a shot
// (2) costs its multiple and is told to the desk (104); a hit (3) catches the fish with a chance of one
// in its multiple and pays multiple times the shot (105); a sweep bomb's catch list (4) is paid as one
// result (109). Fish kinds 0..26, multiples from the config.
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
        private static readonly int[] Multiples =
        {
            2, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 25, 30, 40, 50, 60, 80, 100, 120, 150, 200, 250, 300, 400
        };

        private readonly Random random = new Random();
        private int nextFish = 1;
        /// <summary>The fish swimming now: id to kind.</summary>
        private readonly Dictionary<int, int> fish = new Dictionary<int, int>();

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
                min_bullet_multiple = 1, max_bullet_multiple = 100, oneAdd_bullet_multiple = 1,
                bomb_range_width = 600, bomb_range_height = 400,
                fish_multiple_min = (int[])Multiples.Clone(), fish_multiple_max = (int[])Multiples.Clone(),
                fish_speed = Fill(Kinds, 100), fish_bounding_box_width = Fill(Kinds, 100), fish_bounding_box_height = Fill(Kinds, 60),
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
                game_version = 1, Scene_Style_Kind_ = 0, iUserFireBase = Fill(Seats, 1), fish_score = scores, exchange_fish_score = new long[Seats]
            };
            return HNNetToolKit.Instance.StructToBytes(new GameStation { gameConfig = config, GameStatus = status });
        }

        public override void OnGameMessage(RoomUser user, NetPackage package)
        {
            if (!user.Seated)
            {
                return;
            }
            switch (package.AssID)
            {
                case ProtocolID.SUB_C_USER_FIRE:
                    CMD_C_UserFire fire = (CMD_C_UserFire)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_UserFire));
                    if (fire.bullet_mulriple <= 0 || !Pay(user, -fire.bullet_mulriple))
                    {
                        return;
                    }
                    SendToDesk(user.Desk, ProtocolID.SUB_S_USER_FIRE, new CMD_S_UserFire
                    {
                        chair_id = (short)user.Seat, bullet_kind = fire.bullet_kind, bullet_id = fire.bullet_id, angle = fire.angle,
                        bullet_mulriple = fire.bullet_mulriple, bIsRobot = 0, lock_fishid = fire.lock_fishid, fish_score = Money(user)
                    });
                    break;
                case ProtocolID.SUB_C_CATCH_FISH:
                    CMD_C_CatchFish hit = (CMD_C_CatchFish)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_CatchFish));
                    int kind;
                    if (!fish.TryGetValue(hit.fish_id, out kind) || random.Next(Multiples[kind]) != 0)
                    {
                        return;
                    }
                    fish.Remove(hit.fish_id);
                    long score = (long)Multiples[kind] * Math.Max(1, hit.bullet_mulriple);
                    Pay(user, score);
                    Won(user, score);
                    SendToDesk(user.Desk, ProtocolID.SUB_S_CATCH_FISH, new CMD_S_CatchFish
                    {
                        chair_id = (short)user.Seat, fish_id = hit.fish_id, fish_kind = kind, fish_score = score, i64UserFishScore_ = Money(user), bullet_ion = 0
                    });
                    break;
                case ProtocolID.SUB_C_CATCH_SWEEP_FISH:
                    CMD_C_CatchSweepFish sweep = (CMD_C_CatchSweepFish)HNNetToolKit.Instance.BytesToStruct(package.GetData(), typeof(CMD_C_CatchSweepFish));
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
                            result.fish_score[result.catch_fish_count] = Multiples[caught];
                            result.fish_score_Sum += Multiples[caught];
                            result.catch_fish_count++;
                        }
                    }
                    Pay(user, result.fish_score_Sum);
                    Won(user, result.fish_score_Sum);
                    result.i64UserFishScore_ = Money(user);
                    SendToDesk(user.Desk, ProtocolID.SUB_S_CATCH_SWEEP_FISH_RESULT, result);
                    break;
                default:
                    base.OnGameMessage(user, package);
                    break;
            }
        }

        private void Spawn()
        {
            List<RoomUser> seated = Room.Users.FindAll(u => u.Seated);
            if (seated.Count == 0)
            {
                fish.Clear();
                return;
            }
            int id = nextFish++;
            int kind = random.Next(100) < 80 ? random.Next(10) : random.Next(Kinds);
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
            bool fromLeft = random.Next(2) == 0;
            FishTrace trace = new FishTrace
            {
                init_pos = new[]
                {
                    new FPoint { x = fromLeft ? -100 : 1500, y = random.Next(100, 800) },
                    new FPoint { x = 700, y = random.Next(100, 800) },
                    new FPoint { x = fromLeft ? 1500 : -100, y = random.Next(100, 800) },
                    new FPoint(), new FPoint()
                },
                init_count = 3, fish_kind = kind, fish_kind_ex = new int[5], fish_id = id, trace_type = (int)TraceType.TRACE_BEZIER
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
