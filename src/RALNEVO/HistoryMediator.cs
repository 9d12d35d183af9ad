/// <summary>
///  历史记录界面的Mediator
/// </summary>
using UnityEngine;

namespace RALNEVO
{
	/// <summary>
	/// 历史结果界面
	/// </summary>
	public class HistoryMediator : MediatorBehaviour<HistoryPageView>
	{
		/// <summary>
		/// Both HistoryBtnClick and OpenHistoryPanel open the page. The first always opens the
		/// history page, while the second opens the page given by its payload.
		/// </summary>
		protected override void AddListener()
		{
			base.AddListener();
			//historyClick
			Dispatcher.Instance.AddListener(ViewEvent.HistoryBtnClick, OpenHistoryPage);
			//刷新历史纪录
			Dispatcher.Instance.AddListener(ViewEvent.RefreshHistoryShow, RefreshHistoryShow);
			//打开指定页面
			Dispatcher.Instance.AddListener(ViewEvent.OpenHistoryPanel, OpenHistoryPage2);
			//初始牛赔率
			Dispatcher.Instance.AddListener(ViewEvent.InitOddNum, InitOddNum);
		}


		protected override void RemoveListener()
		{
			base.RemoveListener();
			Dispatcher.Instance.RemoveListener(ViewEvent.HistoryBtnClick, OpenHistoryPage);
			Dispatcher.Instance.RemoveListener(ViewEvent.RefreshHistoryShow, RefreshHistoryShow);
			Dispatcher.Instance.RemoveListener(ViewEvent.OpenHistoryPanel, OpenHistoryPage2);
			Dispatcher.Instance.RemoveListener(ViewEvent.InitOddNum, InitOddNum);
		}
		//init赔率
		void InitOddNum(object payload)
		{
			string odd = payload as string;
			// A null payload, or one that is not a string, leaves the odds unchanged.
			if (odd != null)
			{
				view.SetODD(odd);
            }
        }
		//打开指定页面
		void OpenHistoryPage2(object payload)
		{
			// The payload must be a boxed int. Any int value is converted to PageCode without a
			// range check.
			view.InitShow((PageCode)(int)payload);
		}
		//刷新历史记录
		void RefreshHistoryShow(object payload)
		{
			// A null payload reaches the view as null. Any other type throws InvalidCastException.
			view.SetHistoryData((sbyte[])payload);
		}
		//打开历史记录界面
		void OpenHistoryPage(object payload)
		{
			view.InitShow(PageCode.HistoryPage);
		}
	}

}
