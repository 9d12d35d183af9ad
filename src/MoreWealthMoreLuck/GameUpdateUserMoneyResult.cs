/*
 * Event tagged GameEventID.Game_UpUserMoney that wraps one CMD_S_Update_UserMoney struct
 * unchanged. ToSring gives only the event ID, and DestroySelf releases nothing.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 游戏玩家金币跟新
    /// </summary>
    public class GameUpdateUserMoneyResult : IDestroy, IEvent
    {
        public CMD_S_Update_UserMoney data;

        public GameUpdateUserMoneyResult(CMD_S_Update_UserMoney _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_UpUserMoney; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UpUserMoney.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
