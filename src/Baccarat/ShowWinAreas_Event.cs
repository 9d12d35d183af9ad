/*
 * Carries a decoded S_C_ShowWinAreas through EventCenter. It is fired for SUB_S_SHOW_WIN_AREAS
 * after CurrentGameState becomes GS_SHOW_WIN, tagged DataEventID.ShowWinAreas.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //S_C_ShowWinAreas
    public class ShowWinAreas_Event : IDestroy, IEvent
	{
		public S_C_ShowWinAreas data;
       public ShowWinAreas_Event(S_C_ShowWinAreas _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.ShowWinAreas;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.ShowWinAreas.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
