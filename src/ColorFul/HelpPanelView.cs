/*
 * Pages through five rule panels, Rule1 to Rule5, under Root. RuleCount is the page on show; the
 * left and right buttons move it by one within 0 to 4 and hide the previous page. Exit hides the
 * current page, shows page 0 and then hides Root. ShowPanel only reactivates Root, so a panel
 * reopened after exit starts on the first page.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ColorFul
{
	public class HelpPanelView : ViewBase
	{
		private GameObject Root;
		private Button ButtonLeft;
		private Button ButtonRight;
		private Button ButtonExit;

		private int RuleCount = 0;
		/// <summary>
		/// Its size of 5 sets how many RuleN children BindGameObject looks up.
		/// </summary>
		private GameObject[] RulesGo = new GameObject[5];
		public HelpPanelView() : base()
		{
		}

		protected override void Awake(){
			base.Awake ();
		}
		protected override void BindGameObject(){
			base.BindGameObject ();
			Root = this.transform.FindChild ("Root").gameObject;
			for (int i = 0; i < RulesGo.Length; i++) {
				RulesGo [i] = Bind<Transform> (Root.transform.FindChild ("Rule" + (i + 1)	)).gameObject;
			}
			ButtonRight = Bind<Button>(Root.transform.FindChild ("ButtonRight" ));
			ButtonLeft = Bind<Button> (Root.transform.FindChild ("ButtonLeft"));
			ButtonExit = Bind<Button>(Root.transform.FindChild ("ButtonExit"));

		}

		protected override void Init(){
			base.Init ();
		}

		protected override void EventBind(){
			base.EventBind ();
			ButtonRight.onClick.AddListener (ButtonRightClickFuc);
			ButtonLeft.onClick.AddListener (ButtonLeftClickFuc);
			ButtonExit.onClick.AddListener (ButtonExitClekFuc);
		}

		protected override void EventRemove(){
			base.EventRemove ();
			ButtonRight.onClick.RemoveListener (ButtonRightClickFuc);
			ButtonLeft.onClick.RemoveListener (ButtonLeftClickFuc);
			ButtonExit.onClick.RemoveListener (ButtonExitClekFuc);
		}

		///展示主面板
		public void ShowPanel(){
			Root.SetActive (true);
		}

		void ButtonRightClickFuc(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			// At page 4 the right button does nothing; otherwise page n is hidden and page n+1 is
			// shown.
			if ( RuleCount + 1 >= RulesGo.Length) {
				return;
			}
			RuleCount++;
			RulesGo [RuleCount - 1].SetActive (false);
			RulesGo [RuleCount].SetActive (true);
		}
		void ButtonLeftClickFuc(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			// At page 0 the left button does nothing; otherwise it mirrors the right button in the
			// other direction.
			if (RuleCount  - 1  < 0) {
				return;
			}
			RuleCount--;
			RulesGo [RuleCount + 1].SetActive (false);
			RulesGo [RuleCount ].SetActive (true);
		}
		void ButtonExitClekFuc(){
			ColorfulLocalResuorces.Instance.PlayButtonAudio ();
			// The current page is hidden and page 0 is shown before Root closes, so the panel
			// reopens on the first rule.
			RulesGo [RuleCount].SetActive (false);
			RuleCount = 0;
			RulesGo [RuleCount].SetActive (true);
			Root.gameObject.SetActive (false);
		}

		protected override void OnEnable(){
			base.OnEnable ();
		}
		protected override void OnDisable(){
			base.OnDisable ();
		}
		protected override void OnDestroy(){
			base.OnDestroy ();
		
		}

	}
}
