/*
 * Data types for the gift-pack shop: the list reply that LuckyBagContent fills, a buy reply that
 * reuses RewardReceived's reading and error field, and the event that tells LuckyBuyMain to
 * refresh.
 */
using Common;
namespace RewardsInterface.LuckyBagProtocol
{
	// 礼包协议 ----------------------------------
	public class MSG_GP_S_Activity_Good 
	{
		public int count; //商品总个数
		public System.Collections.Generic.List<MSG_GP_Activity_Good> list; //单个商品信息
	}

	// 1.0 购买礼包
	class MSG_GP_S_Activity_Good_Buy : RewardReceived
	{
	}

	/// 通知买礼包一起刷新
	public class NotifyRefreshLuckyBuyMainWindow:IDestroy,EventHandleModel.IEvent
	{
		public System.Enum EventType
		{
			get
			{
				return HallEvent.HNHallEventID.NotifyRefreshLuckyBuyMainWindow;
			}
		}
		public string ToSring()
		{
			return "HallEvent.HNHallEventID.NotifyRefreshLuckyBuyMainWindow";
		}

		public void DestroySelf()
		{
		}
	}
}
