/*
 * Carries a GameStation_ShowWin reconnect snapshot. InitGameState fires it when GameStatus is
 * GS_SHOW_WIN and the size check passes, tagged DataEventID.GameStationShowWin.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //GameStation_ShowWin
    public class GameStationShowWin_Event : IDestroy, IEvent
	{
		public GameStation_ShowWin data;
       public GameStationShowWin_Event(GameStation_ShowWin _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.GameStationShowWin;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.GameStationShowWin.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
