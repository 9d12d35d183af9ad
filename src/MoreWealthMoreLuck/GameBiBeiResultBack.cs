/*
 * Event tagged GameEventID.Game_BiBeiResult. GameLogicTable builds it from the CMD_S_DaXioRelult
 * struct read from an ASS_S_SMALLGAME_RESULT message and raises it through EventCenter.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 游戏比倍结果返回
    /// </summary>
    public class GameBiBeiResultBack : IDestroy, IEvent
    {
        public CMD_S_DaXioRelult data;

        public GameBiBeiResultBack(CMD_S_DaXioRelult _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_BiBeiResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_BiBeiResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
