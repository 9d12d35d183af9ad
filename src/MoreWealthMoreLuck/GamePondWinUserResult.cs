/*
 * Event tagged GameEventID.Game_PondWinUserResult that wraps one CMD_S_Pond_Win_User struct.
 * Handlers can tell it apart from GamePondWinUserListResult, which wraps the same type, only by
 * EventType.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    ///玩家奖池赢得的钱
    /// </summary>
    public class GamePondWinUserResult : IDestroy, IEvent
    {
        public CMD_S_Pond_Win_User data;

        public GamePondWinUserResult(CMD_S_Pond_Win_User _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_PondWinUserResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_PondWinUserResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
