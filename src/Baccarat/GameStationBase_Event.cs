/*
 * Carries a GameStationBase reconnect snapshot. InitGameState fires it for any of the waiting
 * states once the size check passes, tagged DataEventID.GameStationBase.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //GameStationBase
    public class GameStationBase_Event : IDestroy, IEvent
	{
		public GameStationBase data;
       public GameStationBase_Event(GameStationBase _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.GameStationBase;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.GameStationBase.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
