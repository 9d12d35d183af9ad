/*
 * Carries a bet reply under one event type, DataEventID.UserNoteData. A normal result fills data
 * and an error reply fills data_new, while the other field keeps its default. Handlers therefore
 * tell the two apart by which field was set.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //C_S_UserNoteResult
    public class UserNoteResult_Event : IDestroy, IEvent
	{
		public C_S_UserNoteResult data;
        public S_C_XIA_ZHU_RESULT_ERROR data_new;
       public UserNoteResult_Event(C_S_UserNoteResult _data)
		{
			data = _data;
		}

        public UserNoteResult_Event(S_C_XIA_ZHU_RESULT_ERROR _data)
        {
            data_new = _data;
        }

		public System.Enum EventType
		{
			get {
				return DataEventID.UserNoteData;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.UserNoteData.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
