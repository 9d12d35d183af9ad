/*
 * Bottom bar of the slot screen: it sets the bet, switches auto play on and off, and opens or
 * closes the double-up panel. The total bet is stored in GameConfig as multiple times line count
 * times base score. RefreshBetNum must run after any of the three changes so BetNum and its text
 * stay in step. Bet changes are ignored while free games remain. Entering and leaving double-up
 * work through GameConfig.GameState and changeState, which GameStateControl polls to switch the
 * rest of the interface, and leaving adds the current win to the player's money.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using GoldenDragon;

namespace GoldenDragon
{
    public class BottomUIControl : MonoBehaviour
    {
        public static BottomUIControl instance;

        public Button helpBtn;
        public Button setBtn;
        public Button autoBtn;
        public Button cancelBtn;
        public GameObject betNumPanel;
        public GameObject bigSmallPanel;

        public Text betMultipleText;
        public Text betNumText;
        public Text betBaseText;
        public Text[] betDiFenText;

        void Awake()
        {
            // The array is replaced with six empty slots before FindChild fills them, so anything
            // assigned in the inspector is discarded.
            betDiFenText = new Text[6];
            instance = this;
            betMultipleText.text = GameConfig.Instance.BetMultiple.ToString();//倍数
            betBaseText.text = GameConfig.Instance.BetBaseNum.ToString();
            RefreshBetNum();
            FindChild();
        }

        /// <summary>
        /// 寻找点击框子
        /// </summary>
        private void FindChild()
        {
            for (int i = 0; i < 6; i++)
            {
                // Each of the first six children of BaseBetPanel must contain a Text; the one at
                // index 5 is the label BetBiggestFun picks.
                betDiFenText[i] = this.transform.Find("BaseBetPanel").GetChild(i).GetComponentInChildren<Text>();
            }
        }
        /// <summary>
        /// 设置底分
        /// </summary>
        public void SetDifen()
        {
            for (int i = 0; i < 6; i++)
            {
                // BetDiFen must hold at least six values; each fills the matching button label.
                betDiFenText[i].text = GameConfig.Instance.BetDiFen[i].ToString();
            }
            betBaseText.text = GameConfig.Instance.BetBaseNum.ToString();//底分
        }
        /// <summary>
        /// 设置倍数
        /// </summary>
        public void SetBeiShu()
        {
            // Only the label changes here; BetMultiple keeps its value until the next add or cut.
            betMultipleText.text = GameConfig.Instance.BetMinMultiple.ToString();
        }
        #region betNum
        /// <summary>
        /// 打开Button点击显示bet
        /// </summary>
        public void BaseBetNumFun()
        {
            if (GameConfig.Instance.iFreeGames > 0)
            {
                return;
            }
            GoldenDragonAudioManager.instance.PlayClickAudio();
            betNumPanel.SetActive(true);
        }
        /// <summary>
        /// 设置BaseBetNum并且关闭Panel
        /// </summary>
        public void SetBaseBetNumFun(Text text)
        {
            // The chosen button's label is parsed back as the base score, so labels must be plain
            // integers or int.Parse throws.
            int baseBet = int.Parse(text.text);
            GameConfig.Instance.BetBaseNum = baseBet;
            this.betBaseText.text = GameConfig.Instance.BetBaseNum.ToString();
            RefreshBetNum();
            betNumPanel.SetActive(false);
        }
        #endregion
        #region 倍数
        /// <summary>
        /// +倍数button
        /// </summary>
        public void AddBtnFun()
        {
            if (GameConfig.Instance.iFreeGames > 0)
            {
                return;
            }
            GoldenDragonAudioManager.instance.PlayBetAudio();
            // The multiple wraps around: raising it past BetMaxMultiple returns to BetMinMultiple,
            // e.g. with limits 1 and 10, 10 becomes 1.
            if (GameConfig.Instance.BetMultiple < GameConfig.Instance.BetMaxMultiple)
            {
                GameConfig.Instance.BetMultiple++;
            }
            else
            {
                GameConfig.Instance.BetMultiple = GameConfig.Instance.BetMinMultiple;
            }
            this.betMultipleText.text = GameConfig.Instance.BetMultiple.ToString();
            RefreshBetNum();
        }
        /// <summary>
        /// -倍数button
        /// </summary>
        public void CutBtnFun()
        {
            if (GameConfig.Instance.iFreeGames > 0)
            {
                return;
            }
            GoldenDragonAudioManager.instance.PlayBetAudio();
            // Mirrors AddBtnFun: lowering it below BetMinMultiple wraps to BetMaxMultiple.
            if (GameConfig.Instance.BetMultiple > GameConfig.Instance.BetMinMultiple)
            {
                GameConfig.Instance.BetMultiple--;
            }
            else
            {
                GameConfig.Instance.BetMultiple = GameConfig.Instance.BetMaxMultiple;
            }
            this.betMultipleText.text =GameConfig.Instance.BetMultiple.ToString();
            RefreshBetNum();
        }
        /// <summary>
        /// 刷新疯注
        /// </summary>
        public void RefreshBetNum()
        {
            // Example: multiple 2, 25 lines and base 10 give a total bet of 2 × 25 × 10 = 500.
            GameConfig.Instance.BetNum =GameConfig.Instance.BetMultiple * GameConfig.Instance.BetLineNum * GameConfig.Instance.BetBaseNum;
            this.betNumText.text = GameConfig.Instance.BetNum.ToString();
        }

        /// <summary>
        /// 最大bet button
        /// </summary>
        public void BetBiggestFun()
        {
            if (GameConfig.Instance.iFreeGames > 0)
            {
                return;
            }
            GoldenDragonAudioManager.instance.PlayClickAudio();
            // SetBaseBetNumFun recomputes BetNum and closes the base-score panel here; the line
            // count is set after that call and passed on to LineControl.
            GameConfig.Instance.BetMultiple = GameConfig.Instance.BetMaxMultiple;

            SetBaseBetNumFun(betDiFenText[5]);
            betMultipleText.text = GameConfig.Instance.BetMultiple.ToString();
            GameConfig.Instance.BetLineNum = 25;
            LineControl.instance.lineNumText.text = GameConfig.Instance.BetLineNum.ToString();
            LineControl.instance.ButtonClickFun(GameConfig.Instance.BetLineNum);
        }
        #endregion
        #region 自动开始
        /// <summary>
        ///  Auto Button 按钮状态事件
        /// </summary>
        public void AutoBtnFun()
        {
            // Auto play needs the kEnableAuto VIP permission; without it the click does nothing.
            if (!GameController.Instance.UserContent.CheckPremission(UserInterface.VipPermission.kEnableAuto))
            {
                return;
            }
            // Unless a spin is running (state 2) or showing its result (state 3), a turn is
            // started at once, before the money check below.
            if (GameConfig.Instance.GameState != 2 && GameConfig.Instance.GameState != 3)
            {
                TurnControl.instance.BeginTurn();
            }
            // With too little money for one total bet, auto play stays off and a message is shown.
            if (GameConfig.Instance.iMoney < GameConfig.Instance.BetNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足,请返回大厅充值!");
                return;

            }
            Auto(true);
            GameConfig.Instance.IsAuto = true;

        }
        /// <summary>
        ///  CancelAuto Button 按钮状态事件
        /// </summary>
        public void CancelBtnFun()
        {
            Auto(false);
            GameConfig.Instance.IsAuto = false;

        }
        /// <summary>
        /// 开始/取消Button的状态显示
        /// </summary>
        /// <param name="isAuto"></param>
        public void Auto(bool isAuto)
        {
            GoldenDragonAudioManager.instance.PlayClickAudio();
            // Only one of the two buttons is visible at a time: auto when off, cancel when on.
            autoBtn.gameObject.SetActive(!isAuto);
            cancelBtn.gameObject.SetActive(isAuto);
        }
        #endregion
        #region 大小开始结束
        /// <summary>
        /// 点击进入大小按钮
        /// </summary>
        public void BigSmallBtnFun()
        {
            // State 4 with changeState false makes GameStateControl call ChangeToBigOrSmall on its
            // next Update; auto play is switched off as well.
            GameConfig.Instance.GameState = 4;
            GameConfig.Instance.changeState = false;
            CancelBtnFun();
            bigSmallPanel.SetActive(true);
        }
        /// <summary>
        ///结束大小比倍
        /// </summary>
        public void BigSmallGetBtnFun()
        {
            GoldenDragonAudioManager.instance.PlayClickAudio();
            // Resets the double-up card to image 13, so the next round opens on that image.
            BigOrSmallControl.instance.resultImage.sprite = BigOrSmallControl.instance.resultSprites[13];
            // The win is added to iMoney and then cleared, so ChangeToFinish in state 5 sees zero
            // and disables the double-up button.
            GameConfig.Instance.iMoney += GameConfig.Instance.iWinMoney;

            GameConfig.Instance.iWinMoney = 0;
            GameUIControl.instance.SetMoney();
            GameConfig.Instance.GameState = 5;
            GameConfig.Instance.changeState = false;

            bigSmallPanel.SetActive(false);
        }
        #endregion

        void Update()
        {

        }
    }
}
