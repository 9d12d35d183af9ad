/*
 * Carries a GameStation_SendCard reconnect snapshot. InitGameState fires it when GameStatus is
 * GS_SEND_CARD and the size check passes, tagged DataEventID.GameStationSendCard.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //GameStation_SendCard
    public class GameStationSendCard_Event : IDestroy, IEvent
	{
		public GameStation_SendCard data;
       public GameStationSendCard_Event(GameStation_SendCard _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.GameStationSendCard;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.GameStationSendCard.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
