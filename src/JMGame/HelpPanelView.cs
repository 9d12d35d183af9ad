/*
 * Help panel with two tabs, play rules and settlement rules, plus an exit button. ShowPanel fills
 * the five odds texts from GameConfig.Kind_Odds, shows the root and opens the play-rule tab. Each
 * tab click shows its image, shows the odds only on the settlement tab, and calls Release on the
 * other tab's button so only one looks selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace JMGame{
	public class HelpPanelView : ViewBase {

		#region Properties

		private GameObject Root;
		private Button ButtonPlayRule;
		private Button ButtonSettleRule;
		private Button ButtonExit;
		private Image[] ImageRules=new Image[2];
		private Text[] TextRate=new Text[5];
		private GameObject RateGO;
#endregion
		#region MB_Actions
		protected override void Awake ()
		{
			base.Awake ();
		}
		protected override void BindGameObject ()
		{
			base.BindGameObject ();
			Root = this.transform.FindChild ("Root").gameObject;
			ButtonPlayRule=Bind<Button>(Root.transform.FindChild("ButtonPlayRule"));
			ButtonSettleRule=Bind<Button>(Root.transform.FindChild("ButtonSettleRule"));
			ButtonExit=Bind<Button>(Root.transform.FindChild("ButtonExit"));

			ImageRules[0]=Bind<Image>(Root.transform.FindChild("ImageRule/ImagePlayRule"));
			ImageRules[1]=Bind<Image>(Root.transform.FindChild("ImageRule/ImageSettleRule"));

			RateGO=Root.transform.FindChild ("Rate").gameObject;
			for (int i = 0; i < TextRate.Length; i++) {
				TextRate [i] = Bind<Text> (RateGO.transform.FindChild ("TextRate" + i.ToString ()));
			}

		}
		protected override void EventBind ()
		{
			base.EventBind ();
			ButtonPlayRule.onClick.AddListener (ButtonPlayRuleClick);
			ButtonSettleRule.onClick.AddListener (ButtonSettleRuleClick);
			ButtonExit.onClick.AddListener (ButtonExitClick);
		}
		protected override void EventRemove ()
		{
			base.EventRemove ();
			ButtonPlayRule.onClick.RemoveListener (ButtonPlayRuleClick);
			ButtonSettleRule.onClick.RemoveListener (ButtonSettleRuleClick);
			ButtonExit.onClick.RemoveListener (ButtonExitClick);
		}
		protected override void Init ()
		{
			base.Init ();

		}
		#endregion
		#region Inited_Functions
		public void ShowPanel(){
			InitRateData ();
			Root.SetActive (true);
			// Also plays the button sound, since it reuses the click handler.
			ButtonPlayRuleClick ();
		}
		private void InitRateData(){
			for (int i = 0; i < TextRate.Length; i++) {
				string curStr = null;
				// Kind_Odds holds six values per kind, at i*6 to i*6+5, each divided by 100 (250
				// shows as 2.5). Values are prepended, so lines read entry 5, 4, 2, 1, 0 from the
				// top; entry 3 is skipped and entry 5 gets no leading newline.
				for (int j = 0; j < 6; j++) {
					if (j == 5) {
						curStr =  (Tools.HNSingleton<GameConfig>.Instance.Kind_Odds [i * 6 + j]/100.0f).ToString()+curStr;
						break;
					}
					if (j != 3) {
						curStr = "\n" + (Tools.HNSingleton<GameConfig>.Instance.Kind_Odds [i * 6 + j]/100.0f).ToString () + curStr;
					}
				}
				TextRate [i].text = curStr;
			}

		}
		private void ButtonPlayRuleClick(){
			LocalResourcesManager.Instance.PlayButtonAudio ();
			SetImageState (true, false);
			ButtonSettleRule.GetComponent<HelpPanelButtonAnimation> ().Release ();
		}
		private void ButtonSettleRuleClick(){
			LocalResourcesManager.Instance.PlayButtonAudio ();
			SetImageState (false, true);
			ButtonPlayRule.GetComponent<HelpPanelButtonAnimation> ().Release ();
		}
		private void ButtonExitClick(){
			LocalResourcesManager.Instance.PlayButtonAudio ();
			EventSystem ES = EventSystem.current;;
			//初始化按钮状态
			SetImageState (true, false);
			ES.SetSelectedGameObject(ButtonPlayRule.gameObject);
			ButtonSettleRule.GetComponent<HelpPanelButtonAnimation> ().Release ();

			//隐藏帮助面板
			Root.SetActive(false);
		}
		private void SetImageState(bool playrule,bool settlerule){
			ImageRules [0].enabled = playrule;
			ImageRules [1].enabled = settlerule;
			// The odds block is visible exactly when the settlement image is.
			if (settlerule) {
				RateGO.SetActive (true);
			} else {
				RateGO.SetActive (false);
			}
		}
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
		}
		#endregion
	}
}
