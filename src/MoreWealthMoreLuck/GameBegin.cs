/*
 * Event tagged GameEventID.Game_Begin. GameLogicTable raises it with the CMD_S_GameBegin struct
 * read from an ASS_S_GAME_BEGIN message and stores that struct as given.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    ///金龙游戏开始消息
    /// </summary>
    public class GameBegin : IDestroy, IEvent
    {
        public CMD_S_GameBegin data;

        public GameBegin(CMD_S_GameBegin _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Begin; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Begin.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
