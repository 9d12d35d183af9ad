/*
 * Lets the player preset a Fu type. ButtonFu opens the Root selection panel and ButtonReturn
 * closes it. Each colour button writes fuType and swaps the sprite on ImageFu and ButtonRed to the
 * matching Fuzi sprite; CANCEL restores the sprite captured in Init. FiveBlessingPanel.ShowPanel
 * reads the public fuType to send its request automatically in auto mode.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using Tools;
using UnityEngine;
using UnityEngine.UI;

// 福字类型选择界面
namespace FiveBlessing
{
    public class FuTypeChoosePanel : ViewBase
    {
        private Button ButtonRed;
        private Button ButtonPurple;
        private Button ButtonPink;
        private Button ButtonBlue;
        private Button ButtonGreen;
        private Button ButtonYellow;
        private Button ButtonFu;
        private Button ButtonReturn;
        private GameObject Root;
        private Image ImageFu;//界面上面的福字
        /// <summary>
        /// Captured from ImageFu in Init, before any selection changes it, so that CANCEL can
        /// restore the original look.
        /// </summary>
        private Sprite DefaultSprite;//保存一份默认图标
        [HideInInspector]
        public FuType fuType;//福字选择是选种的类型（给前置手动挑选使用）
        private Text TextTip;

        protected override void Awake()
        {
            base.Awake();
            // The tip starts blinking as soon as the component wakes, not when the panel is
            // opened.
            ShowTextTip();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            Root = Bind<Transform>(transform.FindChild("Root")).gameObject;
            ButtonRed = Bind<Button>(Root.transform.FindChild("ButtonRed"));
            ButtonPurple = Bind<Button>(Root.transform.FindChild("ButtonPurple"));
            ButtonPink = Bind<Button>(Root.transform.FindChild("ButtonPink"));
            ButtonBlue = Bind<Button>(Root.transform.FindChild("ButtonBlue"));
            ButtonGreen = Bind<Button>(Root.transform.FindChild("ButtonGreen"));
            ButtonYellow = Bind<Button>(Root.transform.FindChild("ButtonYellow"));
            // ImageFu and TextTip are found under this transform rather than under Root, so they
            // stay visible while the selection panel is hidden.
            ImageFu = Bind<Image>(transform.FindChild("ButtonFu"));
            // ButtonFu is the Button component on the same object as ImageFu, so clicking the
            // displayed Fu opens the selection panel.
            ButtonFu = ImageFu.GetComponent<Button>();
            ButtonReturn = Bind<Button>(Root.transform.FindChild("ButtonReturn"));
            TextTip = Bind<Text>(transform.FindChild("TextTip"));
        }
        protected override void Init()
        {
            base.Init();
            DefaultSprite = ImageFu.sprite;
        }
        protected override void EventBind()
        {
            base.EventBind();
            ButtonRed.onClick.AddListener(ButtonRedClick);
            ButtonPurple.onClick.AddListener(ButtonPurpleClick);
            ButtonPink.onClick.AddListener(ButtonPinkClick);
            ButtonBlue.onClick.AddListener(ButtonBlueClick);
            ButtonGreen.onClick.AddListener(ButtonGreenClick);
            ButtonYellow.onClick.AddListener(ButtonYellowClick);
            ButtonFu.onClick.AddListener(ButtonFuClick);
            ButtonReturn.onClick.AddListener(ButtonReturnClick);


        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonRed.onClick.RemoveListener(ButtonRedClick);
            ButtonPurple.onClick.RemoveListener(ButtonPurpleClick);
            ButtonPink.onClick.RemoveListener(ButtonPinkClick);
            ButtonBlue.onClick.RemoveListener(ButtonBlueClick);
            ButtonGreen.onClick.RemoveListener(ButtonGreenClick);
            ButtonYellow.onClick.RemoveListener(ButtonYellowClick);
            ButtonFu.onClick.RemoveListener(ButtonFuClick);
            ButtonReturn.onClick.RemoveListener(ButtonReturnClick);
        }


        #region 按钮点击事件
        private void ButtonRedClick()
        {
            // The red button serves as cancel: it clears the choice, and ChangeDefaultSprite
            // restores the default sprite on both images.
            fuType = FuType.CANCEL;
            ChangeDefaultSprite();
          
        }
        private void ButtonPurpleClick()
        {
            fuType = FuType.PURPLE;
            ChangeDefaultSprite();
            
        }
        private void ButtonPinkClick()
        {
            fuType = FuType.PINK;
            ChangeDefaultSprite();
            
        }
        private void ButtonBlueClick()
        {
            fuType = FuType.BLUE;
            ChangeDefaultSprite();
           
        }
        private void ButtonGreenClick()
        {
            fuType = FuType.GREEN;
            ChangeDefaultSprite();
        }
        private void ButtonYellowClick()
        {
            fuType = FuType.YELLOW;
            ChangeDefaultSprite();
        }
        private void ButtonFuClick()
        {
            ShowSelectDefaultFuTypePanel();
        }
        private void ButtonReturnClick()
        {
            HideSelectDefaultFuTypePanel();
        }
        #endregion
        #region 核心玩法区
        //展示选择福字界面
        private void ShowSelectDefaultFuTypePanel()
        {
            Root.SetActive(true);
        }
        //隐藏选择福字界面
        private void HideSelectDefaultFuTypePanel()
        {
            Root.SetActive(false);
        }
        //改变切换按钮的选择图标（回退默认图标）
        private void ChangeDefaultSprite()
        {
            // Maps purple, pink, blue, green and yellow to Fuzi[0] through Fuzi[4]. An enum value
            // not listed here leaves both sprites unchanged.
            switch (fuType)
            {
                case FuType.CANCEL:
                    ImageFu.sprite = DefaultSprite;
                    // ButtonRed's own image is updated as well, so the cancel button always shows
                    // the current choice.
                    ButtonRed.GetComponent<Image>().sprite = DefaultSprite;
                    break;
                case FuType.PURPLE:
                    ImageFu.sprite = FiveBlessingLocalResourcese.Instance.Fuzi[0];
                    ButtonRed.GetComponent<Image>().sprite = FiveBlessingLocalResourcese.Instance.Fuzi[0];
                    break;
                case FuType.PINK:
                    ImageFu.sprite = FiveBlessingLocalResourcese.Instance.Fuzi[1];
                    ButtonRed.GetComponent<Image>().sprite = FiveBlessingLocalResourcese.Instance.Fuzi[1];
                    break;
                case FuType.BLUE:
                    ImageFu.sprite = FiveBlessingLocalResourcese.Instance.Fuzi[2];
                    ButtonRed.GetComponent<Image>().sprite = FiveBlessingLocalResourcese.Instance.Fuzi[2];
                    break;
                case FuType.GREEN:
                    ImageFu.sprite = FiveBlessingLocalResourcese.Instance.Fuzi[3];
                    ButtonRed.GetComponent<Image>().sprite = FiveBlessingLocalResourcese.Instance.Fuzi[3];
                    break;
                case FuType.YELLOW:
                    ImageFu.sprite = FiveBlessingLocalResourcese.Instance.Fuzi[4];
                    ButtonRed.GetComponent<Image>().sprite = FiveBlessingLocalResourcese.Instance.Fuzi[4];
                    break;
            }
        }
        #endregion
        //提示文字显示
        private void ShowTextTip()
        {
            // Fades the tip to transparent over 0.8 seconds and yoyos it 10 times, which is five
            // fade-out and fade-in cycles lasting 8 seconds in total; afterwards the tip object is
            // deactivated.
            TextTip.DOFade(0, 0.8f).SetLoops(10, LoopType.Yoyo).OnComplete(() => { TextTip.gameObject.SetActive(false); });
        }
    }
}
