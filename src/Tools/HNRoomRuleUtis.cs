namespace Tools
{
    /// <summary>
    /// 房间规则 (IRoomInfo.RoomRule bits, chosen here; the servers stand-in sets them)
    /// </summary>
    public class HNRoomRuleUtis
    {
        public const uint GRR_CONTEST = 0x00040000;
        public const uint GRR_TIMINGCONTEST = 0x00080000;
        public const uint GRR_QUEUE_GAME = 0x00010000;
        public const uint GRR_NOCHEAT = 0x00020000;

        /// <summary>
        /// 比赛房间 (any contest kind)
        /// </summary>
        public static bool IsMatchRoom(uint roomRule)
        {
            return (roomRule & (GRR_CONTEST | GRR_TIMINGCONTEST)) != 0;
        }

        /// <summary>
        /// 定时赛
        /// </summary>
        public static bool IsTimingContest(uint roomRule)
        {
            return (roomRule & GRR_TIMINGCONTEST) != 0;
        }
    }
}
