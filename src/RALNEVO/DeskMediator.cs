/*
 * Connects desk events to DeskView: highlighting winning areas, showing the total and own bet per
 * area, showing this player's bet result, and hiding the bet information. The bet handlers pass
 * long[] payloads on without checking them, while ShowWinArea checks its byte[] first.
 */
using UnityEngine;

namespace RALNEVO
{
	/// <summary>
    /// 用来控制DeskView上的所有界面动作以及数据展示
	/// </summary>
    public class DeskMediator : MediatorBehaviour<DeskView>
	{
		protected override void AddListener()
		{
			base.AddListener();
			Dispatcher.Instance.AddListener(ViewEvent.ShowWinArea, ShowWinArea);
			//showMyBetResult
			Dispatcher.Instance.AddListener(ViewEvent.ShowMyBetResult, ShowMyBetResult);
			Dispatcher.Instance.AddListener(ViewEvent.DeskTotalBetNum, ShowDeskBetNum);
			Dispatcher.Instance.AddListener(ViewEvent.DeskMyBetNum, ShowMyBetNumChange);
            Dispatcher.Instance.AddListener(ViewEvent.HideBetInfo, HideBetInfo);
		}



		protected override void RemoveListener()
		{
			base.RemoveListener();
			Dispatcher.Instance.RemoveListener(ViewEvent.ShowWinArea, ShowWinArea);
			Dispatcher.Instance.RemoveListener(ViewEvent.ShowMyBetResult, ShowMyBetResult);
			Dispatcher.Instance.RemoveListener(ViewEvent.DeskTotalBetNum, ShowDeskBetNum);
			Dispatcher.Instance.RemoveListener(ViewEvent.DeskMyBetNum, ShowMyBetNumChange);
            Dispatcher.Instance.RemoveListener(ViewEvent.HideBetInfo, HideBetInfo);
        }
        //HideBetInfo
        void HideBetInfo(object payload)
        {
            // Bet information and win highlights are hidden together on a single event.
            view.HideBetInfo();
            view.HideWinArea();
        }
        //ShowMyBetNumChange
        void ShowMyBetNumChange(object payload)
		{
			// A payload of another type reaches the view as null.
			long[] myBet = payload as long[];
			view.ShowMyBet(myBet);
		}

		void ShowDeskBetNum(object payload)
		{
			long[] totalBet = payload as long[];
			view.ShowTotalBet(totalBet);
        }

		void ShowMyBetResult(object payload)
		{
			long[] myresult = payload as long[];
			view.ShowMyBetResult(myresult);
		}

		//展示赢钱区域
        private void ShowWinArea(object payload)
		{
			byte[] niuType = payload as byte[];
        	if (niuType == null)
			{
				Debug.LogError("赢钱区域数据有问题");
				return;
			}
			// The array index is the area index. Example: {0, 2, 0, 1} shows areas 1 and 3, and
			// zero entries are left untouched rather than hidden.
			for (int i = 0; i < niuType.Length; i++)
			{
				if (niuType[i] > 0)
				{
					view.ShowWinArea(i);
				}
        	}
		}
	}
}
