/// <summary>
/// 用来管理DeskUserView上面的界面跟新展示
/// </summary>
using UnityEngine;

namespace RALNEVO
{
	/// <summary>
	/// 桌面玩家界面的Mediator
	/// </summary>
	public class DeskUserMediator : MediatorBehaviour<DeskUserView>
	{
		/// <summary>
		/// Six events update the desk players and this player's money. Each handler casts its
		/// payload directly, so a wrong type throws.
		/// </summary>
		protected override void AddListener()
		{
			base.AddListener();
			Dispatcher.Instance.AddListener(ViewEvent.RefreshMyMoney, RefreshMyMoney);
			Dispatcher.Instance.AddListener(ViewEvent.RefreshDeskUserBetMoney, RefreshSinglePlayerMoney);
			Dispatcher.Instance.AddListener(ViewEvent.DeskUserMoneyChange, DeskUserMoneyChange);
			Dispatcher.Instance.AddListener(ViewEvent.RefreshDeskUserMoney, RefreshDeskUserMoney);
			Dispatcher.Instance.AddListener(ViewEvent.DeskUserIn, DeskUserIn);
			Dispatcher.Instance.AddListener(ViewEvent.DeskUserOut, DeskUserOut);
		}


		protected override void RemoveListener()
		{
			base.RemoveListener();
			Dispatcher.Instance.RemoveListener(ViewEvent.RefreshMyMoney, RefreshMyMoney);
			Dispatcher.Instance.RemoveListener(ViewEvent.RefreshDeskUserBetMoney, RefreshSinglePlayerMoney);
			Dispatcher.Instance.RemoveListener(ViewEvent.DeskUserMoneyChange, DeskUserMoneyChange);
			Dispatcher.Instance.RemoveListener(ViewEvent.RefreshDeskUserMoney, RefreshDeskUserMoney);
			Dispatcher.Instance.RemoveListener(ViewEvent.DeskUserIn, DeskUserIn);
			Dispatcher.Instance.RemoveListener(ViewEvent.DeskUserOut, DeskUserOut);
		}

		//玩家离开房间
		void DeskUserOut(object payload)
		{
			// Unboxing requires a boxed int exactly. A boxed byte or long throws
			// InvalidCastException.
			int Index = (int)payload;
			view.RemoveDeskPlayer(Index);
		}

		void DeskUserIn(object payload)
		{
			deskUserInfo Info = (deskUserInfo)payload;
            view.ShowDeskPlayer(Info);
		}

		void RefreshDeskUserMoney(object payload)
		{
			deskUserInfo Info = (deskUserInfo)payload;
            view.RefreshDeskPlayerMoney(Info);
		}

		void DeskUserMoneyChange(object payload)
		{
			deskUserInfo Info = (deskUserInfo)payload;
            view.ShowDeskPlayerMoneyChangeCG(Info);
		}

		void RefreshSinglePlayerMoney(object payload)
		{
            deskUserInfo Info = (deskUserInfo)payload;
			// Only the slot index and the money after the bet are used from the payload.
			view.RefreshSingleDeskPlayerMoney(Info.index, Info.afterBetMoney);
		}

		//刷新自己的金额
		void RefreshMyMoney(object payload)
		{
			// The payload must be a boxed long. A boxed int throws InvalidCastException.
			long money = (long)payload;
			view.RefreshMyMoney(money);
		}
	}
}
