/*
 * Carries a decoded S_C_GameResult through EventCenter. It is fired for SUB_S_GAME_END after
 * CurrentGameState becomes GS_WAIT_NEXT, and is tagged DataEventID.GameResult.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //S_C_GameResult
    public class GameResult_Event : IDestroy, IEvent
	{
		public S_C_GameResult data;
       public GameResult_Event(S_C_GameResult _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.GameResult;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.GameResult.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
