/*
 * Each click on this object toggles an OpitionUI panel that sits beside it under the same parent,
 * which Awake hides at start. The panel's Exit button clears the chip choice, closes the panel and
 * asks the room to quit the game. Its Setting button opens the settings popup and closes the
 * panel.
 */
using UnityEngine;
using HundredBeef;
using UnityEngine.UI;
using CellInteraction;

namespace HundredBeef
{
	public class HBOptionUI : SingletonMono<HBOptionUI> {
		private Transform OpitionUI;
		private Transform QuitUI;
		private Button Opition_Exit;
		private Button Opition_Setting;
		private Button Quit_Sure;
		private Button Quit_Cancel;
		private bool isShowOpitionUI;
		void Awake() {
			OpitionUI = transform.parent.Find("OpitionUI");
			if (OpitionUI == null) {
				Debug.LogError("OpitionUI不存在！！！");
			}else  {
				OpitionUI.gameObject.SetActive(false);
				isShowOpitionUI = false;
			}

			EventTriggerListener.Get(gameObject).onClick = ShowOpitionUI;
			Opition_Exit = OpitionUI.Find ("Exit").GetComponent<Button> ();
			Opition_Setting = OpitionUI.Find ("Setting").GetComponent<Button> ();
			EventTriggerListener.Get (Opition_Exit.gameObject).onClick = ShowQuitUI;
			EventTriggerListener.Get (Opition_Setting.gameObject).onClick = ShowSettingUI;
		}

		private void ShowOpitionUI(GameObject go) {
			isShowOpitionUI = !isShowOpitionUI;
			OpitionUI.gameObject.SetActive (isShowOpitionUI);

		}

		private void ShowQuitUI(GameObject go) {

			// ChosenChouMaType is static, so it outlives this scene's objects unless it is reset
			// before leaving.
			HBBetUI.ChosenChouMaType = -1;

			// ShowOpitionUI ignores its argument, and this call toggles the panel closed.
			ShowOpitionUI (gameObject);
			GameController.Instance.RoomContent.QuitPlayGame(GameLogicTable.Instance.DestroySelf, BLMGameRunState.InRoom);
		}

		/// <summary>
		/// 打开设置面板
		/// </summary>
		/// <param name="go"></param>
		private void ShowSettingUI(GameObject go)
		{
			PopGameSetting.ShowOptions(null);
			ShowOpitionUI(gameObject);
		}
	}
}
