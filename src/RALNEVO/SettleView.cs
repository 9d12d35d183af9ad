/*
 * Shows the end-of-round result panel. BindObjects locates the panel, its DOTween animations, the
 * title images, two fonts taken from sibling Fonts objects, the amount label, three player slots
 * and a background button. ShowSettlePage reads the win or loss and the amount from GameData, then
 * fills the title, amount and top-three slots at once. A coroutine then waits four seconds and
 * queues a win or lose sound through Dispatcher. It plays the enter animation, holds three
 * seconds, plays the leave animation and hides everything again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

namespace RALNEVO
{
    public class SettleView : ViewBehaviour
    {
        #region 变量

        private GameObject panel;
        private Image titleLine;
        private Image titleText;
        private Font BigGoldText;
        private Font BigSliverText;
        private Text changeMoney;
        private Text topThree;

        private Button blackBG;

        /// <summary>
        /// Replaced in BindObjects by the panel's DOTweenAnimation components. The coroutine
        /// expects at least two of them: index 0 for entering and index 1 for leaving.
        /// </summary>
        private DOTweenAnimation[] anima = new DOTweenAnimation[2];
        private GameObject[] playerList = new GameObject[3];
        #endregion
        #region 隔离器猥琐区域

        protected override void BindObjects()
        {
            base.BindObjects();
            panel = RichBehaver.SearchChild<Transform>(transform, "WinOrLose").gameObject;

            anima = panel.GetComponents<DOTweenAnimation>();
            titleLine = RichBehaver.SearchChild<Image>(panel.transform, "titlebg");
            titleText = RichBehaver.SearchChild<Image>(titleLine.transform, "title");

            // The fonts are borrowed from Text objects under the parent, so the amount label can
            // switch between a gold and a silver style.
            BigGoldText = RichBehaver.SearchChild<Text>(transform.parent, "Fonts/f1").font;
            BigSliverText = RichBehaver.SearchChild<Text>(transform.parent, "Fonts/f2").font;

            changeMoney = RichBehaver.SearchChild<Text>(panel.transform, "changeMoney");
            playerList[0] = RichBehaver.SearchChild<Transform>(panel.transform, "PlayerList/player0").gameObject;
            playerList[1] = RichBehaver.SearchChild<Transform>(panel.transform, "PlayerList/player1").gameObject;
            playerList[2] = RichBehaver.SearchChild<Transform>(panel.transform, "PlayerList/player2").gameObject;

            topThree = RichBehaver.SearchChild<Text>(panel.transform, "Image/Text");
           blackBG= RichBehaver.SearchChild<Button>(this.transform, "BG");

           
        }
        #endregion
        /// <summary>
        /// Sums the array, and only a positive total counts as a win, so a total of zero is a loss.
        /// Example: {-500, 300} totals -200 and gives false.
        /// </summary>
        private bool JudegeIsWinOrLose(long[] data)
        {
            long t = 0;
            for (int i = 0; i < data.Length; i++)
            {
                t += data[i];
            }
            if (t > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same sum as JudegeIsWinOrLose, returned as the amount itself.
        /// </summary>
        private long GetMyChangeMoney(long[] data)
        {
            long t = 0;
            for (int i = 0; i < data.Length; i++)
            {
                t += data[i];
            }
            return t;
        }

        public void ShowSettlePage(SC_MSG_GAME_RESULT data)
        {
            // The message supplies only the top-three data. The win flag and the shown amount both
            // come from GameData.Instance.myChangeMoney.
            bool isWin = GameData.Instance.myChangeMoney > 0 ? true : false;
            long myMoney = GameData.Instance.myChangeMoney;
            SetTitle(isWin);
            SetMyChangeMoney(myMoney);
            SetTopThree(data.bTopThree, data.i64TopThreeMoney);
            StartCoroutine(ShowAndHideSettleUI(isWin));
        }

        private IEnumerator ShowAndHideSettleUI(bool isWin)
        {
            // The panel content is already set but stays hidden for these four seconds.
            yield return new WaitForSeconds(4);
            if (isWin)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "GameWin");
            }
            else
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "GameLose");
            }
            // Rewinding puts both tweens back at their start, so a later settle replays from the
            // beginning.
            anima[0].DORewind();//初始化动画
            anima[1].DORewind();//初始化动画
            this.panel.gameObject.SetActive(true);
            // The background is shown with its button disabled while the panel is up, and is made
            // interactable again after hiding.
            blackBG.interactable = false;
            blackBG.gameObject.SetActive(true);
            anima[0].DORestartById("SettleIn");
            yield return anima[0].tween.WaitForCompletion();  //等待动画播放完毕
            yield return new WaitForSeconds(3);
            anima[1].DORestartById("SettleOut");
            yield return anima[1].tween.WaitForCompletion();
            this.panel.gameObject.SetActive(false);
            blackBG.gameObject.SetActive(false);
            blackBG.interactable = true;
        }



        private void SetTopThree(byte[] bTopThree, long[] i64TopThreeMoney)
        {
            int playerCounts = 0;

            // Walks the slots from last to first. bTopThree must be no longer than the three
            // playerList slots, and i64TopThreeMoney must be at least as long. A value above 251
            // hides the slot, 251 fills it with a random logo and VIP mark, and any other value is
            // looked up as a seat. Example: {2, 251, 255} hides slot 2, fills slot 1 randomly, and
            // fills slot 0 if seat 2 is found, giving a count of 2.
            for (int i = bTopThree.Length-1; i >=0; i--)
            {
                if (bTopThree[i] > 251)
                {
                    playerList[i].SetActive(false);
                }
                else
                {
                    playerCounts++;
                    playerList[i].gameObject.SetActive(true);
                    if (bTopThree[i] == 251)
                    {//如果是机器人
                        // Range(0, 6) picks a logo index from 0 to 5, and Range(0, 2) == 0 shows
                        // the VIP marks about half the time.
                        playerList[i].transform.FindChild("icon/Image").GetComponent<Image>().sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", UnityEngine.Random.Range(0, 6)));
                        bool isVip = UnityEngine.Random.Range(0, 2) == 0;
                        playerList[i].transform.FindChild("vipLine").gameObject.SetActive(isVip);
                        playerList[i].transform.FindChild("vip").gameObject.SetActive(isVip);
                        playerList[i].transform.FindChild("money").GetComponent<Text>().text = "+" + UtilsTool.GetMoneyStringByLong(i64TopThreeMoney[i]);
                    }
                    else
                    {
                        RoomInterface.RoomPlayer temp = RALNEVO_GameLogicTable.Instance.GetUserByDeskStation(bTopThree[i]);
                        if (temp != null)
                        {
                            // The VIP marks follow a permission query on the GameController user
                            // content, not a field of the listed player.
                            bool isVip = GameController.Instance.UserContent.RequestPremission(UserInterface.VipPermission.kSpecialShowName);

                            playerList[i].transform.FindChild("icon/Image").GetComponent<Image>().sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", temp.LogoID));
                            playerList[i].transform.FindChild("vipLine").gameObject.SetActive(isVip);
                            playerList[i].transform.FindChild("vip").gameObject.SetActive(isVip);
                            playerList[i].transform.FindChild("money").GetComponent<Text>().text = "+" + UtilsTool.GetMoneyStringByLong(i64TopThreeMoney[i]);
                        }
                        else
                        {
                            playerList[i].SetActive(false);
                            // Undoes the earlier increment, because this slot ends up hidden.
                            playerCounts--;
                        }
                    }
                }
            }


            if (playerCounts > 0)
            {
                topThree.text = string.Format("本局获得前{0}名玩家", playerCounts);
            }
            else
            {
                topThree.text = "暂无其他玩家";
            }
        }

        private void SetMyChangeMoney(long myMoneyChange)
        {
            // A positive change uses the gold font with a plus sign. Zero or a loss uses the
            // silver font and the formatter's text alone.
            if (myMoneyChange > 0)
            {
                changeMoney.font = BigGoldText;
                changeMoney.text = "+" + UtilsTool.GetMoneyStringByLongWithSymbol(myMoneyChange);
            }
            else
            {
                changeMoney.font = BigSliverText;
                changeMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(myMoneyChange);
            }
        }

        private void SetTitle(bool isWin)
        {
            // A win picks sprites hbc_7 and Text_win, otherwise hbc_6 and Text_lose, both fetched
            // from the resource cache with argument 0.
            string text = isWin ? "Text_win" : "Text_lose";
            string tux = isWin ? "hbc_7" : "hbc_6";
            titleLine.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(tux, 0);
            titleText.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(text, 0);
        }
    }
}
