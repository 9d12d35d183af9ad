/*
 * Turns the game's bottom control bar into dispatcher events. BindObjects looks up every control
 * by path under this object: the setting, banker, banker-list, player-list and history buttons,
 * five bet toggles and a repeat toggle. BindEvents attaches one handler per control and
 * RemoveEvents detaches the same ones. Each handler only raises Dispatcher events, usually
 * followed by a "Button" sound event. State flows back in through ChangeButtonState,
 * SetBetButtonNum and ChangeShangZhuangText. BindObjects has to run before any of these, because
 * every field stays null until it resolves it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RALNEVO
{
    public class FunButtonsView : ViewBehaviour
    {
        Button SettingBtn;
        Button ShangZhuangBtn;
        Button ZhuangListBtn;

        Button PlayerListBtn;
        Button HistoryBtn;

        /// <summary>
        /// Bet0 to Bet4 stand for bet slots 0 to 4. Their handlers dispatch only the slot index and
        /// never an amount.
        /// </summary>
        Toggle Bet0, Bet1, Bet2, Bet3, Bet4; //转化为Toggle 用于处理外观状态

        Image imgForBet0, imgForBet1, imgForBet2, imgForBet3, imgForBet4; //光效

        /// <summary>
        /// BetNum and BetChosen are filled by index in BindObjects, so element i always belongs to
        /// "BetButtons/Button{i}".
        /// </summary>
        Text[] BetNum = new Text[5];//筹码数量

        Image[] BetChosen = new Image[5];  //踩下状态

        Text textForShangzhuangBtn;  //上庄按钮文字提示

        Toggle RepeatBtn;

        /// <summary>
        /// Every path is relative to this object's transform and must match the prefab hierarchy
        /// exactly. Renaming a child in the prefab means updating the string here as well.
        /// </summary>
        protected override void BindObjects()
        {
            SettingBtn = RichBehaver.SearchChild<Button>(transform, "FunButtons/Setting");


            ShangZhuangBtn = RichBehaver.SearchChild<Button>(transform, "FunButtons/ShangZhuang/shangzhuang");
            ZhuangListBtn = RichBehaver.SearchChild<Button>(transform, "FunButtons/ShangZhuang/openzhuang");

            PlayerListBtn = RichBehaver.SearchChild<Button>(transform, "FunButtons/players");
            HistoryBtn = RichBehaver.SearchChild<Button>(transform, "FunButtons/history");

            Bet0 = RichBehaver.SearchChild<Toggle>(transform, "BetButtons/Button0");
            Bet1 = RichBehaver.SearchChild<Toggle>(transform, "BetButtons/Button1");
            Bet2 = RichBehaver.SearchChild<Toggle>(transform, "BetButtons/Button2");
            Bet3 = RichBehaver.SearchChild<Toggle>(transform, "BetButtons/Button3");
            Bet4 = RichBehaver.SearchChild<Toggle>(transform, "BetButtons/Button4");

            RepeatBtn = RichBehaver.SearchChild<Toggle>(transform, "BetButtons/Repeat");

            imgForBet0 = Bet0.GetComponent<Image>();
            imgForBet1 = Bet0.GetComponent<Image>();
            imgForBet2 = Bet0.GetComponent<Image>();
            imgForBet3 = Bet0.GetComponent<Image>();
            imgForBet4 = Bet0.GetComponent<Image>();

            // The label is searched under the banker button itself, so ChangeShangZhuangText
            // always edits that button's text.
            textForShangzhuangBtn = RichBehaver.SearchChild<Text>(ShangZhuangBtn.transform, "Text");

            // The loop builds paths from the index. For example, i = 2 gives
            // "BetButtons/Button2/Text" for the amount label and "BetButtons/Button2/Image" for
            // the pressed-state image.
            for (int i = 0; i < BetNum.Length; i++)
            {
                BetNum[i] = RichBehaver.SearchChild<Text>(transform, "BetButtons/Button" + i + "/Text");
                BetChosen[i] = RichBehaver.SearchChild<Image>(transform, "BetButtons/Button" + i + "/Image");
            }

            // Each bind starts with repeat off, both on the toggle and in the shared GameData
            // flag. Listeners are added only in BindEvents, so if BindObjects runs first, this
            // assignment raises no RepeatBtnClick.
            RepeatBtn.isOn = false;
            GameData.Instance.playerAutoBet = false;
        }


        /// <summary>
        /// Every AddListener here has a matching RemoveListener in RemoveEvents. A new control must
        /// be added to both lists, or its handler stays attached after RemoveEvents.
        /// </summary>
        protected override void BindEvents()
        {
            SettingBtn.onClick.AddListener(OnSettingClick);

            ShangZhuangBtn.onClick.AddListener(OnShangZhuangClick);
            ZhuangListBtn.onClick.AddListener(OnZhuangListClick);

            PlayerListBtn.onClick.AddListener(OnPlayerListClick);
            HistoryBtn.onClick.AddListener(OnHistoryClick);

            // Toggles call onValueChanged both when turned on and when turned off. That is why
            // each bet handler tests isOn before doing anything.
            Bet0.onValueChanged.AddListener(OnBetButton0Click);
            Bet1.onValueChanged.AddListener(OnBetButton1Click);
            Bet2.onValueChanged.AddListener(OnBetButton2Click);
            Bet3.onValueChanged.AddListener(OnBetButton3Click);
            Bet4.onValueChanged.AddListener(OnBetButton4Click);

            RepeatBtn.onValueChanged.AddListener(OnRepeatClick);

        }
        protected override void RemoveEvents()
        {
            SettingBtn.onClick.RemoveListener(OnSettingClick);

            ShangZhuangBtn.onClick.RemoveListener(OnShangZhuangClick);
            ZhuangListBtn.onClick.RemoveListener(OnZhuangListClick);

            PlayerListBtn.onClick.RemoveListener(OnPlayerListClick);
            HistoryBtn.onClick.RemoveListener(OnHistoryClick);

            Bet0.onValueChanged.RemoveListener(OnBetButton0Click);
            Bet1.onValueChanged.RemoveListener(OnBetButton1Click);
            Bet2.onValueChanged.RemoveListener(OnBetButton2Click);
            Bet3.onValueChanged.RemoveListener(OnBetButton3Click);
            Bet4.onValueChanged.RemoveListener(OnBetButton4Click);

            RepeatBtn.onValueChanged.RemoveListener(OnRepeatClick);

        }

        #region 按钮回调
        /// <summary>
        /// Unlike the bet handlers, this forwards the bool in both directions, so listeners also
        /// learn when repeat is switched off. It plays no sound.
        /// </summary>
        void OnRepeatClick(bool isOn)
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.RepeatBtnClick, isOn);
        }

        /// <summary>
        /// Turning a bet toggle off sends nothing. Turning it on sends the slot index, then the
        /// sound. For example, switching Bet4 on raises BetButtonClick with 4, followed by
        /// PlaySound "Button".
        /// </summary>
        void OnBetButton4Click(bool isOn)
        {
            if (isOn == false) return;
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetButtonClick, 4);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnBetButton3Click(bool isOn)
        {
            if (isOn == false) return;
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetButtonClick, 3);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnBetButton2Click(bool isOn)
        {
            if (isOn == false) return;
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetButtonClick, 2);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnBetButton1Click(bool isOn)
        {
            if (isOn == false) return;
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetButtonClick, 1);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnBetButton0Click(bool isOn)//押注按钮0被踩下
        {
            if (isOn == false) return;
            Dispatcher.Instance.TriggerEvent(ViewEvent.BetButtonClick, 0);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        /// <summary>
        /// The plain button handlers pass a constant 0 as the event argument. Only the event type
        /// tells listeners what was pressed.
        /// </summary>
        void OnHistoryClick()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.HistoryBtnClick, 0);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnPlayerListClick()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.OpenPlayerListPanel, 0);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnZhuangListClick()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.ZhuangListBtnClick, 0);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnShangZhuangClick()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShangZhuangBtnClick, 0);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void OnSettingClick()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.SettingBtnClick, 0);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }
        #endregion

        /// <summary>
        /// 改变按钮的状态
        /// </summary>
        /// <param name="IsActive"></param>
        public void ChangeButtonState(bool IsActive)
        {
            // All five bet toggles get the same interactable value, so bets are enabled or blocked
            // as a group.
            Bet0.interactable = IsActive;
            Bet1.interactable = IsActive;
            Bet2.interactable = IsActive;
            Bet3.interactable = IsActive;
            Bet4.interactable = IsActive;

            // Inactive selects the "Sprites/Gray" shader and active selects "Sprites/Default". The
            // swap is applied to the material of the image taken in BindObjects.
            imgForBet0.material.shader = !IsActive ? Shader.Find("Sprites/Gray") : Shader.Find("Sprites/Default");
        }

        /// <summary>
        /// 设置筹码按钮的数字
        /// </summary>
        /// <param name="data"></param>
        public void SetBetButtonNum(long[] data)
        {
            // Needs at least five amounts. A shorter array only logs an error and leaves every
            // label unchanged.
            if (data.Length < 5) { Debug.LogError("筹码数据长度有误：" + data.Length); return; }

            for (int i = 0; i < data.Length; i++)
            {
                // Amount i is formatted by UtilsTool.GetMoneyStringByLong and shown on bet button
                // i.
                BetNum[i].text = UtilsTool.GetMoneyStringByLong(data[i]);
            }
        }
        /// <summary>
        /// 改变上庄按钮的文字提示
        /// </summary>
        /// <param name="isShangZhuang"></param>
        public void ChangeShangZhuangText(byte isShangZhuang)
        {
            // Only the value 1 shows "下庄". Every other byte, including 0, shows "上庄".
            textForShangzhuangBtn.text = isShangZhuang == 1 ? "下庄" : "上庄";
        }
    }
}
