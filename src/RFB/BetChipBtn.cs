/*
 * A chip toggle for bet amounts. SetValueAndShow stores an amount and prints it. Switching the
 * toggle on copies that amount into RFB_GameData.Instance.chosenChipValue, the only state it
 * shares with other code. CloseBtn, buttonIsOn and GetButtonValue let other code reset and query
 * the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class BetChipBtn : RichBehaver
    {
        private Toggle betBtn = null;
        private long value;
        private Text text = null;

        void Awake()
        {
            betBtn = this.transform.GetComponent<Toggle>();
            text = RichBehaver.SearchChild<Text>(this.transform, "Text");
            if (betBtn != null)
            {
                betBtn.onValueChanged.AddListener(OnBetBtnClick);
            }
            betBtn.isOn = false;
        }

        /// <summary>
        /// Switching off does nothing, so the last chosen value stays in RFB_GameData until another
        /// chip is switched on.
        /// </summary>
        private void OnBetBtnClick(bool isOn)
        {
            if (!isOn) {
                return;
            }
            if(!RFB_GameData.IsAlive){
                return;
            }
            if(RFB_GameData.Instance.chosenChipValue == value){
                return;
            }
            RFB_GameData.Instance.chosenChipValue = value;
        }



        public void SetValueAndShow(long data)
        {
            // Zero or negative amounts are dropped. The amount is kept only when a child Text
            // named "Text" was found, so otherwise value stays 0.
            if (data <= 0)
            {
                return;
            }
            if (text != null)
            {
                value = data;
                text.text = UtilsTool.GetMoneyStringByLong(data);
            }
        }

        public void CloseBtn()
        {
            betBtn.isOn = false;
        }

        public bool buttonIsOn()
        {
            return betBtn.isOn;
        }

        public long GetButtonValue()
        {
            return value;
        }
    }


}
