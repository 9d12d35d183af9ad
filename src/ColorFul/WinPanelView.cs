/*
 * Runs the win presentation panel that follows a spin. It reads win amounts and mode flags from
 * the shared GameConfig singleton and chooses among a floating normal-win text, a jackpot (pond)
 * badge, a big-win Spine animation and a free-games count reveal. ShowWinAnimation is the entry
 * point, and ShowNewFreeAnimation plays the free-games intro before calling it. Each stage hands
 * off to the next through DOTween OnComplete callbacks or coroutines. CaiJinAnimation and
 * BigWinAnimation both move the digit row to an anchor and run UpdateWinScore. The chain ends
 * either in HidePanel or in UpdateWinScore's big-win branch, which set the FINISHED state and may
 * request the next spin.
 */
namespace ColorFul
{
    using DG.Tweening;
    using Spine.Unity;
    using System;
    using System.Collections;
    using Tools;
    using UnityEngine;
    using UnityEngine.UI;

    public class WinPanelView : ViewBase
    {
        private Transform Root;
        /// <summary>
        /// Ten digit slots, bound from Content/Image0..Image9; SetScore can show at most ten
        /// digits.
        /// </summary>
        private Image[] ImageNumbers = new Image[10];
        private ColorfulGameContent _mainContent;
        private RateView _rateView;
        private GameObject Caijin;
        private Image ImageBlack;
        private GameObject Free;
        private GameObject BigWin;
        private Text TextMoney;
        private GameObject NuberRoot;
        private GameObject Gold;
        private GameObject ParticalGo;
        private Text TextExtraAward;
        private bool IsContinue;

        protected override void Awake()
        {
            base.Awake();
            this.AddListener();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            // The rate view, which runs the pond-type and free-count animations alongside this
            // panel.
            this._rateView = ColorfulGameController.Instance.GetViewPage<RateView>(PageEnum.RateView);
            this.Root = base.Bind<Transform>(base.transform.FindChild("Root"));
            this.NuberRoot = base.Bind<Transform>(this.Root.transform.FindChild("Number")).gameObject;
            this.Caijin = base.Bind<Transform>(this.Root.transform.FindChild("ImageCaijin")).gameObject;
            this.TextMoney = base.Bind<Text>(this.Root.transform.FindChild("TextScore"));
            this.Free = base.Bind<Transform>(this.Root.transform.FindChild("Free")).gameObject;
            this.BigWin = base.Bind<Transform>(this.Root.transform.FindChild("BigWin")).gameObject;
            this.Gold = base.Bind<Transform>(this.Root.transform.FindChild("BigWin/Gold")).gameObject;
            for (int i = 0; i < this.ImageNumbers.Length; i++)
            {
                this.ImageNumbers[i] = base.Bind<Image>(this.NuberRoot.transform.FindChild("Content/Image" + i));
            }
            this.ParticalGo = base.Bind<Transform>(this.Root.transform.FindChild("PacketPartical")).gameObject;
            this.TextExtraAward = base.Bind<Text>(this.ParticalGo.transform.FindChild("Text"));
        }

