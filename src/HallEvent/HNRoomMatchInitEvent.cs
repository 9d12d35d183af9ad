/*
 * Carries the initial information for a contest: game, room and contest IDs, counts, best rank,
 * entry fee, and two parallel arrays of rank awards and award types. ToSring logs every field, and
 * it prints the arrays through HNNetToolKit.
 */
using System;
using Common;
using EventHandleModel;
using ClientPlat;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，比赛初始化信息事件
    /// </summary>
    public class HNRoomMatchInitEvent : IEvent, IDestroy
    {
        public uint iGameID;
        public int iRoomID;
        public int iContestID;
        public int iConstestNum;
        public int iChampionCount;
        public int iBestRank;
        public int iJoinCount;
        /// <summary>
        /// Both arrays are allocated with three slots per event. Being public, they can be replaced
        /// by arrays of another length.
        /// </summary>
        public int[] iRankAward = new int[3];
        public int[] iAwardType = new int[3];
        public int iEntryFee;
        public HNRoomMatchInitEvent()
            : base()
        {
        }

        #region IEvent Members

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_MatchInit_Event;
            }
        }

        #endregion

        #region IDestroy Members

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            // iEntryFee comes before the two arrays in the output, unlike the order in which the
            // fields are declared.
            string info = string.Format("EventType:{0},iGameID:{1},iRoomID:{2},iContestID:{3},iConstestNum:{4},iChampionCount:{5},iBestRank:{6},iJoinCount:{7},iEntryFee:{8},iRankAward:{9},iAwardType:{10}"
                , HNHallEventID.Room_MatchInit_Event, iGameID, iRoomID, iContestID, iConstestNum, iChampionCount, iBestRank, iJoinCount
                , iEntryFee, Tools.HNNetToolKit.Instance.Print(iRankAward), Tools.HNNetToolKit.Instance.Print(iAwardType));
            return info;
        }

        #endregion
    }
}
