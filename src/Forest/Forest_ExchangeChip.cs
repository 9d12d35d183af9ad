/*
 * Runs the panel that turns gold into chips. A slider from 0 to 1 scales the most chips the player
 * can get, which is the room's ExchangeChipsUperLimit or what the player's gold buys at
 * ExchangeRate, whichever is lower. The rounded result is kept in mychip and shown. Confirming
 * sends that amount in a T_CSC_Exchange message through GameLogicTable and hides the panel. Each
 * time the panel is enabled, it resets the slider, mychip and the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace Forest
{
    public class Forest_ExchangeChip : MonoBehaviour
    {
        private Slider slider;
        public Text CurrentChips;
        public Text MyGold;

        Text ExChangeChips;

       public static Forest_ExchangeChip Instance = null;
        private long mychip;
        private Button sure;
        private Button cancel;
        void Awake()
        {
            Instance = this;
            FindChild();
            GameLogicTable.Instance.ToString();
            // Clears the listeners before adding, so only these handlers stay attached.
            slider.onValueChanged.RemoveAllListeners();
            slider.onValueChanged.AddListener(ValueChange);
            sure.onClick.RemoveAllListeners();
            cancel.onClick.RemoveAllListeners();
            sure.onClick.AddListener(OnSureClick);
            cancel.onClick.AddListener(OnCancelClick);
        }

        private void FindChild()
        {
            sure= transform.Find("sureButton").GetComponent<Button>();
            cancel = transform.Find("cancel").GetComponent<Button>();
            slider = transform.Find("Slider").GetComponent<Slider>();
            CurrentChips = transform.Find("CurrentChips").GetComponent<Text>();
            ExChangeChips = transform.Find("BuyChipNo").GetComponent<Text>();
            MyGold = transform.Find("MoneyTxt").GetComponent<Text>();
        }
        //slider滑动

        private void ValueChange(float value)
        {
            //最大可兑换筹码数
            long MaxExchangeChips = GetExchangeChipsUperLimit();
            // With a cap of 2000 and the slider at 0.25 this gives 500 chips, and a value such as
            // 333.4 rounds to 333.
            float tempChip = MaxExchangeChips * value;
             mychip = Mathf.RoundToInt(tempChip);//幅度较大的数值可能产生浮点数值，显示问题，使用四舍五入方式
            
            //计算出需要金币数
            long mygold =HNSingleton<ReceiveData>.Instance.ExchangeRate * mychip;
            SetChip(mychip);
            
        }
        /// <summary>
        /// 获取到自己当前可兑换筹码数
        /// </summary>
        /// <returns></returns>
        private long GetExchangeChipsUperLimit()
        {
            long exLimit = HNSingleton<ReceiveData>.Instance.ExchangeChipsUperLimit;

            //当前金币数能兑换筹码数大于房间限制
            long mygold = HNSingleton<PlayerData>.Instance.GetGold();
            // Integer division drops the remainder: 1050 gold at a rate of 100 allows 10 chips. A
            // rate of zero throws here.
            long tempLimit = mygold / HNSingleton<ReceiveData>.Instance.ExchangeRate;
            
            // With a room cap of 5000 and gold that covers only 10 chips, the cap becomes 10.
            if (tempLimit < exLimit)
            {
                exLimit = tempLimit;
            }
            return exLimit;

        }
        private void SetChip(long mychip)
        {
            ExChangeChips.text = mychip.ToString();
        }

        //sure点击处理
       private void  OnSureClick()
        {
            T_CSC_Exchange data;
            data = new T_CSC_Exchange();
            data.iNote = mychip;
          // Zero means the slider is at 0 or the player can afford nothing; nothing is sent and
          // the panel stays open.
          if(data.iNote > 0)
            {
                GameLogicTable.Instance.SendData(ProtocolDefine.ASS_EXCHANGE, data);
                gameObject.SetActive(false);
            }
          else
            {
                PopMessageView.Instance.ShowPopMessage("请输入大于0的兑换值！");
                return;
            }

        }
        //cancel 点击处理
        private void OnCancelClick()
        {
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Runs each time the panel is shown, so an earlier slider position never carries over.
        /// </summary>
        private void OnEnable()
        {
            init();
        }

        public void init()
        {
            slider.value = 0;
            mychip = 0;
            // The chip label reads ReceiveData, while the gold label reads PlayerData.
            CurrentChips.text = "当前筹码值：" + UtilsTool.GetMoneyStringByLongWithSymbol(HNSingleton<ReceiveData>.Instance.MyCurrentChips);
            MyGold.text= UtilsTool.GetMoneyStringByLongWithSymbol(HNSingleton<PlayerData>.Instance.GetGold());
            ExChangeChips.text = "0";
          
        }
    }
}
