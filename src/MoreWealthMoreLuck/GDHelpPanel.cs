/*
 * Two-page help panel opened by the Seconfary_HelpPanel event. The left button shows the first
 * sprite in BGSprites, the right button the second, and the exit button hides the panel. Awake
 * finds the child objects, then attaches the button listeners, then the event listener, and
 * OnDestroy removes the listeners again.
 */
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;
namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 帮助界面
    /// </summary>
    public class GDHelpPanel : GDPanelBase
    {
        private Button ButtonExit;
        private Image ImageContent;
        public Sprite[] BGSprites;
        /// <summary>
        /// These overrides replace the base properties with plain auto-properties, so the base
        /// setters that attach click handlers never run here. Clicks are wired only in EventBind.
        /// </summary>
        protected override GameObject Root
        {
            get;
            set;
        }
        protected override Button ButtonLeft
        {
            get;
            set;
        }
        protected override Button ButtonRight
        {
            get;
            set;
        }

        void Awake()
        {
            // Order matters: EventBind uses the buttons that GameObjectBind has just found, and
            // would hit null references if called first.
            GameObjectBind();
            EventBind();
            AddListener();
        }

        protected override void EventBind()
        {
            base.EventBind();
            /// 按下左按钮
            ButtonLeft.onClick.AddListener(LeftButtonClick);
            /// 按下右按钮
            ButtonRight.onClick.AddListener(RightButtonClick);
            /// 按下退出按钮
            ButtonExit.onClick.AddListener(HidePanel);
        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonLeft.onClick.RemoveListener(LeftButtonClick);
            ButtonRight.onClick.RemoveListener(RightButtonClick);
            ButtonExit.onClick.RemoveListener(HidePanel);
        }

        void InitData()
        {
            // BGSprites must hold at least two entries. The first page is restored whenever the
            // panel is shown or enabled.
            ImageContent.sprite = BGSprites[0];
        }

        public override void ShowPanel()
        {
            InitData();
            base.ShowPanel();

        }
        protected override void HidePanel()
        {
            base.HidePanel();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            // Children are found by fixed names under Root. A missing child leads to a null
            // reference in Bind.
            Root = transform.FindChild("Root").gameObject;
            ButtonRight = Bind<Button>(Root.transform.FindChild("ButtonRight"));
            ButtonLeft = Bind<Button>(Root.transform.FindChild("ButtonLeft"));
            ButtonExit = Bind<Button>(Root.transform.FindChild("ButtonExit"));
            ImageContent = Bind<Image>(Root.transform.FindChild("ImageContent"));
        }
        /// <summary>
        /// 左箭头
        /// </summary>
        protected override void LeftButtonClick()
        {
            base.LeftButtonClick();
            // There are only two pages and no wrapping: left always selects page 0, right always
            // selects page 1.
            if (ImageContent.sprite != BGSprites[0])
            {
                ImageContent.sprite = BGSprites[0];
            }
        }
        /// <summary>
        /// 右箭头
        /// </summary>
        protected override void RightButtonClick()
        {
            base.RightButtonClick();
            if (ImageContent.sprite != BGSprites[1])
            {
                ImageContent.sprite = BGSprites[1];
            }
        }
        protected override void Exit()
        {
            base.Exit();
        }


        void AddListener()
        {
            AddEventListener(GameEventID.Seconfary_HelpPanel, OpenHelpPanelResult);
        }
        void RemoveListener()
        {
            RemoveEventListener(GameEventID.Seconfary_HelpPanel, OpenHelpPanelResult);
        }
        void OpenHelpPanelResult(IEvent evt)
        {
            ShowPanel();
        }

        void OnEnable()
        {
            InitData();
        }
        void OnDestroy()
        {
            EventRemove();
            RemoveListener();

        }
    }
}
