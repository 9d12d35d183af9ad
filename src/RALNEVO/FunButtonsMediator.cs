/*
 * Feeds the function buttons their data: the labels on the bet buttons, whether the bet buttons
 * are enabled, and the text of the banker button.
 */
using UnityEngine;

namespace RALNEVO
{
	/// <summary>
    /// 用来管理FunButtons上面的界面跟新跟新展示以及反馈数据
    /// </summary>
	public class FunButtonsMediator : MediatorBehaviour<FunButtonsView>
	{
		//监听事件
		protected override void AddListener()
		{
			base.AddListener();
			Dispatcher.Instance.AddListener(ViewEvent.ChangeZhuangBtnText, ChangeZhuangBtnText);
			Dispatcher.Instance.AddListener(ViewEvent.ChangeBetBtnColor, ChangeBetButtonColor);
			Dispatcher.Instance.AddListener(ViewEvent.InitBetNum, InitBetNum);
		}

		protected override void RemoveListener()
		{
			base.RemoveListener();
			Dispatcher.Instance.RemoveListener(ViewEvent.ChangeZhuangBtnText, ChangeZhuangBtnText);
			Dispatcher.Instance.RemoveListener(ViewEvent.ChangeBetBtnColor, ChangeBetButtonColor);
			Dispatcher.Instance.RemoveListener(ViewEvent.InitBetNum, InitBetNum);
		}
		//设置下注按钮上的数值
		void InitBetNum(object payload)
		{
			long[] betNums = payload as long[];
			// A null payload, or one that is not a long[], keeps the existing button values.
			if (betNums != null)
			{
				view.SetBetButtonNum(betNums);
			}

		}
		//控制下注按钮的状态
		void ChangeBetButtonColor(object payload)
		{
			// Unboxes a bool, so a payload of any other type throws.
			bool isb = (bool)payload;
			view.ChangeButtonState(isb);
		}
		//改变上／下庄按钮的文字
		void ChangeZhuangBtnText(object payload)
		{
			int zhuangState = (int)payload;
			// The value is unboxed as int and then narrowed to byte. In an unchecked context,
			// values above 255 wrap, so 257 becomes 1.
			view.ChangeShangZhuangText((byte)zhuangState);
		}

	}
}
