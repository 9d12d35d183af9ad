/*
 * Carries a decoded SuperUserSetData through EventCenter. GameLogicTable fires it for
 * SUB_S_SetSuperMinuteData messages without changing CurrentGameState, tagged
 * DataEventID.SuperUserSetData.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //SuperUserSetData
    public class SuperUserSetData_Event : IDestroy, IEvent
	{
		public SuperUserSetData data;
       public SuperUserSetData_Event(SuperUserSetData _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.SuperUserSetData;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.SuperUserSetData.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
