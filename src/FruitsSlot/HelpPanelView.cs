/*
 * Shows the game rules as a paged image. RuleCount indexes
 * FruitsSlotLocalResourcese.Instance.RulesSprite. The right and left buttons step it within the
 * array bounds and put the matching sprite on RuleContent. The exit button resets it to page 0 and
 * hides Root. ShowPanel only activates Root, so the panel opens on whatever page exit left, which
 * is the first. Every click plays the shared button sound first, even when a step is refused at an
 * end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class HelpPanelView : ViewBase
    {

        private GameObject Root;
        private Button ButtonLeft;
        private Button ButtonRight;
        private Button ButtonExit;
        private Image RuleContent;
        /// <summary>
        /// Index of the rule page now on screen; the button handlers keep it between 0 and
        /// RulesSprite.Length - 1.
        /// </summary>
        private int RuleCount = 0;

        public HelpPanelView()
        { }

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            // All controls are looked up by child name under Root, so these names must match the
            // prefab hierarchy.
            Root = transform.FindChild("Root").gameObject;
            ButtonRight = Bind<Button>(Root.transform.FindChild("ButtonRight"));
            ButtonLeft = Bind<Button>(Root.transform.FindChild("ButtonLeft"));
            ButtonExit = Bind<Button>(Root.transform.FindChild("ButtonReturn"));
            RuleContent = Bind<Image>(Root.transform.FindChild("ImageContent"));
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

        protected override void EventRemove()
        {
            base.EventRemove();
            // Removes exactly the handlers added in EventBind, so the two lists must change
            // together.
            ButtonRight.onClick.RemoveListener(ButtonRightClickFuc);
            ButtonLeft.onClick.RemoveListener(ButtonLeftClickFuc);
            ButtonExit.onClick.RemoveListener(ButtonExitClekFuc);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowPanel()
        {
            Root.SetActive(true);
        }
        /// <summary>
        /// 显示下一张
        /// </summary>
        private void ButtonRightClickFuc()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // Refuses the step at the last page: with three sprites and RuleCount 2, the test 2 +
            // 1 >= 3 returns and the page stays.
            if (RuleCount + 1 >= FruitsSlotLocalResourcese.Instance.RulesSprite.Length)
            {
                return;
            }
            RuleCount += 1;
            RuleContent.sprite = FruitsSlotLocalResourcese.Instance.RulesSprite[RuleCount];
        }
        /// <summary>
        /// 显示上一张
        /// </summary>
        private void ButtonLeftClickFuc()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // Refuses the step at page 0, so the index never goes negative.
            if (RuleCount - 1 < 0)
            {
                return;
            }
            RuleCount -= 1;
            RuleContent.sprite = FruitsSlotLocalResourcese.Instance.RulesSprite[RuleCount];
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void ButtonExitClekFuc()
        {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // Rewinds to the first page and shows it before hiding, so the next ShowPanel opens on
            // page 0.
            RuleCount = 0;
            RuleContent.sprite = FruitsSlotLocalResourcese.Instance.RulesSprite[RuleCount];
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
