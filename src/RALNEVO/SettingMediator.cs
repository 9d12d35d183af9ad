/*
 * Opens the settings page when the settings button event is raised, ignoring the payload.
 */
using UnityEngine;

namespace RALNEVO
{
	/// <summary>
    /// 设置界面的Mediator，所有设置界面的数据交互税都在这里执行
	/// </summary>
	public class SettingMediator : MediatorBehaviour<SettingView>
	{
		protected override void AddListener()
		{
			base.AddListener();
			//settingClick
			Dispatcher.Instance.AddListener(ViewEvent.SettingBtnClick, OpenSetting);
		}


		protected override void RemoveListener()
		{
			base.RemoveListener();
			Dispatcher.Instance.RemoveListener(ViewEvent.SettingBtnClick, OpenSetting);
		}

		void OpenSetting(object payload)
		{
			view.OpenSettingPage();
		}
	}
}
