/*
 * Carries a decoded S_C_IsSuperUser through EventCenter. GameLogicTable fires it for
 * SUB_C_SUPER_RESET_CARD messages, and it is tagged DataEventID.IsSuperUser.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //S_C_IsSuperUser
    public class IS_SUPER_USER_Event : IDestroy, IEvent
	{
		public S_C_IsSuperUser data;
       public IS_SUPER_USER_Event(S_C_IsSuperUser _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.IsSuperUser;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.IsSuperUser.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
