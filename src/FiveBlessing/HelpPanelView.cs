/*
 * Pages through five help pages, Content1 to Content5, under Root, using left, right and exit
 * buttons. RuleCount is the page shown. Each move hides only the current page and shows its
 * neighbour, so page 0 alone must be active when the panel first opens. ShowPanel only reveals
 * Root; exit hides it and rewinds to page 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FiveBlessing
{
    public class HelpPanelView : ViewBase
    {
        GameObject Root;
        GameObject[] RulesGo = new GameObject[5];
        Button ButtonLeft;
        Button ButtonRight;
        Button ButtonExit;
        int RuleCount;
        public HelpPanelView()
        {
        }
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void BindGameObject()
        {
            base.BindGameObject();
            Root = transform.FindChild("Root").gameObject;
            for (int i = 0; i < RulesGo.Length; i++)
            {
                RulesGo[i] = Bind<Transform>(Root.transform.FindChild("Content/Content" + (i + 1))).gameObject;
            }
            ButtonRight = Bind<Button>(Root.transform.FindChild("ButtonRight"));
            ButtonLeft = Bind<Button>(Root.transform.FindChild("ButtonLeft"));
            ButtonExit = Bind<Button>(Root.transform.FindChild("ButtonExit"));
        }

        protected override void Init()
        {
            base.Init();

        }
        protected override void EventBind()
        {
            base.EventBind();
            ButtonRight.onClick.AddListener(ButtonRightClickFuc);
            ButtonLeft.onClick.AddListener(ButtonLeftClickFuc);
            ButtonExit.onClick.AddListener(ButtonExitClekFuc);
        }

        /// <summary>
        /// Must remove exactly the delegates EventBind added, or a later bind would stack a second
        /// handler on each button.
        /// </summary>
        protected override void EventRemove()
        { base.EventRemove();
            ButtonRight.onClick.RemoveListener(ButtonRightClickFuc);
            ButtonLeft.onClick.RemoveListener(ButtonLeftClickFuc);
            ButtonExit.onClick.RemoveListener(ButtonExitClekFuc);
        }
        public void ShowPanel()
        {
            Root.SetActive(true);
        }
        void ButtonRightClickFuc()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            // No wrap: on page 4 the right button plays its sound and does nothing else.
            if (RuleCount + 1 >= RulesGo.Length)
            {
                return;
            }
            RuleCount++;
            RulesGo[RuleCount - 1].SetActive(false);
            RulesGo[RuleCount].SetActive(true);
        }
        void ButtonLeftClickFuc()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            // Likewise, on page 0 the left button only plays its sound.
            if (RuleCount - 1 < 0)
            {
                return;
            }
            RuleCount--;
            RulesGo[RuleCount + 1].SetActive(false);
            RulesGo[RuleCount].SetActive(true);
        }
        void ButtonExitClekFuc()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            // Rewinding here keeps the one-visible-page rule for the next ShowPanel.
            RulesGo[RuleCount].SetActive(false);
            RuleCount = 0;
            RulesGo[RuleCount].SetActive(true);
            Root.gameObject.SetActive(false);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

    }
}