        protected override void Init()
        {
            base.Init();
            this._mainContent = ColorfulGameController.Instance.GetContentPage<ColorfulGameContent>(ContentEnum.ColorfulGameContent);
            try
            {
                // The red-packet prefab is parented under ParticalGo, which BindGameObject must
                // already have bound. Its scale and position are reset so it sits on that anchor.
                // The anchor is hidden until ShowWinAnimation sees ExtraAward > 0. A failure is
                // only logged, so the rest of initialization still completes.
                GameObject original = Content.Utils.GetResourceByPath<GameObject>("RedPacket/RedPacket");
                GameObject redPacket = UnityEngine.Object.Instantiate<GameObject>(original);
                redPacket.transform.SetParent(this.ParticalGo.transform);
                redPacket.name = "RedPacket";
                redPacket.transform.localScale = Vector3.one;
                redPacket.transform.localPosition = Vector3.zero;
                this.ParticalGo.SetActive(false);
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }

        protected override void EventBind()
        {
            base.EventBind();
        }

        protected override void EventRemove()
        {
            base.EventRemove();
        }

        private void AddListener()
        {
        }

        /// <summary>
        /// Shows Root and the gold particles and plays the Spine "animation" once. It then pops the
        /// image from 3x to 1x scale over 0.5s. Only when that tween ends is the digit row moved to
        /// the "Pos" anchor and iTotalWinMoney counted up, with both flags passed on to
        /// UpdateWinScore.
        /// </summary>
        public void BigWinAnimation(bool IsHide, bool IsContinue)
        {
            this.Root.gameObject.SetActive(true);
            this.Gold.SetActive(true);
            this.Gold.GetComponent<ParticleSystem>().Play();
            ColorfulLocalResuorces.Instance.PlayBigWinAudio();
            SkeletonGraphic skeletonGraphic = this.BigWin.transform.FindChild("BigWin").GetComponent<SkeletonGraphic>();
            Spine.AnimationState animationState = skeletonGraphic.AnimationState;
            animationState.SetAnimation(0, "animation", false);
            this.BigWin.transform.FindChild("Image").localScale = 3f * Vector3.one;
            this.BigWin.transform.FindChild("Image").DOScale(1f, 0.5f).SetEase<Tweener>(Ease.OutQuart).OnComplete<Tweener>(delegate {
                this.NuberRoot.transform.position = this.BigWin.transform.FindChild("Pos").position;
                base.StartCoroutine(this.UpdateWinScore(HNSingleton<GameConfig>.Instance.iTotalWinMoney, IsHide, IsContinue));
            });
        }

        /// <summary>
        /// Same pattern as BigWinAnimation, but for the jackpot badge and iPond. The "Texiao"
        /// effect is switched on only after the badge has landed.
        /// </summary>
        private void CaiJinAnimation(bool IsHide, bool IsContinue)
        {
            ColorfulLocalResuorces.Instance.PlayCaijinAudio();
            this._rateView.ShowPondTypeAnimation();
            this.Caijin.transform.localScale = 3f * Vector3.one;
            this.Caijin.SetActive(true);
            this.Caijin.transform.DOScale(1f, 0.5f).SetEase<Tweener>(Ease.OutQuart).OnComplete<Tweener>(delegate {
                this.NuberRoot.transform.position = this.Caijin.transform.FindChild("Pos").position;
                this.Caijin.transform.FindChild("Texiao").gameObject.SetActive(true);
                base.StartCoroutine(this.UpdateWinScore(HNSingleton<GameConfig>.Instance.iPond, IsHide, IsContinue));
            });
        }

        /// <summary>
        /// Ends a win sequence: it clears the extra-award badge, credits the winnings, then either
        /// plays the big win or closes the panel and moves the game on.
        /// </summary>
        private void HidePanel()
        {
            if (HNSingleton<GameConfig>.Instance.ExtraAward > 0)
            {
                // Scale is reset to zero so the next ShowWinAnimation's scale-to-1 elastic tween
                // plays again.
                this.TextExtraAward.transform.localScale = Vector3.zero;
                this.ParticalGo.SetActive(false);
            }
            // Only iWinMoney and iPond are credited here, and the same total is mirrored into the
            // displayed user money.
            HNSingleton<GameConfig>.Instance.iMoney += HNSingleton<GameConfig>.Instance.iWinMoney + HNSingleton<GameConfig>.Instance.iPond;
            this._mainContent._userInfo._userMoney = HNSingleton<GameConfig>.Instance.iMoney;
            // Big-win test: the total win must exceed iPondRate[0] * BetMultiple, iScrollMode must
            // be non-zero and iNextScrollMode must be 0. For example, with iPondRate[0]=10 and
            // BetMultiple=5 the threshold is 50, so a total of 60 qualifies. The (true, true) call
            // later closes the panel through UpdateWinScore's big-win branch without crediting
            // again.
            if ((HNSingleton<GameConfig>.Instance.iTotalWinMoney > (HNSingleton<GameConfig>.Instance.iPondRate[0] * HNSingleton<GameConfig>.Instance.BetMultiple)) && ((HNSingleton<GameConfig>.Instance.iScrollMode != 0) && (HNSingleton<GameConfig>.Instance.iNextScrollMode == 0)))
            {
                this.BigWinAnimation(true, true);
            }
            else
            {
                this.Root.gameObject.SetActive(false);
                HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.ColorfulFruitState.FINISHED;
                HNSingleton<GameConfig>.Instance.changeState = false;
                // The test passes when iNextScrollMode is 2 or 1, or when auto play is on; scatter
                // audio plays only for mode 2.
                if ((HNSingleton<GameConfig>.Instance.iNextScrollMode == 2) || (((HNSingleton<GameConfig>.Instance.iScrollMode == 1) && (HNSingleton<GameConfig>.Instance.iNextScrollMode == 1)) || ((HNSingleton<GameConfig>.Instance.iNextScrollMode == 1) || HNSingleton<GameConfig>.Instance.IsAuto)))
                {
                    if (HNSingleton<GameConfig>.Instance.iNextScrollMode == 2)
                    {
                        ColorfulLocalResuorces.Instance.PlayScatterAudio();
                    }
                    this._mainContent.RequstGameBgein();
                }
            }
        }

        /// <summary>
        /// Floats the iWinMoney text up 50 units over 1.5s. When it finishes, the text is hidden
        /// and moved back down 50 so the next call starts from the same spot. IsHide true finishes
        /// through HidePanel; false goes on to the jackpot badge.
        /// </summary>
        private void NormalWinAnimation(bool IsHide)
        {
            ColorfulLocalResuorces.Instance.PlayWinAudio();
            this.TextMoney.enabled = true;
            this.TextMoney.text = HNSingleton<GameConfig>.Instance.iWinMoney.ToString();
            this.TextMoney.transform.DOLocalMoveY(this.TextMoney.transform.localPosition.y + 50f, 1.5f, false).OnComplete(delegate {
                this.TextMoney.enabled = false;
                this.TextMoney.transform.localPosition -= new Vector3(0f, 50f, 0f);
                if (IsHide)
                {
                    this.HidePanel();
                }
                else
                {
                    this.CaiJinAnimation(true, false);
                }
            });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.RemoveListener();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        private void RemoveListener()
        {
        }

        /// <summary>
        /// Plays the Free Spine clip once while ShowFreeMount reveals the count after 1s in
        /// parallel. When the clip completes, every Free child image is hidden, the rate view shows
        /// its free count, and the normal win chain starts.
        /// </summary>
        public void ShowNewFreeAnimation()
        {
            ColorfulLocalResuorces.Instance.PlaySpineAudio();
            this.Root.gameObject.SetActive(true);
            this.Root.localPosition = Vector3.zero;
            base.StartCoroutine(this.ShowFreeMount());
            SkeletonGraphic skeletonGraphic = this.Free.GetComponent<SkeletonGraphic>();
            Spine.AnimationState animationState = skeletonGraphic.AnimationState;
            animationState.SetAnimation(0, "animation", false);
            Spine.TrackEntry current = animationState.GetCurrent(0);
            current.Complete += delegate (Spine.TrackEntry trackEntryDelegate) {
                for (int i = 0; i < this.Free.transform.childCount; i++)
                {
                    this.Free.transform.GetChild(i).GetComponent<Image>().enabled = false;
                }
                this._rateView.ShowFreeMount();
                this.ShowWinAnimation();
            };
        }

        /// <summary>
        /// A one-digit count uses child 2, with the count itself as the sprite index. Longer counts
        /// use children 0..n-1, one per digit; for example, 15 puts sprites 1 and 5 on children 0
        /// and 1. Each shown digit pulses to 1.5x in six 0.2s yoyo loops.
        /// </summary>
        private IEnumerator ShowFreeMount()
        {
            yield return new WaitForSeconds(1f);
            string str = HNSingleton<GameConfig>.Instance.iFreeGames.ToString();
            if (str.Length == 1)
            {
                Transform child = this.Free.transform.GetChild(2);
                child.GetComponent<Image>().enabled = true;
                child.GetComponent<Image>().sprite = ColorfulLocalResuorces.Instance.FreeBigMountSprite[HNSingleton<GameConfig>.Instance.iFreeGames];
                child.DOScale(1.5f, 0.2f).SetLoops<Tweener>(6, LoopType.Yoyo);
            }
            else
            {
                for (int i = 0; i < str.Length; i++)
                {
                    Transform child = this.Free.transform.GetChild(i);
                    child.GetComponent<Image>().enabled = true;
                    child.GetComponent<Image>().sprite = ColorfulLocalResuorces.Instance.FreeBigMountSprite[int.Parse(str[i].ToString())];
                    child.DOScale(1.5f, 0.2f).SetLoops<Tweener>(6, LoopType.Yoyo);
                }
            }
        }

        /// <summary>
        /// Puts the game back into WAIT and clears changeState.
        /// </summary>
        public void ShowResult()
        {
            if (HNSingleton<GameConfig>.Instance.iScrollMode == 1)
            {
            }
            HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.ColorfulFruitState.WAIT;
            HNSingleton<GameConfig>.Instance.changeState = false;
        }

        /// <summary>
        /// Digits are left-aligned and unused slots disabled. For example, 305 fills slots 0..2
        /// with 3, 0 and 5 and hides slots 3..9.
        /// </summary>
        private void SetScore(long score)
        {
            string str = score.ToString();
            for (int i = 0; i < this.ImageNumbers.Length; i++)
            {
                if (i < str.Length)
                {
                    this.ImageNumbers[i].sprite = ColorfulLocalResuorces.Instance.ScoreSprite[int.Parse(str[i].ToString())];
                    this.ImageNumbers[i].enabled = true;
                }
                else
                {
                    this.ImageNumbers[i].enabled = false;
                }
            }
        }

        /// <summary>
        /// Order of checks: the extra-award badge, then the pond (a normal win first if there is
        /// win money), then a normal win alone, then the big-win threshold. Failing all of those,
        /// it requests the next spin directly when a free or continue mode comes next.
        /// </summary>
        public void ShowWinAnimation()
        {
            // The displayed total win is set before any animation starts.
            this._mainContent._userInfo._totalWinMoney = HNSingleton<GameConfig>.Instance.iTotalWinMoney;
            this.Root.gameObject.SetActive(true);
            this.Root.localPosition = Vector3.zero;
            if (HNSingleton<GameConfig>.Instance.ExtraAward > 0)
            {
                this.ParticalGo.SetActive(true);
                this.TextExtraAward.transform.DOScale(1f, 0.5f).SetEase<Tweener>(Ease.OutElastic);
                this.TextExtraAward.text = "额外+" + HNSingleton<GameConfig>.Instance.ExtraAward + "%";
            }
            if (HNSingleton<GameConfig>.Instance.iPond > 0L)
            {
                if (HNSingleton<GameConfig>.Instance.iWinMoney > 0L)
                {
                    // False routes NormalWinAnimation into CaiJinAnimation, so a normal win and a
                    // jackpot play one after the other.
                    this.NormalWinAnimation(false);
                }
                else
                {
                    this.CaiJinAnimation(true, false);
                }
            }
            else if (HNSingleton<GameConfig>.Instance.iWinMoney > 0L)
            {
                this.NormalWinAnimation(true);
            }
            else if ((HNSingleton<GameConfig>.Instance.iTotalWinMoney > (HNSingleton<GameConfig>.Instance.iPondRate[0] * HNSingleton<GameConfig>.Instance.BetMultiple)) && ((HNSingleton<GameConfig>.Instance.iScrollMode != 0) && (HNSingleton<GameConfig>.Instance.iNextScrollMode == 0)))
            {
                this.BigWinAnimation(true, true);
            }
            else if ((HNSingleton<GameConfig>.Instance.iNextScrollMode == 2) || (HNSingleton<GameConfig>.Instance.iNextScrollMode == 1))
            {
                this._mainContent.RequstGameBgein();
            }
        }

        private void Start()
        {
        }

        /// <summary>
        /// Counts the digit row up to winScore and holds it for 1s. It then shrinks whichever badge
        /// is active and either closes the panel or continues the chain.
        /// </summary>
        private IEnumerator UpdateWinScore(long winScore, bool IsHide, bool IsContinue)
        {
            this.SetScore(0L);
            yield return new WaitForSeconds(0.2f);
            this.NuberRoot.gameObject.SetActive(true);
            long scoreShow = 0L;
            long perMoney = 0L;
            // 0x19 is 25, so this is a ceiling division giving about 25 steps. For example, 1000
            // gives steps of 40 and 1001 gives steps of 41, with the last step capped at 1001.
            if ((winScore % 0x19L) == 0L)
            {
                perMoney = winScore / 25L;
            }
            else
            {
                perMoney = (winScore / 25L) + 1L;
            }
            float time = 0f;
            while ((time <= 0.5f) && (scoreShow != winScore))
            {
                scoreShow += perMoney;
                if (scoreShow > winScore)
                {
                    scoreShow = winScore;
                }
                this.SetScore(scoreShow);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
            scoreShow = winScore;
            this.SetScore(scoreShow);
            yield return new WaitForSeconds(1f);
            this.NuberRoot.SetActive(false);
            // The jackpot branch is taken only when a pond exists and the caller did not ask to
            // continue. Big-win calls pass IsContinue true and so shrink the big-win image
            // instead.
            if ((HNSingleton<GameConfig>.Instance.iPond > 0L) && !IsContinue)
            {
                this.Caijin.transform.FindChild("Texiao").gameObject.SetActive(false);
                this.Caijin.transform.DOScale(0f, 0.5f).SetEase<Tweener>(Ease.OutQuart).OnComplete<Tweener>(delegate {
                    this._rateView.HidePondTypeAnimation();
                    if (IsHide)
                    {
                        this.HidePanel();
                    }
                });
            }
            else
            {
                this.Gold.SetActive(false);
                this.BigWin.transform.FindChild("Image").DOScale(0f, 0.5f).SetEase<Tweener>(Ease.OutQuart).OnComplete<Tweener>(delegate {
                    if (IsHide)
                    {
                        this.Root.gameObject.SetActive(false);
                        // Same closing steps as HidePanel's else branch, but without crediting
                        // money again.
                        HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.ColorfulFruitState.FINISHED;
                        HNSingleton<GameConfig>.Instance.changeState = false;
                        if ((HNSingleton<GameConfig>.Instance.iNextScrollMode == 2) || (((HNSingleton<GameConfig>.Instance.iScrollMode == 1) && (HNSingleton<GameConfig>.Instance.iNextScrollMode == 1)) || ((HNSingleton<GameConfig>.Instance.iNextScrollMode == 1) || HNSingleton<GameConfig>.Instance.IsAuto)))
                        {
                            if (HNSingleton<GameConfig>.Instance.iNextScrollMode == 2)
                            {
                                ColorfulLocalResuorces.Instance.PlayScatterAudio();
                            }
                            this._mainContent.RequstGameBgein();
                        }
                    }
                    else
                    {
                        this.CaiJinAnimation(true, false);
                    }
                });
            }
        }
    }
}
