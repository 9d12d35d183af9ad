/*
 * Carries the S_C_GameBegin from SUB_S_GAME_START. It is fired after CurrentGameState becomes
 * GS_NOTE_STATE, so bets are open when handlers run. Tagged DataEventID.NoticeXiaZhu.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //S_C_GameBegin
    public class NoticeXiaZhu_Event : IDestroy, IEvent
	{
		public S_C_GameBegin data;
       public NoticeXiaZhu_Event(S_C_GameBegin _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.NoticeXiaZhu;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.NoticeXiaZhu.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
