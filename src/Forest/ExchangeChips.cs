/*
 * Drives the dialog that turns gold into chips, where a slider and an integer input field select
 * the same amount. Both are capped by GetExchangeChipsUperLimit, the smaller of a configured cap
 * and what the player's gold buys. The slider's change callback is the single place that sets
 * mychip and the chip and gold labels. Typed input only clamps the number and moves the slider,
 * which routes back through that callback. Sure sends mychip with ASS_EXCHANGE and closes; every
 * reopening resets the dialog to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Forest;
using Tools;

namespace Forest
{
    /// <summary>
    /// 兑换筹码界面的控制
    /// </summary>
    public class ExchangeChips:MonoBehaviour
    {
        public Slider slider;
        public InputField inputchip;
        public Text[] chips;
        public Text[] golds;
        /// <summary>
        /// Amount that Sure sends; only ValueChange and init assign it.
        /// </summary>
        long mychip;
        void Awake()
        {
            GameLogicTable.Instance.ToString();
            slider.onValueChanged.RemoveAllListeners();
            slider.onValueChanged.AddListener(ValueChange);
            inputchip.keyboardType = TouchScreenKeyboardType.NumberPad;
            // Restricts typing to integers and shows a numeric keypad on touch devices.
            inputchip.contentType = InputField.ContentType.IntegerNumber;
        }
        void OnEnable()
        {
            init();
        }
        /// <summary>
        /// 开启位置
        /// </summary>
        public void init()
        {
            // Changing slider.value fires onValueChanged, so ValueChange(0) zeroes the labels; if
            // the slider was already 0 no callback runs and the labels keep their old text.
            slider.value = 0;
            mychip = 0;
            inputchip.text = "0";
        }
        /// <summary>
        /// 当值改变的回调 改变slider 改变 input改变兑换的值
        /// </summary>
        /// <param name="value"></param>
        public void ValueChange(float value)
        {
            //求出
            long maxchip = GetExchangeChipsUperLimit();
            // The fraction times the cap, rounded; e.g. cap 500 and value 0.37 give 185 chips, and
            // a rate of 10 gives 1850 gold.
            float middle = maxchip * value;
            mychip = (long)Mathf.RoundToInt(middle);
            //钱数等于积分数乘以兑换率
            long gold = Tools.HNSingleton<ReceiveData>.Instance.ExchangeRate * mychip;
            //做的改变
            inputchip.text = mychip.ToString();
            SetChip(mychip);
            SetGold(gold);
        }
        public void Cancel()
        {
            gameObject.SetActive(false);
            GameResource.Instance.PlayUISelect();
        }
        public void Sure()
        {
            T_CSC_Exchange gmReady = new T_CSC_Exchange();
            gmReady.iNote = mychip;
            gameObject.SetActive(false);
            GameLogicTable.Instance.SendData(ProtocolDefine.ASS_EXCHANGE, gmReady);
            GameResource.Instance.PlayUISelect();
        }
        #region inputfield offdel
        /// <summary>
        /// 输入文本框确定事件
        /// </summary>
        /// <param name="inputstr"></param>
        public void InputInSubmit(string inputstr)
        {
            // Empty or non-numeric text leaves the selection unchanged.
            if (string.IsNullOrEmpty(inputstr))
            {
                return;
            }
            long chip;
            if (!long.TryParse(inputstr, out chip))
            {
                return;
            }
            // Negative input counts as zero.
            if (chip <= 0)
            {
                chip = 0;
            }
            if (chip == mychip)
            {
                return;
            }
            //求出最大
            long maxchip = GetExchangeChipsUperLimit();
            //如果数值大于限制  将数值设为最大
            if (chip > maxchip)
            {
                chip = maxchip;
                inputchip.text = chip.ToString();
                GameResource.Instance.PlayUIFail();
            }
            long gold = ReceiveData.Instance.ExchangeForGold(chip);
            SetChip(chip);
            SetGold(gold);
            // Setting the slider fires ValueChange, which recomputes mychip from the fraction and
            // rewrites the field; e.g. 120 of 300 gives 0.4, and 300 × 0.4 rounds back to 120. A
            // zero cap puts the slider at 0.
            slider.value = maxchip > 0 ? chip * 1.0f / maxchip : 0;
        }
        public bool StrIsInt(string Str)
        {
            // True only for a non-empty string made entirely of digit characters, so "-5" and ""
            // give false.
            bool isInt = true;
            if (Str != string.Empty)
            {
                for (int i = 0; i < Str.Length; i++)
                {
                    if (!char.IsDigit(Str, i))
                    {
                        isInt = false;
                        break;
                    }
                }
            }
            else
            {
                isInt = false;
            }
            return isInt;
        }
        #endregion
        void SetChip(long chip)
        {
            for (int i = 0; i < chips.Length; i++)
            {
                chips[i].text = chip.ToString();
            }
        }
        void SetGold(long gold)
        {
            for (int i = 0; i < golds.Length; i++)
            {
                golds[i].text = gold.ToString();
            }
        }
        /// <summary>
        /// The player's limit is gold / ExchangeRate with integer division, e.g. 1050 gold at rate
        /// 100 gives 10; with a configured cap of 50 the result is 10.
        /// </summary>
        long GetExchangeChipsUperLimit()
        {
            //标配的限制
            long Standard = ReceiveData.Instance.ExchangeChipsUperLimit;
            //玩家金钱数
            long gold = PlayerData.Instance.GetGold();
            //玩家能换的积分上限
            long perchip = gold / ReceiveData.Instance.ExchangeRate;
            //如果玩家可以换的积分上限，小于标配上限，换积分以玩家为主
            if (perchip < Standard)
            {
                Standard = perchip;
            }

            return Standard;
        }
    }
}
