/*
 * Carries a decoded S_C_ApplyZhuangResult through EventCenter. GameLogicTable builds it when a
 * SUB_C_APPLY_ZHUANG_RESULT message arrives, and EventType tags it as
 * DataEventID.ApplyZhuangResult for handlers, which read data.
 */
using System;
using EventHandleModel;
using Common;

namespace Baccarat {
    //S_C_ApplyZhuangResult
    public class ApplyZhuangResult_Event : IDestroy, IEvent
	{
		public S_C_ApplyZhuangResult data;
       public ApplyZhuangResult_Event(S_C_ApplyZhuangResult _data)
		{
			data = _data;
		}

		public System.Enum EventType
		{
			get {
				return DataEventID.ApplyZhuangResult;
			}
		}


		public virtual string ToSring()
		{
			string returnString = string.Format(@"EventType:{0}", DataEventID.ApplyZhuangResult.ToString());
			return returnString;
		}


        public void DestroySelf()
        {
        }
    }
}
