/*
 * Carries a decoded S_C_SendCard through EventCenter. It is fired for SUB_S_SEND_CARD after
 * CurrentGameState becomes GS_SEND_CARD, tagged DataEventID.SendCard.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //S_C_SendCard
    public class SendCard_Event : IDestroy, IEvent
	{
		public S_C_SendCard data;
       public SendCard_Event(S_C_SendCard _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.SendCard;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.SendCard.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
