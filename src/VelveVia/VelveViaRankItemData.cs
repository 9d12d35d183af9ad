using UnityEngine;

#region VelveViaRank 排行榜页面

namespace VelveVia{
    /// <summary>
    /// 排行榜item数据
    /// </summary>
    public class VelveViaRankItemData
    {
        /// <summary>
        /// Filled from ranking data and shown by VelveViaRankItem.InitData.
        /// </summary>
        public string name;
        public long money;
        public int logoID;
        /// <summary>
        /// Compared with the local user ID to pick the highlight colour.
        /// </summary>
        public int userID; // 用户id
        public VelveViaRankItemData()
        {

        }
    }
    #endregion
}
