/*
 * Shows the panel where the player picks one of five Fu types once free games are granted. A
 * colour button disables all five buttons and sends RequstGameBgein(1, code), with codes 13 to 17.
 * When GamePlayContent raises ContentToView_FreeTime, ChoosedAniamtion subtracts 13 from
 * GameConfig.iWildType to get a slot index (15 gives 2), then plays that slot's Spine animations,
 * flashes its ribbon and scales up the big icon. When the scale tween completes, HidePanel resets
 * that slot, re-enables the buttons, hides Root and, in auto mode, requests the next spin.
 * ShowPanel opens the panel and, in auto mode, skips the buttons if FuTypeChoosePanel holds a
 * preset type.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace FiveBlessing
{
    public class FiveBlessingPanel : ViewBase
    {
        /// <summary>
        /// Container for every button and animation object; ShowPanel activates it and HidePanel
        /// deactivates it.
        /// </summary>
        private GameObject Root;
        private Button ButtonPink;
        private Button ButtonPurple;
        private Button ButtonBlue;
        private Button ButtonGreen;
        private Button ButtonYellow;
        #region 选定福字动画集合
        /// <summary>
        /// Slot i is bound to Fuzi/Fuzi{i} and is indexed by iWildType minus 13.
        /// </summary>
        private GameObject[] SpineChooseFuziSmall = new GameObject[5];
        /// <summary>
        /// Slot i is bound to ChooseedFuZi/ChooseedFuZi{i}, using the same index as the small set.
        /// </summary>
        private GameObject[] SpineChooseFuziBig = new GameObject[5];
        #endregion
        private Image[] CaiDai = new Image[5];
        private FiveBlessingGameContent _MainContent;
        private FuTypeChoosePanel fuTypeChoosePanel;
        #region Free类型动画播放中间量
        private Vector3 Pos;
        #endregion

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            Root = Bind<Transform>(this.transform.FindChild("Root")).gameObject;
            ButtonPink = Bind<Button>(Root.transform.FindChild("ButtonPink"));
            ButtonPurple = Bind<Button>(Root.transform.FindChild("ButtonPurple"));
            ButtonBlue = Bind<Button>(Root.transform.FindChild("ButtonBlue"));
            ButtonGreen = Bind<Button>(Root.transform.FindChild("ButtonGreen"));
            ButtonYellow = Bind<Button>(Root.transform.FindChild("ButtonYellow"));

            // The loop bound comes from the small array, but it fills both arrays, so the two must
            // stay the same length.
            for (int i = 0; i < SpineChooseFuziSmall.Length; i++)
            {
                SpineChooseFuziBig[i] = Bind<Transform>(Root.transform.FindChild("ChooseedFuZi/ChooseedFuZi" + i)).gameObject;

                SpineChooseFuziSmall[i] = Bind<Transform>(Root.transform.FindChild("Fuzi/Fuzi" + i)).gameObject;

            }
            for (int i = 0; i < CaiDai.Length; i++)
            {
                // The child names start at CaiDai1, so array index 0 holds CaiDai1 and index 4
                // holds CaiDai5.
                CaiDai[i] = Bind<Image>(Root.transform.FindChild("CaiDai/CaiDai" + (i + 1)));
            }
        }
        protected override void Init()
        {
            base.Init();
            // The content page is fetched once and used for every request. The event listener is
            // added here and removed only in OnDestroy, so it stays active while the panel is
            // disabled.
            _MainContent = FiveBlessingGameController.Instance.GetContentPage<FiveBlessingGameContent>(ContentEnum.FiveBlessingGameContent);
            AddListener();
        }
        protected override void EventBind()
        {
            base.EventBind();
            ButtonPink.onClick.AddListener(ButtonPinkClickFuc);
            ButtonPurple.onClick.AddListener(ButtonPurpleClickFuc);
            ButtonBlue.onClick.AddListener(ButtonBlueClickFuc);
            ButtonGreen.onClick.AddListener(ButtonGreenClickFuc);
            ButtonYellow.onClick.AddListener(ButtonYellowClickFuc);
        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonPink.onClick.RemoveListener(ButtonPinkClickFuc);
            ButtonPurple.onClick.RemoveListener(ButtonPurpleClickFuc);
            ButtonBlue.onClick.RemoveListener(ButtonBlueClickFuc);
            ButtonGreen.onClick.RemoveListener(ButtonGreenClickFuc);
            ButtonYellow.onClick.RemoveListener(ButtonYellowClickFuc);
        }

        private void AddListener()
        {
            AddEventListener(GameEventID.ContentToView_FreeTime, ContentToViewFreeTimeResultFuc);
        }
        private void RemoveListener()
        {
            RemoveEventListener(GameEventID.ContentToView_FreeTime, ContentToViewFreeTimeResultFuc);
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
            RemoveListener();
        }
        #region 按钮点击事件
        private void ButtonPinkClickFuc()
        {
            //发送免费游戏请求
            ButtonState(false);
            // The second argument is the Fu code: pink 13, purple 14, blue 15, green 16, yellow
            // 17. All buttons stay disabled until HidePanel re-enables them, which stops a second
            // request from being sent.
            _MainContent.RequstGameBgein(1, 13);

        }
        private void ButtonPurpleClickFuc()
        {
            //发送免费游戏请求
            ButtonState(false);
            _MainContent.RequstGameBgein(1, 14);

        }
        private void ButtonBlueClickFuc()
        {
            //发送免费游戏请求
            ButtonState(false);
            _MainContent.RequstGameBgein(1, 15);

        }
        private void ButtonGreenClickFuc()
        {
            //发送免费游戏请求
            ButtonState(false);
            _MainContent.RequstGameBgein(1, 16);

        }
        private void ButtonYellowClickFuc()
        {
            //发送免费游戏请求
            ButtonState(false);
            _MainContent.RequstGameBgein(1, 17);

        }
        #endregion
        #region 按钮使用状态
        // 每种按钮使用状态
        private void ButtonState(bool state)
        {
            // This toggles the Button components only, so the buttons stay visible but stop
            // responding to clicks.
            ButtonBlue.enabled = state;
            ButtonGreen.enabled = state;
            ButtonPink.enabled = state;
            ButtonPurple.enabled = state;
            ButtonYellow.enabled = state;
        }
        #endregion

        private void ContentToViewFreeTimeResultFuc(EventHandleModel.IEvent evt)
        {

            ContentToViewFreeTimeResult result = evt as ContentToViewFreeTimeResult;
            // The animation reads the type from GameConfig.iWildType, which
            // GamePlayContent.GameFreeTimeResultFuc writes before it triggers this event.
            ChoosedAniamtion();
        }
        #region 有福动画切换展示
        //能进入免费游戏后 福字会出现动画
        private void ChoosedAniamtion()
        {
            // iWildType must be between 13 and 17; any other value indexes outside these five-slot
            // arrays.
            SpineChooseFuziSmall[HNSingleton<GameConfig>.Instance.iWildType - 13].SetActive(true);
            SkeletonGraphic skeleton = SpineChooseFuziSmall[HNSingleton<GameConfig>.Instance.iWildType - 13].GetComponent<SkeletonGraphic>();
            Spine.AnimationState state = skeleton.AnimationState;
            // Track 0 plays the clip named "animation" in a loop.
            state.SetAnimation(0, "animation", true);
            SpineChooseFuziBig[HNSingleton<GameConfig>.Instance.iWildType - 13].SetActive(true);
            SkeletonGraphic skeleton2 = SpineChooseFuziBig[HNSingleton<GameConfig>.Instance.iWildType - 13].GetComponent<SkeletonGraphic>();
            Spine.AnimationState state2 = skeleton2.AnimationState;
            state2.SetAnimation(0, "animation", true);
            FiveBlessingLocalResourcese.Instance.PlayFreeTime();
            // A loop count of -1 makes the yoyo between the current colour and white run forever;
            // HidePanel has to kill it.
            CaiDai[HNSingleton<GameConfig>.Instance.iWildType - 13].GetComponent<Image>().DOColor(Color.white, 0.5f).SetLoops(-1, LoopType.Yoyo);
            // Scales the big icon to 4 over 2 seconds. The panel closes and BGM2 starts only in
            // the completion callback, so the player sees the full animation first.
            SpineChooseFuziBig[HNSingleton<GameConfig>.Instance.iWildType - 13].transform.DOScale(4, 2).OnComplete(() =>
            {
                HidePanel();
                FiveBlessingLocalResourcese.Instance.PlayBGM2();
            });
        }

        #endregion

        #region 展示选择面板

        public void ShowPanel()
        {
            FiveBlessingLocalResourcese.Instance.PlayBGM3();
            Root.SetActive(true);
            if (fuTypeChoosePanel == null)
            {
                fuTypeChoosePanel = FiveBlessingGameController.Instance.GetViewPage<FuTypeChoosePanel>(PageEnum.FuTypeChoosePanel);
            }
            // In auto mode a non-zero preset type is sent straight away as 12 plus the enum's
            // integer value; for example, a value of 3 sends code 15.
            if (HNSingleton<GameConfig>.Instance.IsAuto && (int)fuTypeChoosePanel.fuType > 0)
            {
                _MainContent.RequstGameBgein(1, 12 + (int)fuTypeChoosePanel.fuType);
            }
        }
        #endregion
        #region 五福盘界面
        //关闭选择面板 五福大盘用于播放闪动效果
        private void HidePanel()
        {
            ButtonState(true);
            // The infinite colour loop must be killed first, or it would overwrite the grey colour
            // set on the next line.
            CaiDai[HNSingleton<GameConfig>.Instance.iWildType - 13].GetComponent<Image>().DOKill();
            CaiDai[HNSingleton<GameConfig>.Instance.iWildType - 13].GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
            SpineChooseFuziSmall[HNSingleton<GameConfig>.Instance.iWildType - 13].SetActive(false);
            SpineChooseFuziBig[HNSingleton<GameConfig>.Instance.iWildType - 13].SetActive(false);
            // Resets the scale from 4 back to one so the next DOScale starts from normal size.
            SpineChooseFuziBig[HNSingleton<GameConfig>.Instance.iWildType - 13].transform.localScale = Vector3.one;
            Root.SetActive(false);
            if (HNSingleton<GameConfig>.Instance.IsAuto)
            {
                // In auto mode, a request with 0, 0 resumes spinning without any player input.
                _MainContent.RequstGameBgein(0, 0);
            }
        }
        #endregion
        private void Update()
        {
        }
    }
}
