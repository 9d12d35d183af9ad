/*
 * Win popup shown after a spin settles. ShowPanel activates the root, records the win in the
 * shared user info, and picks one of two paths. A jackpot (isPond == 1) plays the pond effect and
 * title 3. A normal win uses the effect and title chosen by iWinType. Both paths count the score
 * up on digit images. HidePanel reverses the same GameConfig-driven choices, writes the final
 * money, and either requests the next step (isMary) or starts the next round when auto play is on.
 * A non-auto jackpot waits for the share or no-share button before hiding.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace FruitsSlot
{
    public class WinPanel : ViewBase
    {
        /// <summary>
        /// 根物体
        /// </summary>
        private GameObject Root;
        /// <summary>
        /// 中奖数字物体
        /// </summary>
        private GameObject Number;
        /// <summary>
        /// Ten digit slots means scores of up to ten digits are shown; SetScore hides the unused
        /// slots.
        /// </summary>
        private Image[] ImageNumber = new Image[10];
        /// <summary>
        /// Three normal-win effects are indexed by iWinType - 1, so iWinType is used as 1 to 3.
        /// </summary>
        private ParticleSystem[] WinEffect = new ParticleSystem[3];
        /// <summary>
        /// 游戏内容容器
        /// </summary>
        private FruitsSlotGameContent fruitSlotGameContent;
        /// <summary>
        /// 游戏彩金特效
        /// </summary>
        private ParticleSystem PondEffect;
        /// <summary>
        /// 点击分享按钮
        /// </summary>
        private Button ButtonShare;
        /// <summary>
        /// 点击取消按钮
        /// </summary>
        private Button ButtonNoShare;
        /// <summary>
        /// 游戏页面
        /// </summary>
        private GamePlayView gamePlayView;
        /// <summary>
        /// 额外奖励物体
        /// </summary>
        private GameObject ParticalGo;
        /// <summary>
        /// 标题图片
        /// </summary>
        private Image ImageTitle;
        /// <summary>
        /// 额外奖励描述
        /// </summary>
        private Text TextExtraAward;
        protected override void Awake()
        {
            base.Awake();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            Root = this.Bind<Transform>(transform.FindChild("Root")).gameObject;
            Number = this.Bind<Transform>(Root.transform.FindChild("Number")).gameObject;
            for (int i = 0; i < ImageNumber.Length; i++)
            {
                // The digit children are expected to be named "Image0" to "Image9", in
                // left-to-right order.
                ImageNumber[i] = this.Bind<Image>(Number.transform.FindChild("Image" + i.ToString()));
            }
            for (int i = 0; i < WinEffect.Length; i++)
            {
                WinEffect[i] = this.Bind<ParticleSystem>(Root.transform.FindChild("Normal/effect" + i));
            }
            PondEffect = this.Bind<ParticleSystem>(Root.transform.FindChild("CaiJin/effect"));
            ImageTitle = this.Bind<Image>(Root.transform.FindChild("ImageBG"));
            ButtonShare = this.Bind<Button>(Root.transform.FindChild("ButtonShare"));
            ButtonNoShare = this.Bind<Button>(Root.transform.FindChild("ButtonNoShare"));
            ParticalGo = this.Bind<Transform>(Root.transform.FindChild("PacketPartical")).gameObject;
            TextExtraAward = this.Bind<Text>(ParticalGo.transform.FindChild("Text"));
        }

        protected override void Init()
        {
            base.Init();
            // The game content is needed so that ShowPanel and HidePanel can write into its shared
            // _userInfo.
            fruitSlotGameContent = FruitsSlotGameController.Instance.GetContentPage<FruitsSlotGameContent>(ContentEnum.FruitsSlotGameContent);
            try
            {
                // The red-packet prefab is placed under ParticalGo with unit scale at the local
                // origin. If any step throws, the exception is logged and ParticalGo's active
                // state is left unchanged.
                GameObject _red = Content.Utils.GetResourceByPath<GameObject>("RedPacket/RedPacket");
                GameObject _newRed = Instantiate(_red) as GameObject;
                _newRed.transform.SetParent(ParticalGo.transform);
                _newRed.name = "RedPacket";
                _newRed.transform.localScale = Vector3.one;
                _newRed.transform.localPosition = Vector3.zero;
                ParticalGo.SetActive(false);
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        protected override void EventBind()
        {
            base.EventBind();
            // The same method groups are passed in EventRemove, which lets RemoveListener match
            // these delegates.
            ButtonShare.onClick.AddListener(ButtonShareClick);
            ButtonNoShare.onClick.AddListener(ButtonNoShareClick);
        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonShare.onClick.RemoveListener(ButtonShareClick);
            ButtonNoShare.onClick.RemoveListener(ButtonNoShareClick);
        }

        private void ButtonShareClick()
        {
            // The buttons are hidden first, so a second click cannot share twice.
            ButtonState(false);
            string shareString = string.Empty;
            // The shared amount is jackpot plus normal winnings, for example 500 + 1500 gives
            // 2000.
            long iWinMoney = Tools.HNSingleton<GameConfig>.Instance.iWinPond + Tools.HNSingleton<GameConfig>.Instance.iWinMoney;
            shareString = "在水果连连看游戏中赢得了彩金： " + iWinMoney + " 金币";
            GameController.Instance.ShareGameScreen(shareString);
            // Invoke looks the method up by name, so HidePanel must keep that name. The 2.5 s
            // delay leaves time for the share to start.
            Invoke("HidePanel", 2.5f);
        }

        private void ButtonNoShareClick()
        {
            ButtonState(false);
            HidePanel();
        }
        private void ButtonState(bool isTrue)
        {
            ButtonShare.gameObject.SetActive(isTrue);
            ButtonNoShare.gameObject.SetActive(isTrue);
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
        /// <summary>
        /// 游戏结算后显示赢取页面
        /// </summary>
        public void ShowPanel()
        {
            Root.SetActive(true);
            FruitsSlotLocalResourcese.Instance.PlayWin();
            // The setter raises the win-money event only if the amount differs from the stored
            // value.
            fruitSlotGameContent._userInfo._totalWinMoney = Tools.HNSingleton<GameConfig>.Instance.iWinMoney;
            // The title starts at zero scale, and UpdateWinScore pops it back to 1.
            ImageTitle.transform.localScale = Vector3.zero;
            if (Tools.HNSingleton<GameConfig>.Instance.isPond ==1)
            {
                FruitsSlotLocalResourcese.Instance.PlayPond();
                CaijinAniamtion();
            }
            else
            {
                NormalAnimation();
            }
            if (Tools.HNSingleton<GameConfig>.Instance.ExtraAward>0)
            {
                ParticalGo.SetActive(true);
                TextExtraAward.transform.DOScale(1,0.5f).SetEase(Ease.OutElastic);
                // For example, ExtraAward 10 shows "额外+10%" with an elastic scale-in.
                TextExtraAward.text = "额外+" + Tools.HNSingleton<GameConfig>.Instance.ExtraAward +"%";
            }
            
        }
        /// <summary>
        /// 处理赢取页面，非游戏彩金时
        /// </summary>
        private void NormalAnimation()
        {
            // iWinType 1 to 3 selects both the matching effect and the matching title sprite.
            WinEffect[Tools.HNSingleton<GameConfig>.Instance.iWinType - 1].Play();
            ImageTitle.sprite = FruitsSlotLocalResourcese.Instance.WinSprites[Tools.HNSingleton<GameConfig>.Instance.iWinType-1];
            StartCoroutine(UpdateWinScore(Tools.HNSingleton<GameConfig>.Instance.iWinMoney));
            Invoke("HidePanel", 2.5f);
        }
        /// <summary>
        /// 处理赢取页面，游戏彩金时
        /// </summary>
        private void CaijinAniamtion()
        {
            PondEffect.gameObject.SetActive(true);
            // Index 3 is the jackpot title, which follows the three normal titles.
            ImageTitle.sprite = FruitsSlotLocalResourcese.Instance.WinSprites[3];
            StartCoroutine(UpdateWinScore(Tools.HNSingleton<GameConfig>.Instance.iWinMoney));
            // In manual play the panel stays until a button is clicked. In auto play it hides
            // itself after 2.5 s.
            if (!Tools.HNSingleton<GameConfig>.Instance.IsAuto)
            {
                ButtonState(true);
            }
            else
            {
                Invoke("HidePanel", 2.5f);
            }
        }
        /// <summary>
        /// 加速展示赢取分数
        /// </summary>
        /// <param name="winScore"></param>
        /// <returns></returns>
        private IEnumerator UpdateWinScore(long winScore)
        {
            // The score counts up in about 25 steps of ceil(winScore / 25). For example, 1010
            // steps by 41 and is clamped to 1010 on step 25. A win of 0 skips the loop.
            SetScore(0);
            ImageTitle.transform.DOScale(1, 0.5f).SetEase(Ease.OutElastic);
            FruitsSlotLocalResourcese.Instance.PlayGetMoney();
            Number.gameObject.SetActive(true);
            long scoreShow = 0;
            long perMoney = 0;
            if (winScore % 25 == 0)
            {
                perMoney = winScore / 25;
            }
            else
            {
                perMoney = winScore / 25 + 1;
            }
            float time = 0.0f;
            // `time` is a step counter (0.02 per frame), not real time, so the loop stops after at
            // most about 26 frames whatever the frame rate.
            while (time <= 0.5f && scoreShow != winScore)
            {
                scoreShow = scoreShow + perMoney;
                if (scoreShow > winScore)
                {
                    scoreShow = winScore;
                }
                SetScore(scoreShow);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
            // The exact final score is shown even if the step limit ended the loop early.
            scoreShow = winScore;
            SetScore(scoreShow);
        }
        /// <summary>
        /// 设置赢得分数
        /// </summary>
        /// <param name="score"></param>
        private void SetScore(long score)
        {
            // Each decimal digit indexes NumberSprites (0 to 9). For example, 305 fills slots 0 to
            // 2 with 3, 0 and 5 and hides the rest.
            string scoreStr = score.ToString();
            for (int i = 0; i < ImageNumber.Length; i++)
            {
                if (i < scoreStr.Length)
                {
                    ImageNumber[i].sprite = FruitsSlotLocalResourcese.Instance.NumberSprites[int.Parse(scoreStr[i].ToString())];
                    ImageNumber[i].gameObject.SetActive(true);
                }
                else
                {
                    ImageNumber[i].gameObject.SetActive(false);
                }
            }

        }
        /// <summary>
        /// 隐藏赢取页面
        /// </summary>
        public void HidePanel()
        {
            // Cleanup reads the same GameConfig flags as ShowPanel, so those flags must be
            // unchanged between show and hide for the right effects to be undone.
            if (Tools.HNSingleton<GameConfig>.Instance.ExtraAward > 0)
            {
                TextExtraAward.transform.localScale = Vector3.zero;
                ParticalGo.SetActive(false);
            }

            if (Tools.HNSingleton<GameConfig>.Instance.isPond == 1)
            {
                PondEffect.gameObject.SetActive(false);
            }
            else
            {
                WinEffect[Tools.HNSingleton<GameConfig>.Instance.iWinType - 1].Stop();
            }
            // The game state is set to 5 and changeState is cleared before the next step is
            // requested.
            Tools.HNSingleton<GameConfig>.Instance.GameState = 5;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            // The final money from GameConfig is applied, and the money event fires only if the
            // amount changed.
            fruitSlotGameContent._userInfo._userMoney = Tools.HNSingleton<GameConfig>.Instance.iMoney;
            Number.SetActive(false);
            // An isMary result takes precedence over auto play, and only one of the two follow-up
            // requests is made.
            if (Tools.HNSingleton<GameConfig>.Instance.isMary == 1)
            {
                if (gamePlayView == null)
                {
                    gamePlayView = FruitsSlotGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
                }
                gamePlayView.RequestMali();
            }
            else if(Tools.HNSingleton<GameConfig>.Instance.IsAuto)
            {
                fruitSlotGameContent.RequstGameBgein();
            }
            // The root is hidden last, after the follow-up request has been issued.
            Root.SetActive(false);
        }
    }
}
