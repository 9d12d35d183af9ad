/*
 * Carries a decoded S_C_NoNtStation through EventCenter. It is fired for SUB_S_NO_NT_STATION after
 * CurrentGameState becomes GS_WAIT_SETGAME, tagged DataEventID.NoNtStation.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //S_C_NoNtStation
    public class NoNtStation_Event : IDestroy, IEvent
	{
		public S_C_NoNtStation data;
       public NoNtStation_Event(S_C_NoNtStation _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.NoNtStation;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.NoNtStation.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
