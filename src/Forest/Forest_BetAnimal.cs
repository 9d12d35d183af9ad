/*
 * Drives the twelve betting-area buttons. On Awake it caches each area's odds and bet-amount
 * labels from children Button0 to Button11, fills them from ReceiveData and PlayerData, and routes
 * each button's click to AddBet with that area's index. AddBet first checks the chip selection
 * held by Forest_BetButton. ClickAllowable then decides whether the area can take a bet and sets
 * BetAccount, which AddBet charges through PlayerData.CostChip and records with PlayerData.AddBet,
 * so ClickAllowable must run before BetAccount is read. Init, ShowBetNum and UpdateOdds only
 * refresh the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace Forest
{
    public class Forest_BetAnimal : Forest_ButtonBindFunction 
    {
        public static Forest_BetAnimal Instance;

        /// <summary>
        /// Indexed by area 0 to 11, parallel to AnimalBetMoney; each shows that area's multiplier
        /// followed by X.
        /// </summary>
        private Text[] AnimalMultiplyNum = new Text[12];
        public int _betnum ;
        private Text[] AnimalBetMoney = new Text[12];
        /// <summary>
        /// Amount charged for the next bet; it is set only inside ClickAllowable from the selected
        /// chip value and lowered so the area cannot pass its limit.
        /// </summary>
        private int BetAccount;
        /// <summary>
        /// Amount already bet on the area that ClickAllowable checked last.
        /// </summary>
        private int ChipNow;
        //标记被点击的按钮
        public static int BetButtonNum=-1;
        

        void Awake() 
        {
            Instance = this;
            RootUI = this.gameObject;
            // The labels are looked up before Init runs because Init writes into them.
            for (int i = 0; i < 12; i++)
            {
                string buttonPath = "Button" + i;
                AnimalMultiplyNum[i] = QueryUINodes(buttonPath).transform.Find("BeiShu_Text").GetComponent<Text>();
                AnimalBetMoney[i] = QueryUINodes(buttonPath).transform.Find("BetNum_Text ").GetComponent<Text>();
            }
            Init();
            // Each handler passes a fixed index, so the child named Button i is bet area i.
            BindObjectClick("Button0", OnButton0Click);
            BindObjectClick("Button1", OnButton1Click);
            BindObjectClick("Button2", OnButton2Click);
            BindObjectClick("Button3", OnButton3Click);
            BindObjectClick("Button4", OnButton4Click);
            BindObjectClick("Button5", OnButton5Click);
            BindObjectClick("Button6", OnButton6Click);
            BindObjectClick("Button7", OnButton7Click);
            BindObjectClick("Button8", OnButton8Click);
            BindObjectClick("Button9", OnButton9Click);
            BindObjectClick("Button10", OnButton10Click);
            BindObjectClick("Button11", OnButton11Click);
           
        }

        private void OnButton0Click(GameObject go)
        {
            AddBet(0);
        }
        private void OnButton1Click(GameObject go)
        {
            AddBet(1);
        }
        private void OnButton2Click(GameObject go)
        {
            AddBet(2);
        }
        private void OnButton3Click(GameObject go)
        {
            AddBet(3);
        }
        private void OnButton4Click(GameObject go)
        {
            AddBet(4);
        }
        private void OnButton5Click(GameObject go)
        { 
            AddBet(5);
        }
        private void OnButton6Click(GameObject go)
        {
            AddBet(6);
        }
        private void OnButton7Click(GameObject go)
        {
            AddBet(7);
        }
        private void OnButton8Click(GameObject go)
        {
            AddBet(8);
        }
        private void OnButton9Click(GameObject go)
        {
            AddBet(9);
        }
        private void OnButton10Click(GameObject go)
        {
            AddBet(10);
        }
        private void OnButton11Click(GameObject go)
        {
           AddBet(11);           
        }

        public void Init()
        {
            for (int i = 0; i < 12; i++)
            {
                // A multiplier of 8 is displayed as 8X.
                int betnum = HNSingleton<ReceiveData>.Instance.CurrentMultiplying[i];
                AnimalMultiplyNum[i].text = betnum + "X";
                AnimalBetMoney[i].text = UtilsTool.GetMoneyStringByLong(HNSingleton<PlayerData>.Instance.bet.iBetArea[i]);
            }
        }
        /// <summary>
        /// Reads the first 12 entries; _betnum is left holding area 11's amount.
        /// </summary>
        public void ShowBetNum(int[] iBetArea)
        {
            for (int j = 0; j < 12; j++)
            {
                _betnum = iBetArea[j];
                AnimalBetMoney[j].text = UtilsTool.GetMoneyStringByLong(_betnum);
            }
        }
        public void UpdateOdds()
        {
            for (int i = 0; i < 12; i++)
            {
                int betNum = HNSingleton<ReceiveData>.Instance.CurrentMultiplying[i];
                AnimalMultiplyNum[i].text = betNum + "X";
            }            
        }
        /// <summary>
        /// Single-area bet used by both the area buttons and the bet-all button. The first check
        /// rejects ChipType -1, which means no chip is selected, and any index past the end of
        /// iNoteValue.
        /// </summary>
        public void AddBet(int AreaIndex)
        {
            if (Forest_BetButton.Instance.ChipType < 0 || Forest_BetButton.Instance.ChipType > HNSingleton<ReceiveData>.Instance.iNoteValue.Length - 1)
            {
                PopMessageView.Instance.ShowPopMessage("请先选择筹码再下注！");
                return;
            }

            if (!ClickAllowable(AreaIndex))
            {
                PopMessageView.Instance.ShowPopMessage("当前区域不可下注");
                return;
            }
            // BetAccount was just set by ClickAllowable, and the bet is recorded only when
            // CostChip returns true.
            if (HNSingleton<PlayerData>.Instance.CostChip(BetAccount))
                HNSingleton<PlayerData>.Instance.AddBet(AreaIndex, BetAccount);
        }

        /// <summary>
        /// Takes an explicit amount and skips the chip-selection check. ClickAllowable still runs
        /// and overwrites BetAccount as a side effect.
        /// </summary>
        public void AddBet(int AreaIndex,int BetAmount)
        {
            if (ClickAllowable(AreaIndex)&& HNSingleton<PlayerData>.Instance.CostChip(BetAmount))
                HNSingleton<PlayerData>.Instance.AddBet(AreaIndex, BetAmount);
        }
        /// <summary>
        /// Returns false when the area already holds TheUerLineInBet or when SystemControl reports
        /// betting closed; otherwise it returns true.
        /// </summary>
        private bool ClickAllowable(int AreaIndex)
        {
            bool ClickEnable = true;
            ChipNow = HNSingleton<PlayerData>.Instance.GetBetNum(AreaIndex);
            if (Forest_BetButton.Instance.ChipType >= 0 && Forest_BetButton.Instance.ChipType < HNSingleton<ReceiveData>.Instance.iNoteValue.Length)
            {
                BetAccount = HNSingleton<ReceiveData>.Instance.iNoteValue[Forest_BetButton.Instance.ChipType];
            }
            else
                Debug.LogError ("兄弟，筹码Type有问题！：" + Forest_BetButton.Instance.ChipType);
            if (ChipNow >= HNSingleton<ReceiveData>.Instance.TheUerLineInBet)
            {
                
                ClickEnable = false;
            }
            // Clamps the charge to what is left under the limit: with a limit of 1000, 900 already
            // on the area and a chip of 500, BetAccount becomes 100.
            if ((BetAccount + ChipNow) > HNSingleton<ReceiveData>.Instance.TheUerLineInBet)
                BetAccount = HNSingleton<ReceiveData>.Instance.TheUerLineInBet - ChipNow;
            // This check comes after the clamp, so BetAccount is updated even when the click is
            // refused.
            if (!SystemControl.Instance.BetAllowable)
            {              
                ClickEnable = false;
            }

            return ClickEnable;

        }
        
    }
}
