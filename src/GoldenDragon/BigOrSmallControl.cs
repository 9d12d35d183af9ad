/*
 * Runs the double-up round, where the player bets small, middle or big on one card and may keep or
 * lose the current win. A bet button disables all four buttons and sends the choice to the server.
 * The Game_BiBeiResult reply stores the card history and new win in GameConfig, then a coroutine
 * reveals the card after two seconds. A zero win plays the lose sound and one second later closes
 * the round through BottomUIControl. Any other win plays the win sound and one second later resets
 * the card image and re-enables the buttons for another guess.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Tools;
using GoldenDragon;
using EventHandleModel;

namespace GoldenDragon
{
    public class BigOrSmallControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awakened instance; BottomUIControl reaches the result
        /// image and sprites through it.
        /// </summary>
        public static BigOrSmallControl instance;
        public Sprite[] resultSprites;
        public Sprite[] historySprites;
        public Image[] historyImages;
        public Text winText;
        public Button smallBtn;
        public Button middleBtn;
        public Button bigBtn;
        public Button getBtn;
        public Image resultImage;
        void Awake()
        {
            instance = this;
        }

        #region 消息事件
        /// <summary>
        /// 手动添加消息处理
        /// </summary>
        public void OnEnable()
        {
            AddEventListener();
            // Shows the win carried in from the main round as the stake for the first guess.
            winText.text = GameConfig.Instance.iWinMoney.ToString();
        }
        /// <summary>
        /// 手动移除消息处理
        /// </summary>
        public void OnDisable()
        {
            RemoveEventListener();
        }

        /// <summary>
        /// 手动添加消息处理
        /// </summary>
        private void AddEventListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener
                (GameEventID.Game_BiBeiResult, GameBiBeiResultFun, false);
        }
        /// <summary>
        /// 手动移除消息处理
        /// </summary>
        private void RemoveEventListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener
                    (GameEventID.Game_BiBeiResult, GameBiBeiResultFun);
            }
        }
        #endregion

        #region 比倍结果
        /// <summary>
        /// 开启结果
        /// </summary>
        public void GameBiBeiResultFun(IEvent ive)
        {
            GameBiBeiResultBack gameBiBeiResultBack = ive as GameBiBeiResultBack;
            GameConfig.Instance.iHistory = gameBiBeiResultBack.data.iCardRecord;
            GameConfig.Instance.iWinMoney = gameBiBeiResultBack.data.iWinMoney;

            StartCoroutine(ShowCard(gameBiBeiResultBack.data.iCard));
        }
        public IEnumerator ShowCard(int card)
        {
            yield return new WaitForSeconds(float.Parse("2"));
            // The card value from the server indexes resultSprites directly, so the array must
            // cover every card value sent; index 13 is the image ReShowSelf and BigSmallGetBtnFun
            // restore between guesses.
            resultImage.sprite = resultSprites[card];
            winText.text = GameConfig.Instance.iWinMoney.ToString();
            ShowHistory(GameConfig.Instance.iHistory);

            if (GameConfig.Instance.iWinMoney == 0)
            {
                
                GoldenDragonAudioManager.instance.PlayLoseAudio();
                // Invoke finds the method by its name string, so renaming CloseSelf or ReShowSelf
                // breaks these calls without a compile error.
                Invoke("CloseSelf", float.Parse("1"));
            }
            else
            {
                
                GoldenDragonAudioManager.instance.PlayBigOrSmallWinAudio();
                Invoke("ReShowSelf", float.Parse("1"));
            }
        }
        /// <summary>
        /// 历史记录
        /// </summary>
        public void ShowHistory(int[] history)
        {
            // Loops over the history array and not the images, so history must be no longer than
            // historyImages; a zero entry hides that slot and a value n shows historySprites[n -
            // 1], e.g. 3 shows the third sprite.
            for (int i = 0; i < history.Length; i++)
            {
                if (history[i] == 0)
                {
                    historyImages[i].gameObject.SetActive(false);
                    continue;
                }
                historyImages[i].gameObject.SetActive(true);            
                historyImages[i].sprite=historySprites[history[i] - 1];
            }
        }
        public void CloseSelf()
        {
            ShowBetButtons();
            // Buttons are re-enabled before the panel closes, so they are ready when it opens
            // again.
            BottomUIControl.instance.BigSmallGetBtnFun();
            
        }
        public void ReShowSelf()
        {
            resultImage.sprite = resultSprites[13];
            ShowBetButtons();
        }
        #endregion

        #region 显示隐藏大小按钮

        /// <summary>
        /// 显示按钮
        /// </summary>
        public void ShowBetButtons()
        {
            smallBtn.interactable = true;
            bigBtn.interactable = true;
            middleBtn.interactable = true;
            getBtn.interactable = true;

        }
        /// <summary>
        /// 隐藏按钮
        /// </summary>
        public void HideBetButtons()
        {
            smallBtn.interactable = false;
            bigBtn.interactable = false;
            middleBtn.interactable = false;
            getBtn.interactable = false;
        }
        #endregion

        #region  button事件

        public void smallBtnFun()
        {
            // Codes sent as iMaxOrOther: small is 0, big is 1 and middle is 2, so the middle
            // button sends 2, not 1.
            SendMessageToS(0);
        }
        public void middleBtnFun()
        {
            SendMessageToS(2);
        }
        public void bigBtnFun()
        {
            SendMessageToS(1);
        }
        public void SendMessageToS(int betNum)
        {
            // Buttons stay disabled until ShowCard's delayed CloseSelf or ReShowSelf turns them
            // back on.
            HideBetButtons();
            CMD_C_DaXiaoStart card = new CMD_C_DaXiaoStart();
            card.iMaxOrOther = betNum;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_DAXIAO_RESULT, card);
        }
        #endregion
        void Update()
        {

        }
    }
}
