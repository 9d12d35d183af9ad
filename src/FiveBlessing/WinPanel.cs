/*
 * Plays the end-of-spin win presentation from values in the GameConfig singleton and then credits
 * the win. ShowPanel picks the first matching stage, and each Spine animation's Complete callback
 * starts the next one: line win, then jackpot, then the total of a just-ended free round, then
 * HidePanel. Each stage writes iTotalWinMoney to the content page's ViewProperty and counts its
 * amount up in digit images through UpdateWinScore. A jackpot outside auto play pauses on the
 * share buttons, whose handlers resume the chain. HidePanel adds the win to the balance, marks the
 * game FINISHED, and opens the free-game panel or requests the next auto spin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Spine.Unity;
using Spine;
namespace FiveBlessing
{

    public class WinPanel : ViewBase
    {
        private GameObject Root;
        private GameObject Number;
        private FiveBlessingGameContent fiveBlessingGameContent;
        private Button ButtonShare;
        private Button ButtonNoShare;
        /// <summary>
        /// Ten digit slots for the counted score; SetScore fills them from the left, so only the
        /// first ten digits of a longer number can be shown.
        /// </summary>
        private Image[] ImageNumber = new Image[10];
        /// <summary>
        /// WinSpine is indexed directly by iWinType, so valid types are 0 to 3, and slot 0 is used
        /// only by the plain fade in ShowPanel. PondSpine is indexed by iPondType - 1, so iPondType
        /// must be 1 or 2.
        /// </summary>
        private GameObject[] WinSpine = new GameObject[4];
        private GameObject[] PondSpine = new GameObject[2];
        private GameObject FreeSpine, FreeGameTag, ParticalGo; //财神爷2/红包面板
        private Text TextExtraAward;
        protected override void Awake()
        {
            base.Awake();
        }
        protected override void BindGameObject()
        {
            base.BindGameObject();
            Root = Bind<Transform>(transform.FindChild("Root")).gameObject;

            Number = Bind<Transform>(Root.transform.FindChild("Number")).gameObject;

            ButtonShare = Bind<Button>(Root.transform.FindChild("ButtonShare"));
            ButtonNoShare = Bind<Button>(Root.transform.FindChild("ButtonNoShare"));

            FreeSpine = Bind<Transform>(Root.transform.FindChild("FreeGame/jinbijiesuan")).gameObject;
            FreeGameTag = Bind<Transform>(Root.transform.FindChild("FreeGame/FreeGameTag")).gameObject;
            // Children are bound by numbered names: Content/Image0 to Image9 for the digits,
            // Normal/Win_type1 to Win_type4 for WinSpine[0] to [3], and CaiJin/Pond_type1 and
            // Pond_type2 for PondSpine[0] and [1].
            for (int i = 0; i < ImageNumber.Length; i++)
            {
                ImageNumber[i] = Bind<Image>(Number.transform.FindChild("Content/Image" + i));
            }

            for (int i = 0; i < WinSpine.Length; i++)
            {
                WinSpine[i] = Bind<Transform>(Root.transform.FindChild("Normal/Win_type" + (i + 1))).gameObject;
            }

            for (int i = 0; i < PondSpine.Length; i++)
            {
                PondSpine[i] = Bind<Transform>(Root.transform.FindChild("CaiJin/Pond_type" + (i + 1))).gameObject;
            }

            ParticalGo = Bind<Transform>(Root.transform.FindChild("PacketPartical")).gameObject;
            TextExtraAward = Bind<Text>(ParticalGo.transform.FindChild("Text"));

        }
        protected override void Init()
        {
            base.Init();
            fiveBlessingGameContent = FiveBlessingGameController.Instance.GetContentPage<FiveBlessingGameContent>(ContentEnum.FiveBlessingGameContent);
            // The red-packet effect is optional: a load or instantiate failure is logged and
            // swallowed, the rest of the panel still works, but ParticalGo is then not hidden
            // here.
            try
            {
                GameObject obj = Content.Utils.GetResourceByPath<GameObject>("RedPacket/RedPacket");
                GameObject go = GameObject.Instantiate(obj) as GameObject;
                go.transform.SetParent(ParticalGo.transform);
                go.name = "RedPacket";
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                ParticalGo.SetActive(false);
            }
            catch (Exception e) { Debug.LogException(e); }
        }
        protected override void EventBind()
        {
            base.EventBind();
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
            ButtonShare.gameObject.SetActive(false);
            ButtonNoShare.gameObject.SetActive(false);
            string tempText = string.Empty;
            // The share text is one of two fixed messages chosen by iPondType, where 1 picks the
            // first and any other value the second; both quote iWinPond.
            if (Tools.HNSingleton<GameConfig>.Instance.iPondType == 1)
            {
                tempText = "在五福临门游戏中赢得了彩金五福临门： " + Tools.HNSingleton<GameConfig>.Instance.iWinPond + " 金币";
            }
            else
            {
                tempText = "在五福临门游戏中赢得了彩金招财进宝： " + Tools.HNSingleton<GameConfig>.Instance.iWinPond + " 金币";
            }
            GameController.Instance.ShareGameScreen(tempText);
            // Number and the jackpot animation are hidden only after ShareGameScreen has received
            // the text. The follow-up matches the auto branch of CaijinAniamtion: free-round
            // totals follow if a free round just ended with winnings, otherwise the panel closes.
            Number.SetActive(false);
            PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].SetActive(false);
            if (Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1 && Tools.HNSingleton<GameConfig>.Instance.iNextScrollMode == 0 && Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney > 0)
            {
                FreeAniamtion();
            }
            else
            {
                PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].SetActive(false);
                HidePanel();
            }
        }
        private void ButtonNoShareClick()
        {
            ButtonShare.gameObject.SetActive(false);
            ButtonNoShare.gameObject.SetActive(false);
            Number.SetActive(false);
            PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].SetActive(false);
            // Same follow-up as the share path, without sharing.
            if (Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1 && Tools.HNSingleton<GameConfig>.Instance.iNextScrollMode == 0 && Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney > 0)
            {
                FreeAniamtion();
            }
            else
            {
                PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].SetActive(false);
                HidePanel();
            }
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

        public void ShowPanel()
        {
            Root.SetActive(true);
            if (Tools.HNSingleton<GameConfig>.Instance.ExtraAward > 0)
            {
                ParticalGo.SetActive(true);
                // The extra-award text pops from its current scale to 1; HidePanel resets the
                // scale to zero so the pop plays again on the next win.
                TextExtraAward.transform.DOScale(1, 0.5f).SetEase(Ease.OutElastic);
                TextExtraAward.text = "额外+" + Tools.HNSingleton<GameConfig>.Instance.ExtraAward + "%";
            }
            // Only one branch runs here, in priority order: a line win with a win type, a jackpot,
            // the total of a free round that has just ended (iScrollMode 1 going to 0), then a win
            // of type 0. Later stages are reached through animation callbacks; for example a line
            // win with a jackpot runs NormalAnimation and then CaijinAniamtion.
            if (Tools.HNSingleton<GameConfig>.Instance.iWinMoney > 0 && Tools.HNSingleton<GameConfig>.Instance.iWinType > 0)
            {
                FiveBlessingLocalResourcese.Instance.PlayWin(Tools.HNSingleton<GameConfig>.Instance.iWinType);
                NormalAnimation();
            }
            else if (Tools.HNSingleton<GameConfig>.Instance.iWinPond > 0)
            {
                FiveBlessingLocalResourcese.Instance.PlayPond();
                CaijinAniamtion();
            }
            else if (Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1 && Tools.HNSingleton<GameConfig>.Instance.iNextScrollMode == 0 && Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney > 0)
            {
                FiveBlessingLocalResourcese.Instance.PlayFreeTotal();
                FreeAniamtion();
            }
            else if (Tools.HNSingleton<GameConfig>.Instance.iWinMoney > 0 && Tools.HNSingleton<GameConfig>.Instance.iWinType == 0)
            {
                fiveBlessingGameContent._userInfo._totalWinMoney = Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney;
                // Scaling WinSpine[0] to zero works as a half-second delay; its scale is restored
                // before closing so the object is full size the next time it is shown.
                WinSpine[0].transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
                {
                    WinSpine[0].transform.localScale = Vector3.one;
                    HidePanel();
                });
            }
        }

        private void NormalAnimation()
        {
            WinSpine[Tools.HNSingleton<GameConfig>.Instance.iWinType].SetActive(true);
            SkeletonGraphic skeletonGraphic = WinSpine[Tools.HNSingleton<GameConfig>.Instance.iWinType].GetComponent<SkeletonGraphic>();
            Spine.AnimationState state = skeletonGraphic.AnimationState;
            // ClearTracks empties every track, so AddAnimation makes the new entry current at once
            // and GetCurrent(0) below returns it for hooking Complete.
            state.ClearTracks();
            state.AddAnimation(0, "stanby", false, 0);
            Vector3 tempPos = WinSpine[Tools.HNSingleton<GameConfig>.Instance.iWinType].transform.GetChild(0).position;
            // The total win is pushed to the shared ViewProperty before counting starts; its
            // setter raises an event only if the value changed.
            fiveBlessingGameContent._userInfo._totalWinMoney = Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney;
            StartCoroutine(UpdateWinScore(Tools.HNSingleton<GameConfig>.Instance.iWinMoney, tempPos));
            TrackEntry entry = state.GetCurrent(0);
            // When the win animation finishes, the chain continues with the jackpot if there is
            // one, else the free-round total, else the panel closes.
            entry.Complete += delegate (TrackEntry trackEntryDelegate)
            {
                Number.SetActive(false);
                WinSpine[Tools.HNSingleton<GameConfig>.Instance.iWinType].SetActive(false);
                if (Tools.HNSingleton<GameConfig>.Instance.iWinPond > 0)
                {
                    CaijinAniamtion();
                }
                else if (Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1 && Tools.HNSingleton<GameConfig>.Instance.iNextScrollMode == 0 && Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney > 0)
                {
                    FreeAniamtion();
                }
                else
                {
                    HidePanel();
                }
            };
        }

        private void CaijinAniamtion()
        {
            PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].SetActive(true);
            SkeletonGraphic skeletonGraphic = PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].GetComponent<SkeletonGraphic>();
            Spine.AnimationState state = skeletonGraphic.AnimationState;
            state.ClearTracks();

            // The four animations run on separate tracks, each starting after its delay in
            // seconds, so they overlap instead of playing one after another.
            state.AddAnimation(0, "in", false, 0f);
            state.AddAnimation(1, "stanby", false, 0.667f);
            state.AddAnimation(2, "stanby2", false, 2.334f);
            state.AddAnimation(3, "stanby3", false, 3f);
            // Counting up iWinPond starts when stanby2 on track 2 completes, while the decision
            // about closing waits for stanby3 on track 3.
            TrackEntry enty = state.GetCurrent(2);
            enty.Complete += delegate (TrackEntry trackEntryDelegate)
            {
                Vector3 tempPos = PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].transform.GetChild(0).position;
                fiveBlessingGameContent._userInfo._totalWinMoney = Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney;
                StartCoroutine(UpdateWinScore(Tools.HNSingleton<GameConfig>.Instance.iWinPond, tempPos));
            };
            TrackEntry entry = state.GetCurrent(3);
            entry.Complete += delegate (TrackEntry trackEntryDelegate)
            {
                // In auto play the panel moves on by itself; otherwise the share buttons appear
                // and the chain resumes from their click handlers.
                if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
                {
                    Number.SetActive(false);
                    PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].SetActive(false);
                    if (Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 1 && Tools.HNSingleton<GameConfig>.Instance.iNextScrollMode == 0 && Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney > 0)
                    {
                        FreeAniamtion();
                    }
                    else
                    {
                        PondSpine[Tools.HNSingleton<GameConfig>.Instance.iPondType - 1].SetActive(false);
                        HidePanel();
                    }
                }
                else
                {
                    ButtonShare.gameObject.SetActive(true);
                    ButtonNoShare.gameObject.SetActive(true);
                }
            };
        }
        private void FreeAniamtion()
        {
            // Writing -1 raises the free-time event on every call, because that setter has no
            // change check.
            fiveBlessingGameContent._userInfo._freeTime = -1;
            FreeSpine.SetActive(true);
            SkeletonGraphic skeletonGraphic = FreeSpine.GetComponent<SkeletonGraphic>();
            Spine.AnimationState state = skeletonGraphic.AnimationState;
            state.ClearTracks();
            state.AddAnimation(0, "in", false, 0f);
            state.AddAnimation(1, "standy", false, 0.667f);
            // out starts after 0.667 + 2.733 = 3.4 seconds, and its completion is the only place
            // in this method that closes the panel.
            state.AddAnimation(2, "out", false, 0.667f + 2.733f);
            TrackEntry entry = state.GetCurrent(0);
            // When in completes, the tag grows horizontally and the free round's total
            // iTotalWinMoney is counted up at the position of FreeSpine's first child.
            entry.Complete += delegate (TrackEntry trackEntryDelegate)
            {
                FreeGameTag.SetActive(true);
                FreeGameTag.transform.DOScaleX(1, 0.2f);
                Vector3 tempPos = FreeSpine.transform.GetChild(0).position;
                fiveBlessingGameContent._userInfo._totalWinMoney = Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney;
                StartCoroutine(UpdateWinScore(Tools.HNSingleton<GameConfig>.Instance.iTotalWinMoney, tempPos));
            };
            TrackEntry enty = state.GetCurrent(1);
            // When standy completes, the tag shrinks and the number is hidden before out ends.
            enty.Complete += delegate (TrackEntry trackEntryDelegate)
            {
                FreeGameTag.transform.DOScaleX(0, 0.2f);
                Number.SetActive(false);
            };
            TrackEntry endEntry = state.GetCurrent(2);
            endEntry.Complete += delegate (TrackEntry trackEntryDelegate)
            {
                FreeGameTag.SetActive(false);
                FreeSpine.SetActive(false);
                HidePanel();
            };
        }
        private IEnumerator UpdateWinScore(long winScore, Vector3 pos)
        {
            // The digits are reset to 0 before Number is moved and shown, so each count starts
            // from zero.
            SetScore(0);
            yield return new WaitForSeconds(0.2f);
            Number.transform.position = pos;
            Number.gameObject.SetActive(true);
            long scoreShow = 0;
            long perMoney = 0;
            // perMoney is winScore / 25 rounded up. 1000 gives 40 per step and 25 steps; 1001
            // gives 41, and the 25th step reaches 1025, which is clamped to 1001. A winScore of 0
            // gives 0 and skips the loop.
            if (winScore % 25L == 0)//如果%25 余数等于0 
            {
                perMoney = winScore / 25L;
            }
            else
            {
                perMoney = (winScore / 25L) + 1L;
            }
            float time = 0;
            // time grows by 0.02 per step rather than by real time, so it caps the loop at about
            // 25 steps; each step waits one frame, so the duration depends on the frame rate.
            while (time <= 0.5f && scoreShow != winScore)
            {
                scoreShow += perMoney;
                if (scoreShow > winScore)
                {
                    scoreShow = winScore;
                }
                SetScore(scoreShow);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
            // The final set shows the exact amount even when the step cap ends the loop before
            // scoreShow reaches winScore.
            scoreShow = winScore;
            SetScore(scoreShow);
        }
        private void SetScore(long score)
        {
            string tempScore = score.ToString();
            for (int i = 0; i < ImageNumber.Length; i++)
            {
                // Each digit character indexes NumberSprites directly and unused slots are
                // disabled; 305 shows 3, 0 and 5 in slots 0 to 2 and hides slots 3 to 9.
                if (i < tempScore.Length)
                {
                    ImageNumber[i].sprite = FiveBlessingLocalResourcese.Instance.NumberSprites[int.Parse(tempScore[i].ToString())];
                    ImageNumber[i].enabled = true;
                }
                else
                {
                    ImageNumber[i].enabled = false;
                }
            }
        }
        public void HidePanel()
        {
            if (Tools.HNSingleton<GameConfig>.Instance.ExtraAward > 0)
            {
                TextExtraAward.transform.localScale = Vector3.zero;
                ParticalGo.SetActive(false);
            }
            Tools.HNSingleton<GameConfig>.Instance.GameState = (int)GameConfig.FiveBlessingState.FINISHED;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            // The win and the jackpot are credited to iMoney here, then pushed to _userMoney;
            // iTotalWinMoney is not added.
            Tools.HNSingleton<GameConfig>.Instance.iMoney += Tools.HNSingleton<GameConfig>.Instance.iWinMoney + Tools.HNSingleton<GameConfig>.Instance.iWinPond;
            fiveBlessingGameContent._userInfo._userMoney = Tools.HNSingleton<GameConfig>.Instance.iMoney;
            // Entering free games (iScrollMode 0 with iNextScrollMode 1) opens FiveBlessingPanel
            // and requests no spin; otherwise auto play requests the next spin with
            // RequstGameBgein(0, 0).
            if (Tools.HNSingleton<GameConfig>.Instance.iScrollMode == 0 && Tools.HNSingleton<GameConfig>.Instance.iNextScrollMode == 1)
            {
                FiveBlessingPanel fiveBlessingPanel = FiveBlessingGameController.Instance.GetViewPage<FiveBlessingPanel>(PageEnum.FiveBlessingPanel);
                fiveBlessingPanel.ShowPanel();
            }
            else
            {
                if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
                {
                    fiveBlessingGameContent.RequstGameBgein(0, 0);
                }
            }
            // Root is hidden last, after any follow-up panel or spin request has been started.
            Root.SetActive(false);
        }
    }
}
