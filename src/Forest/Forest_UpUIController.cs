/*
 * Drives the top bar: a countdown text, a bonus number and a drop-down options menu holding
 * Setting and Exit. Awake binds BtnOption with RootUI set to UpUI. It then points RootUI at the
 * options list content before binding Setting and Exit, and ends with InitShow. Choosing Setting
 * or Exit performs the action and then toggles the menu again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Forest
{
    public class Forest_UpUIController : Forest_ButtonBindFunction
    {
        public static Forest_UpUIController Instance = null;

        private Text GameStatus;//"游戏即将开始："
        private Text Bonus; //0
        private Transform OptionUI;
        private GameObject Root;
        /// <summary>
        /// Tracks whether the options menu is open; it starts false, matching InitShow hiding the
        /// menu.
        /// </summary>
        private bool OptionUIShow;

        private void Awake()
        {
            Instance = this;
            Root = transform.Find("UpUI").gameObject;
            RootUI = Root;
            //为过程代码GameObject增加事件脚本绑定
            GameObject button;
            if (BindProperty("BtnOption", out button))
            {
                BindObjectClick("BtnOption", OnBtnOptionClick);
            }
            

            RootUI = transform.Find("UpUI/Options/Viewport/Content").gameObject;
            if (BindProperty("Setting", out button))
            {
                BindObjectClick("Setting", OnSettingClick);
            }
            

            //为过程代码GameObject增加事件脚本绑定
            
            if (BindProperty("Exit", out button))
            {
                BindObjectClick("Exit", OnExitClick);
            }
            

            GameStatus = transform.Find("UpUI/TimeTick/Text").GetComponent<Text>();
            Bonus = transform.Find("UpUI/Bonus/BonusNum_Text").GetComponent<Text>();
            OptionUI = transform.Find("UpUI/Options");
            InitShow();
        }

        private void InitShow()
        {
            GameStatus.text = "游戏即将开始：";
            Bonus.text = "0";
            OptionUI.gameObject.SetActive(false);
        }


        private void OnBtnOptionClick(GameObject go)
        {
            OptionUIShow = !OptionUIShow;
            OptionUI.gameObject.SetActive(OptionUIShow);
        }

        private void OnSettingClick(GameObject go)
        {
            
            CellInteraction.PopGameSetting.ShowOptions(null);
            // The menu must be open for this button to be clicked, so toggling here closes it.
            OnBtnOptionClick(go);
        }

        private void OnExitClick(GameObject go)
        {
            Forest_GameUIController.Instance.ReturnToHall();
            OnBtnOptionClick(go);
        }

        /// <summary>
        /// 显示奖池
        /// </summary>
        /// <param name="BonusNum"></param>
        public void SetBonus(int BonusNum)
        {
            Bonus.text = BonusNum.ToString();
        }

        /// <summary>
        ///  显示倒计时
        /// </summary>
        /// <param name="time">时间</param>
        public void ShowTime(int time)
        {
            // The number replaces the initial prompt. The countdown sound plays on every call with
            // time 5 or less while betting is allowed, so 5 down to 0 gives six plays.
            GameStatus.text = time.ToString();
            if(SystemControl.Instance.BetAllowable && time <= 5)
            {
                GameResource.Instance.Play("game_countdown");
            }
        }

        private void Update()
        {
        }
    }
}
