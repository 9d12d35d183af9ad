/*
 * Drives the timer and tip display: free, bet and game stage reminders, the comparison animation,
 * hiding tips, and the no-banker reminder. The three stage handlers unbox an int tip value and
 * pass it to the matching view method. OnDestroy also removes ShowCompareCG from the EventCenter
 * singleton, separately from the dispatcher listeners.
 */
using Tools;
using UnityEngine;
using EventHandleModel;

namespace RALNEVO
{
	/// <summary>
	/// 所有的时间界面展示，提示消息都关联这里，界面有变化的也要从这里关联
    /// 上／下庄 上下局无庄 文字展示
	/// </summary>
	public class TimerMediator : MediatorBehaviour<TimerView>
	{
		protected override void AddListener()
		{
			base.AddListener();
			//showFreeTime 
			Dispatcher.Instance.AddListener(ViewEvent.ShowFreeTip, ShowFree);
			//showBetTime
			Dispatcher.Instance.AddListener(ViewEvent.ShowBetTip, ShowBet);
			//showGameTime
			Dispatcher.Instance.AddListener(ViewEvent.ShowGameTip, ShowGame);
			//ShowCompareCG
			Dispatcher.Instance.AddListener(ViewEvent.ShowCompareCG, ShowCompareCG);

            Dispatcher.Instance.AddListener(ViewEvent.HideTips, HideTips);
            // NoZhuang is also handled by ZhuangMediator, so one event updates both views.
            Dispatcher.Instance.AddListener(ViewEvent.NoZhuang, ShowNoZhuang);
        }

        protected override void RemoveListener()
		{
            base.RemoveListener();
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowFreeTip, ShowFree);
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowBetTip, ShowBet);
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowGameTip, ShowGame);
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowCompareCG, ShowCompareCG);

            Dispatcher.Instance.RemoveListener(ViewEvent.HideTips, HideTips);
            Dispatcher.Instance.RemoveListener(ViewEvent.NoZhuang, ShowNoZhuang);
        }

        //show无庄
        void ShowNoZhuang(object payload)
		{
			view.ShowNoZhuangRemind();
        }

		//隐藏提示
		void HideTips(object payload)
		{
			view.HideTips();
		}

		void OnDestroy()
		{
			// Stops here without removing the listener when the EventCenter instance is null.
			if (HNBehaviourSingleton<EventCenter>.Instance == null)
			{
				return;
			}
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameStage.RALNEVO_CARD, ShowCompareCG);
		}

		void ShowCompareCG(object O)
		{
			view.ShowCompare();
        }

		//game阶段的提示
        private void ShowGame(object payload)
		{
			// The game stage uses the view's ShowNoBetRemind, and the payload must be a boxed int.
			int tip = (int)payload;
			view.ShowNoBetRemind(tip);
		}
		//bet阶段的提示
        private void ShowBet(object payload)
		{
			int tip = (int)payload;
			view.ShowBetRemind(tip);
		}
		//free阶段提示
        private void ShowFree(object payload)
		{
			int tip = (int)payload;
			view.ShowFreeRemind(tip);
		}
	}
}
