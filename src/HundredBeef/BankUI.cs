/*
 * Drives a bank panel that moves coins between the in-room balance and the bank balance, both read
 * live from GameConfig. Awake resolves every child widget by path under the panel once, and later
 * calls rely on those references. ClickOk is the submit path: it refuses in some game states, then
 * hands off to CheckIn or CheckOut depending on the CheckIn toggle, and each of these builds a
 * request message for GameLogicTable. AddInputMoney and BankCheckOut_In only change what the panel
 * shows: the typed amount, the previewed balances, and the password widgets used for withdrawals.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;


namespace HundredBeef
{
    public class BankUI : SingletonMono<BankUI>
    {
        /// <summary>
        /// Root of the panel; its own active flag is what ShowBankUI, HideBankUI and IsShow treat
        /// as the panel being open.
        /// </summary>
        private Transform bg_tf;
        private Text CurretMoneyText;
        private Text BankMoneyText;
        private InputField inputMoneyText;
        private InputField passWordText;
        private Toggle checkInToggle;

        //取款密码界面
        private Transform passUI_tf;

        //特效
        private Transform checkInEff;
        private Transform checkOutEff;


        /// <summary>
        /// Read from GameConfig on every access rather than cached, so checks and previews see
        /// whatever balance was last stored there; BankMoney below works the same way.
        /// </summary>
        private long CurrentMoney
        {
            get
            {
                return Singleton<GameConfig>.GetInstance.currentMoneyRoom;
            }
        }

        private long BankMoney
        {
            get
            {
                return Singleton<GameConfig>.GetInstance.currentMoneyBank;
            }
        }

        /// <summary>
        /// Each lookup logs an error when the child or component is missing; these path strings
        /// must match the panel's hierarchy for the later methods to work.
        /// </summary>
        void Awake()
        {
            bg_tf = transform.Find("BG");
            if (bg_tf == null)
            {
                Debug.LogError("No Such Object");
            }

            Transform tf = transform.Find("BG/CurMoney");
            if (tf == null)
            {
                Debug.LogError("No Such Object");
            }
            CurretMoneyText = tf.GetComponent<Text>();
            if (CurretMoneyText == null)
            {
                Debug.LogError("No Such Component");
            }

            tf = transform.Find("BG/BankMoney");
            if (tf == null)
            {
                Debug.LogError("No Such Object");
            }
            BankMoneyText = tf.GetComponent<Text>();
            if (BankMoneyText == null)
            {
                Debug.LogError("No Such Component");
            }

            tf = transform.Find("BG/InputMoney");
            if (tf == null)
            {
                Debug.LogError("No Such Object");
            }
            inputMoneyText = tf.GetComponent<InputField>();
            if (inputMoneyText == null)
            {
                Debug.LogError("No Such Component");
            }

            tf = transform.Find("BG/PassWord");
            if (tf == null)
            {
                Debug.LogError("No Such Object");
            }
            passWordText = tf.GetComponent<InputField>();
            if (passWordText == null)
            {
                Debug.LogError("No Such Component");
            }


            tf = transform.Find("BG/Toggles/CheckIn");
            if (tf == null)
            {
                Debug.LogError("No Such Object");
            }
            checkInToggle = tf.GetComponent<Toggle>();
            if (checkInToggle == null)
            {
                Debug.LogError("No Such Component");
            }

            passUI_tf = transform.Find("BG/PassUI");
            if (passUI_tf == null)
            {
                Debug.LogError("No Such Object");
            }

            // The two quan children are the highlight effects that BankCheckOut_In switches
            // between the deposit and withdrawal tabs.
            tf = transform.Find("BG/Toggles/CheckIn/quan");
            if (tf == null)
            {
                Debug.LogError("No Such Object");
            }
            checkInEff = tf;

            tf = transform.Find("BG/Toggles/CheckOut/quan");
            if (tf == null)
            {
                Debug.LogError("No Such Object");
            }
            checkOutEff = tf;
        }



        public void ShowBankUI()
        {
            if (!bg_tf.gameObject.activeSelf)
            {
                bg_tf.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Clears the typed amount and shows the given balances; called with no arguments it
        /// displays 0 for both.
        /// </summary>
        public void UpdateBankUI(long cur_money = 0,long bank_money = 0)
        {
            inputMoneyText.text = string.Empty;
            SetBankUIMoneyText(cur_money, bank_money);
        }

        private void SetBankUIMoneyText(long roommoney, long bankmoney)
        {
            CurretMoneyText.text = roommoney.ToString();
            BankMoneyText.text = bankmoney.ToString();
        }

        /// <summary>
        /// Deposit path, reached from ClickOk when the CheckIn toggle is on; an empty field is
        /// treated as 0, and any amount of 0 or less stops with a notice instead of sending.
        /// </summary>
        void CheckIn()
        {
            string insert_number = inputMoneyText.text.ToString();
            //if insert_number is empty
            if (insert_number == string.Empty)
            {
                insert_number = "0";
            }

            // long.Parse throws on text that is not a whole number, such as "12a", and on values
            // beyond the long range.
            long checkOutMoney = long.Parse(insert_number);

            if (checkOutMoney <= 0)
            {
                SingletonMono<NoteUI>.GetInstance.Note("请输入存入的金币...");

                return;
            }

            MSG_GR_CheckIn msg = new MSG_GR_CheckIn();
            msg.i64Count = checkOutMoney;
            // The request carries the amount and this player's UserID narrowed to int.
            msg.UserID = (int)GameLogicTable.Instance.myInfo.UserID;
            GameLogicTable.Instance.CheckIn(msg);
        }

        /// <summary>
        /// Withdrawal path: the amount must be above 0 and no more than the stored bank balance,
        /// and a password must be typed. For example, with a bank balance of 5000, typing 6000
        /// stops with a notice, while 3000 goes on to the password step.
        /// </summary>
        void CheckOut()
        {
            string insert_number = inputMoneyText.text.ToString();
            //if insert_number is empty
            if (insert_number == string.Empty)
            {
                insert_number = "0";
            }
            long checkOutMoney = long.Parse(insert_number);

            if (checkOutMoney <= 0)
            {
                SingletonMono<NoteUI>.GetInstance.Note("请输入取出的金币...");

                return;
            }

            if (checkOutMoney > BankMoney)
            {
                SingletonMono<NoteUI>.GetInstance.Note("请输入取出的金币...");

                return;
            }

            string check_out_pwd = string.Empty;

            // The typed password is hashed with HNEnctryptTools.MD5Encrypt, and only that hash
            // goes into the message.
            check_out_pwd = HNEnctryptTools.MD5Encrypt(passWordText.text.ToString());

            if (passWordText.text.ToString() == "")
            {
                SingletonMono<NoteUI>.GetInstance.Note("请输入取款密码...");
                return;
            }


            MSG_GR_CheckOut msg_2 = new MSG_GR_CheckOut();
            msg_2.i64Count = checkOutMoney;
            sbyte[] _bytes = HNNetToolKit.Instance.StringToSbyteArray(check_out_pwd);
            // The converted hash is copied into the start of iMyZhu; that array must be at least
            // as long as the converted bytes or Array.Copy throws.
            System.Array.Copy(_bytes, msg_2.iMyZhu, _bytes.Length);

            msg_2.UserID = (int)GameLogicTable.Instance.myInfo.UserID;

            GameLogicTable.Instance.CheckOut(msg_2);
        }
        
        /// <summary>
        /// Submit handler: states 21, 22 and 23, as stored in GameConfig.iState by
        /// StateUIMgr.SetStateUIData, block any bank operation with a notice; otherwise the toggle
        /// picks deposit or withdrawal.
        /// </summary>
        public void ClickOk()
        {
            if (Singleton<GameConfig>.GetInstance.iState == 22 ||
                Singleton<GameConfig>.GetInstance.iState == 21 ||
                Singleton<GameConfig>.GetInstance.iState == 23)
            {
                SingletonMono<NoteUI>.GetInstance.Note("请在观看或者无庄状态下操作！");
                return;
            }



            if (checkInToggle.isOn)
            {
                CheckIn();
            }
            else
            {
                CheckOut();
            }
        }


        /// <summary>
        /// Adds a preset amount to the typed amount and previews the balances after the transfer,
        /// without sending anything. A money of 0 means the whole balance on the active side: the
        /// field is filled with that balance and the preview shows it as 0. Otherwise the sum must
        /// not exceed that balance. With a room balance of 5000, typed 1000 and money 2000, the
        /// field becomes 3000 and the room balance shows 2000; with money 4500 the sum 5500 stops
        /// with a notice and nothing changes.
        /// </summary>
        public void AddInputMoney(long money)
        {
            string insert_number = inputMoneyText.text.ToString();
            //if insert_number is empty
            if (insert_number == string.Empty)
            {
                insert_number = "0";
            }

            long now_money = long.Parse(insert_number);

            // These local copies change only the preview; GameConfig keeps the stored balances.
            long currentMoney = CurrentMoney;
            long bankMoney = BankMoney;

            if (checkInToggle.isOn)
            {
                if (money == 0)
                {
                    inputMoneyText.text = CurrentMoney.ToString();
                    currentMoney = 0;
                }
                else
                {
                    if (money + now_money > CurrentMoney)
                    {
                        //input number > current money can not check in
                        SingletonMono<NoteUI>.GetInstance.Note("当前金币不足！");
                        return;
                    }
                    now_money += money;
                    inputMoneyText.text = now_money.ToString();

                    currentMoney -= now_money;
                }

            }
            else
            {
                // The withdrawal side mirrors the deposit side but caps against the bank balance
                // and previews the bank balance reduced.
                if (money == 0)
                {
                    inputMoneyText.text = BankMoney.ToString();
                    bankMoney = 0;
                }
                else
                {
                    if (money + now_money > BankMoney)
                    {
                        //input number > bank money can not check out
                        SingletonMono<NoteUI>.GetInstance.Note("银行存款不足！");
                        return;
                    }
                    now_money += money;
                    inputMoneyText.text = now_money.ToString();

                    bankMoney -= now_money;
                }
            }

            SetBankUIMoneyText(currentMoney, bankMoney);
        }

        /// <summary>
        /// Called when the deposit/withdrawal toggle changes. The password panel and field are
        /// shown only for withdrawals and the matching tab effect is lit. The typed amount and any
        /// preview are discarded by showing the stored balances again.
        /// </summary>
        public void BankCheckOut_In()
        {
            passUI_tf.gameObject.SetActive(!checkInToggle.isOn);
            passWordText.gameObject.SetActive(!checkInToggle.isOn);

            if (checkInToggle.isOn)
            {
                checkInEff.gameObject.SetActive(true);
                checkOutEff.gameObject.SetActive(false);
            }
            else
            {
                checkInEff.gameObject.SetActive(false);
                checkOutEff.gameObject.SetActive(true);
            }

            inputMoneyText.text = string.Empty;

            SetBankUIMoneyText(CurrentMoney, BankMoney);
        }

        public void HideBankUI()
        {
            if (bg_tf.gameObject.activeSelf)
            {
                bg_tf.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Reports the root panel's own active flag, not whether it is active in the hierarchy.
        /// </summary>
        public bool IsShow()
        {
            return bg_tf.gameObject.activeSelf;
        }
    }
}
