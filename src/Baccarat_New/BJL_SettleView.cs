/*
 * Shows the end-of-round settlement panel. It sets a win or lose title, font and sound from the
 * sign of the local money change, and fills up to three top-player slots with avatar, VIP marks
 * and winnings. Awake binds children and the DOTween animations. ShowSettleInfo runs a coroutine
 * that rewinds both animations, fills the panel, plays "SettleIn", holds for three seconds, plays
 * "SettleOut", then hides the panel and dark background. The background button is non-interactable
 * for the whole sequence and is re-enabled at its end.
 */
using DG.Tweening;
using Content;
using RoomInterface;
using UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Baccarat_New
{
    public class BJL_SettleView : RichBehaver
    {
        private Transform settlePanel;

        private GameObject blacBG;
        private Image title;
        private Image titleBG;
        private Text changeMoney;
        private Text topNPlayer;


        private Font BigGoldFont;
        private Font BigSliverFont;

        /// <summary>
        /// 第一个动画是上升下降动画，第二个是整体收起动画
        /// </summary>
        private DOTweenAnimation[] cartoon = new DOTweenAnimation[2];

        /// <summary>
        /// Filled with player0, player1 and player2, in that order, by BindObjects. Slot i shows
        /// the i-th resolved player.
        /// </summary>
        private List<GameObject> topThree = new List<GameObject>();

        public UnityEvent HideSettleEvent { get; private set; }

        void Awake()
        {
            BindObjects();
        }

        public void ShowSettleInfo(SettleData data)
        {
            StartCoroutine(ShowAndHideSettleUI(data));
        }

        /// <summary>
        /// Hides at once but does not stop a running ShowAndHideSettleUI, whose later steps still
        /// run and re-enable the background button.
        /// </summary>
        public void HideSettleUI()
        {
            blacBG.SetActive(false);
            this.settlePanel.gameObject.SetActive(false);
        }

        private IEnumerator ShowAndHideSettleUI(SettleData data)
        {
            // Rewinding both tweens first makes a repeat call start from the initial pose. cartoon
            // must hold at least two components, ordered as GetComponents returns them.
            cartoon[0].DORewind();
            cartoon[1].DORewind();

            SetTitleAndFont(data);

            SetTopThreeUserInfo(data);

            settlePanel.gameObject.SetActive(true);

            blacBG.GetComponent<Button>().interactable = false;
            blacBG.SetActive(true);
            cartoon[0].DORestartById("SettleIn");
            yield return cartoon[0].tween.WaitForCompletion();

            yield return new WaitForSeconds(3f);

            cartoon[1].DORestartById("SettleOut");
            yield return cartoon[1].tween.WaitForCompletion();

            settlePanel.gameObject.SetActive(false);

            blacBG.SetActive(false);

            blacBG.GetComponent<Button>().interactable = true;

        }

        /// <summary>
        /// 设置前三玩家信息
        /// </summary>
        /// <param name="data"></param>
        private void SetTopThreeUserInfo(SettleData data)
        {
            // Every slot is hidden first, so slots left over from an earlier round stay hidden
            // when fewer players resolve.
            foreach (var item in topThree)
            {
                item.SetActive(false);
            }

            List<RoomPlayer> user = new List<RoomPlayer>();
            List<int> moneyIndex = new List<int>();
            user.Clear();
            for (int i = 0; i < data.TopThreeLogicNo.Length; i++)
            {
                // -1 marks an empty entry and is skipped without logging.
                if (data.TopThreeLogicNo[i] != -1)
                {
                    RoomPlayer userInfo;
                    // Seat number 251 is not looked up. A new RoomPlayer with LogoID 88 is used
                    // instead, which later gets a random avatar and the VIP marks.
                    if (data.TopThreeLogicNo[i] == 251)
                    {
                        userInfo = new RoomPlayer();
                        userInfo.LogoID = 88;
                    }
                    else
                    {
                        userInfo = BJL_GameLogicTable.Instance.GetUserByDeskStation(data.TopThreeLogicNo[i]);

                    }
                    if (userInfo != null)
                    {
                        user.Add(userInfo);
                        // moneyIndex keeps the original entry so money stays matched after skips.
                        // For TopThreeLogicNo {-1, 4, 7}, slot 0 shows TopThreeMoneyChange[1] and
                        // slot 1 shows TopThreeMoneyChange[2].
                        moneyIndex.Add(i);

                    }
                    else
                    {
                        // A seat with no player is logged and dropped. Later winners then move up
                        // a slot and keep their own money entry.
                        Debug.LogError("找不到座位号为：" + data.TopThreeLogicNo[i] + "的用户信息");
                    }
                }
            }
            // A slot index i is used for the i-th resolved player, whose money is read from its
            // original entry. More than three resolved players would overrun topThree.
            for(int i=0;i<user.Count;i++)
            {
                if (user[i] == null) return;
                var head = topThree[i].transform.FindChild("icon/Image").GetComponent<Image>();
                var vip = topThree[i].transform.FindChild("vipLine").gameObject;
                var vipback = topThree[i].transform.FindChild("vip").gameObject;
                Text moneyText = topThree[i].transform.FindChild("money").GetComponent<Text>();


                Sprite sprite;
                bool isVip = false;
                if (user[i].LogoID == 88)
                {
                    // Random.Range with int bounds excludes the upper bound, so one of Logo0 to
                    // Logo5 is picked.
                    sprite = Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", UnityEngine.Random.Range(0, 6)));
                    isVip = true;
                }
                else
                {
                    sprite = Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", user[i].LogoID));

                    // The VIP marks for a real player come from the local user's permission check,
                    // so every real player shown gets the same result.
                    isVip = GameController.Instance.UserContent.RequestPremission(VipPermission.kEnableAuto);
                }

                // If no sprite is found, the avatar keeps whatever sprite the slot showed before.
                if (sprite != null)
                {
                    head.sprite = sprite;
                }
                vip.SetActive(isVip);
                vipback.SetActive(isVip);
                moneyText.text = UtilsTool.GetMoneyStringByLongPic(data.TopThreeMoneyChange[moneyIndex[i]]);

                topThree[i].SetActive(true);
            }

            // The heading counts only players that resolved, not the non-empty entries.
            if (user.Count == 0)
            {
                topNPlayer.text = "暂无其他玩家";
            }
            else
            {
                topNPlayer.text = string.Format("本局前{0}名玩家", user.Count);
            }

        }

        private void SetTitleAndFont(SettleData data)
        {

            // A change of exactly 0 counts as a loss, so it gets the silver font, the lose art and
            // the "lost" sound.
            bool IsWin = (data.myMoneychange > 0) ? true : false;
            if (IsWin)
            {
                this.changeMoney.font = BigGoldFont;

                titleBG.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("settle_win");
                this.title.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Text_win");

                HNBehaviourSingleton<HNAudioManager>.Instance.Play(HNSingleton<ResourceCacheManager>.Instance.GetAudio("win"));

            }
            else
            {
                this.changeMoney.font = BigSliverFont;

                this.titleBG.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("settle_lose");
                this.title.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Text_lose");

                HNBehaviourSingleton<HNAudioManager>.Instance.Play(HNSingleton<ResourceCacheManager>.Instance.GetAudio("lost"));
            }
            changeMoney.text = UtilsTool.GetMoneyStringByLongPic(data.myMoneychange); ;
        }

        /// <summary>
        /// 绑定物体
        /// </summary>
        public void BindObjects()
        {
            // Public and unguarded: each call appends three more entries to topThree, while slots
            // 0 to 2 keep the first bound objects.
            settlePanel = SearchChild<Transform>(this.transform, "WinOrLose");
            blacBG = SearchChild<Transform>(this.transform, "blackBG").gameObject;
            titleBG = SearchChild<Image>(settlePanel.transform, "titlebg");
            title = SearchChild<Image>(settlePanel.transform, "titlebg/title");
            changeMoney = SearchChild<Text>(settlePanel.transform, "changeMoney");
            topNPlayer = SearchChild<Text>(settlePanel.transform, "Image/Text");

            topThree.Add(SearchChild<Transform>(settlePanel.transform, "PlayerList/player0").gameObject);
            topThree.Add(SearchChild<Transform>(settlePanel.transform, "PlayerList/player1").gameObject);
            topThree.Add(SearchChild<Transform>(settlePanel.transform, "PlayerList/player2").gameObject);
            BigGoldFont = HNSingleton<ResourceCacheManager>.Instance.GetFont("BigGoldFont");
            BigSliverFont = HNSingleton<ResourceCacheManager>.Instance.GetFont("BigSliverFont");

            // Replaces the preset two-element array with every DOTweenAnimation on the panel.
            // autoPlay is turned off so they run only when restarted by ID.
            cartoon = settlePanel.GetComponents<DOTweenAnimation>();
            foreach (var item in cartoon)
            {
                item.autoPlay = false;
            }

        }

        void OnDestroy()
        {
        }


    }
}
