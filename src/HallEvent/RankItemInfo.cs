/*
 * Holds one leaderboard row. The constructor copies each argument into the field of the same name,
 * and HNRankInfoEvent carries a list of these rows.
 */
namespace HallEvent
{
    /// <summary>
    /// 排行榜条目
    /// RankId counts from 0.
    /// </summary>
    public class RankItemInfo
    {
        public int playerId;
        public string NickName;
        public long GoldNum;
        public int RankId;
        public string sign;
        public int iconId;

        public RankItemInfo(int playerId, string NickName, long GoldNum, int RankId, string sign, int iconId)
        {
            this.playerId = playerId;
            this.NickName = NickName;
            this.GoldNum = GoldNum;
            this.RankId = RankId;
            this.sign = sign;
            this.iconId = iconId;
        }
    }
}
