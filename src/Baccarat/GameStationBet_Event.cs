/*
 * Carries a GameStation_Bet reconnect snapshot. InitGameState fires it when GameStatus is
 * GS_NOTE_STATE and the size check passes, tagged DataEventID.GameStationBet.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //GameStation_Bet
    public class GameStationBet_Event : IDestroy, IEvent
	{
		public GameStation_Bet data;
       public GameStationBet_Event(GameStation_Bet _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.GameStationBet;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.GameStationBet.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
