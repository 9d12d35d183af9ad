/*
 * Wraps one player's info as an event object typed GameEvent.AddPlayerList, so the info can be
 * handed to code that dispatches on EventType.
 */
using Common;

namespace RFB
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    public class ADDPLAYERLIST : IDestroy, EventHandleModel.IEvent
    {
        public PlayerInfo data;

        public ADDPLAYERLIST(PlayerInfo _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            // This fixed value is what a listener keys on, and ToSring returns its name.
            get { return GameEvent.AddPlayerList; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
}
