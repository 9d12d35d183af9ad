/*
 * Help panel that fills its rate texts from an EventCenter event and then shows itself. Awake
 * binds the child objects, attaches the exit button, then subscribes to Secondary_HelpPanel; the
 * order matters because EventBind uses the ButtonExit that GameObjectBind finds. OnDestroy removes
 * both the click listener and the event subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;
using Tools;

namespace VelveVia{
    public class VelveViaHelpPanel : VelveViaPanelBase
    {
        Text[] TextRate;
        Button ButtonExit;
        Image ImageContent;


        /// <summary>
        /// Overrides the base Root with its own storage, so the base ShowPanel and HidePanel toggle
        /// the object set in GameObjectBind.
        /// </summary>
        protected override GameObject Root
        {
            get;
            set;
        }

        void Awake()
        {
            GameObjectBind();
            EventBind();
            AddListener();
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        protected override void EventBind()
        {
            base.EventBind();
            ButtonExit.onClick.AddListener(HidePanel);

        }

        /// <summary>
        /// 事件解除绑定
        /// </summary>
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonExit.onClick.RemoveListener(HidePanel);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData()
        {

        }

        public override void ShowPanel()
        {
            InitData();
            base.ShowPanel();
        }
		protected override void HidePanel() {
			base.HidePanel ();
		}

        /// <summary>
        /// 绑定组件
        /// </summary>
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            Root = transform.FindChild("Root").gameObject;
            ButtonExit = Bind<Button>(Root.transform.FindChild("ButtonExit"));
            // Twelve texts are bound, found at Rate/Text0 through Rate/Text11 under Root.
            TextRate = new Text[12];
            for (int i = 0; i < TextRate.Length; i++)
            {
                TextRate[i] = Bind<Text>(Root.transform.FindChild("Rate/Text" + i));
            }
        }

        protected override void Exit()
        {
            base.Exit();
        }

        private void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Secondary_HelpPanel, OpenHelpPanelResult);
        }

        private void RemoveListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Secondary_HelpPanel, OpenHelpPanelResult);
        }

        void OpenHelpPanelResult(IEvent evt)
        {
            SecondaryHelpPanelResult sH = evt as SecondaryHelpPanelResult;
            // Values are written by index, so the event data must hold at most 12 entries; with
            // fewer, the remaining texts keep their earlier text.
            for (int i = 0; i < sH._data.Length; i++)
            {
                TextRate[i].text = sH._data[i].ToString();
            }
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
