/*
 * Holds the player's line count (1 to 5) and money per line, and keeps the text, the slider and
 * the five line markers in step with them. Limits and step size come from the game config through
 * SetLineMoneyChange and SetOnceMoney. The buttons and the slider pass through the same clamping,
 * and SetLineMoney rounds the value down to a multiple of the step. GameUIControl reads LineNum
 * and LineMoney when it places a bet.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    public class LineNumControl : MonoBehaviour
    {
        // 线数
        private const int LineNumAll = 5;
        
        public Button AddLineNumButton;
        public Button ReduceLineNumButton;

        public Button AddLineMoneyButton;
        public Button ReduceLineMoneyButton;
        
		public Text LineNumText;
        public Text LineMoneyText;
        public Slider LineMoneyChange;
        
        /// <summary>
        /// Defaults until the game config sets the real bet limits and step.
        /// </summary>
        private int MaxLineMoney = 200;
        private int MinLineMoney = 10;
        private int intervalMoney = 10;


        /// <summary>
        /// One marker per line; SetLineNum and SetLineMoney index all five, so the array must be
        /// filled in the inspector.
        /// </summary>
        public SelectLineItem[] LineItem = new SelectLineItem[LineNumAll];
        
        public int LineNum = 5;
        public int LineMoney = 10;

        void Start()
        {
            AddListener();
        }

        public void SetLineMoneyChange(int BetMin, int BetMax)
        {
            string str = string.Format("设置单线点数,最大值:{0},最小值:{1}", BetMax, BetMin);
            HNLogger.Log(str, "LineNumControl", "SetLineMoneyChange");

            MaxLineMoney = BetMax;
            MinLineMoney = BetMin;

            LineMoneyChange.maxValue = BetMax;
            LineMoneyChange.minValue = BetMin;
        }

        public void SetOnceMoney(int once)
        {
            string str = string.Format("设置单线点数,单次加减值:{0}", once);
            HNLogger.Log(str, "LineNumControl", "SetOnceMoney");

            intervalMoney = once;
        }

        #region Logic Function
        private void AddListener()
        {
            LineMoneyChange.onValueChanged.AddListener(OnLineMoneySliderChange);
            AddLineNumButton.onClick.AddListener(RequestAddLineNum);
            ReduceLineNumButton.onClick.AddListener(RequestReduceLineNum);
            AddLineMoneyButton.onClick.AddListener(RequestAddLineMoney);
            ReduceLineMoneyButton.onClick.AddListener(RequestReduceLineMoney);
        }

        public void SetButtonActive(bool isActive)
        {
            LineMoneyChange.interactable = isActive;
            AddLineNumButton.interactable = isActive;
            ReduceLineNumButton.interactable = isActive;
            AddLineMoneyButton.interactable = isActive;
            ReduceLineMoneyButton.interactable = isActive;
        }
        #endregion

        #region Event Function

        public void RequestAddLineNum()
        {
            GameResource.Instance.PlayUISelect();

            int temp = LineNum + 1;
            // Adding stops at five lines and leaves the count unchanged.
            if (temp > LineNumAll)
            {
                return;
            }

            SetLineNum(temp);
        }

        public void RequestReduceLineNum()
        {
            GameResource.Instance.PlayUISelect();

            int temp = LineNum - 1;
            // Removing stops at one line, since a result of zero is ignored.
            if (temp <= 0)
            {
                return;
            }

            SetLineNum(temp);
        }

        public void RequestAddLineMoney()
        {
            GameResource.Instance.PlayUISelect();

            // Raises the money by one step and caps it at the maximum; for example, 190 plus 10
            // with a maximum of 200 gives 200.
            int temp = LineMoney + intervalMoney;
            if (temp > MaxLineMoney)
            {
                temp = MaxLineMoney;
            }
            SetLineMoney(temp);
        }

        public void RequestReduceLineMoney()
        {
            GameResource.Instance.PlayUISelect();

            int temp = LineMoney - intervalMoney;
            // Lowers the money by one step and clamps it at the minimum; for example, 20 minus 10
            // with a minimum of 10 gives 10.
            if (temp <= MinLineMoney)
            {
                temp = MinLineMoney;
            }
            SetLineMoney(temp);
        }

        public void SetLineNum(int count)
        {
            // A count above five is logged and ignored, leaving the previous state.
            if (count > LineNumAll)
            {
                string str = string.Format("[LineNumControl][SetLineNum]count:{0}>{1}", count, LineNumAll);
                Debug.LogError(str);
                return;
            }
            LineNum = count;
            LineNumText.text = count.ToString();

            for (int i = 0; i < LineNumAll; i++)
            {
                SelectLineItem item = LineItem[i];
                // Markers below the count are shown as selected; for example, a count of 3
                // highlights markers 0, 1 and 2.
                if (i < count)
                {
                    item.onSelect(true);
                }
                else
                {
                    item.onSelect(false);
                }
            }
        }

        public void SetLineMoney(int Money)
        {
            // Values below one step are raised to one step before rounding.
            if (Money < intervalMoney)
            {
                Money = intervalMoney;
            }
            // Rounds down to a multiple of the step; for example, 37 with a step of 10 becomes 30.
            LineMoney = Money - (Money % intervalMoney);
            LineMoneyText.text = LineMoney.ToString();

            for (int j = 0; j < LineNumAll; j++)
            {
                SelectLineItem item = LineItem[j];
                item.SetNum(LineMoney);
            }

            // Setting the slider raises its change event, but that handler returns early because
            // LineMoney already matches, so no loop occurs.
            LineMoneyChange.value = LineMoney;
        }

        public void OnLineMoneySliderChange(float value)
        {
            // The slider value is truncated to an integer and raised to the minimum if it is below
            // it.
            int Money = (int)value;
            if (Money < MinLineMoney)
            {
                Money = MinLineMoney;
            }
            // An unchanged value is ignored, which also absorbs the event triggered by
            // SetLineMoney updating the slider.
            if (LineMoney == Money)
            {
                return;
            }
            SetLineMoney(Money);
        }
        #endregion Logic Function
    }
}
