/*
 * Event tagged GameEventID.Game_PondUserListResult that wraps a CMD_S_Pond_Win_User struct. It
 * takes the same struct type as GamePondWinUserResult and differs from it only in the event ID it
 * reports.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    ///玩家奖池赢得的钱列表
    /// </summary>
    public class GamePondWinUserListResult : IDestroy, IEvent
    {
        public CMD_S_Pond_Win_User data;

        public GamePondWinUserListResult(CMD_S_Pond_Win_User _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_PondUserListResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_PondUserListResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
