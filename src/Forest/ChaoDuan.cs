/*
 * Drives a control panel where the user picks a round mode and a winning area, sets a store value
 * and a damping value, and watches per-area bet totals; each choice goes to the server through
 * GameLogicTable.Instance.SendData. SelectGameType shows one of four content panels, one per
 * GameType. SelectAreaCode, SelectSendAreaCode and the Check*Result methods write the pick into
 * shared fields (areaCode, selectAnimal, SelectColor, SendArea), and Submit packs the field that
 * matches CurrentSelectType into a C_S_SuperControlData packet. A one-second poll rebuilds the
 * user dropdown when a new nickname appears, and while the panel is enabled a 0.2-second poll
 * copies ReceiveData.Instance.OtherBet into twelve labels. Opening requests all info with
 * bOpenSuperFlag 1, and Close sends the same request with 0.
 */
using UnityEngine;
using Tools;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
namespace Forest
{
    public class ChaoDuan : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last instance to wake is the one other code reaches.
        /// </summary>
        public static ChaoDuan Instance;
        /// <summary>
        /// Nicknames seen so far, in the order they were first seen. Names are only ever added, so
        /// a player who leaves stays in the dropdown.
        /// </summary>
        List<string> AllUser = new List<string>();

        /// <summary>
        /// Decides which of the four selection fields Submit reads. Only the show branch of each
        /// Select*(true) method changes it.
        /// </summary>
        public GameType CurrentSelectType = GameType.GS_CHILD_NORMAL;
        /// <summary>
        /// Area code for GS_CHILD_NORMAL, with -1 meaning nothing is picked. The deselect path of
        /// SelectOneAnimalOneColor puts it back to -1.
        /// </summary>
        public int areaCode = -1;
        /// <summary>
        /// One slot per area code 0 to 11 for GS_CHILD_SEND_LAMP. A picked slot holds its own index
        /// (slot 5 holds 5) and an unpicked slot holds 255.
        /// </summary>
        public byte[] SendArea = new byte[12] { 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 };

        private Dropdown SelectUserList;
        private InputField StoreInput;
        private InputField DampingInput;
        /// <summary>
        /// Picks for GS_CHILD_BIG_THREE (animal) and GS_CHILD_BIG_FOUR (color). Hiding either of
        /// those two panels resets both fields to none.
        /// </summary>
        public Animal selectAnimal;
        public ColorType SelectColor;

        /// <summary>
        /// Twelve bet-total labels, one per animal and color pair. UpdateOtherBet fills them from
        /// fixed OtherBet indices.
        /// </summary>
        private Text RedLionOtherBetLable;
        private Text GreenLionOtherBetLable;
        private Text YellowLionOtherBetLable;

        private Text RedPandaOtherBetLable;
        private Text GreenPandaOtherBetLable;
        private Text YellowPandaOtherBetLable;

        private Text RedMonkeyOtherBetLable;
        private Text GreenMonkeyOtherBetLable;
        private Text YellowMonkeyOtherBetLable;

        private Text RedRabbitOtherBetLable;
        private Text GreenRabbitOtherBetLable;
        private Text YellowRabbitOtherBetLable;


        private Transform oneAnimalOneColorContent;
        private Transform oneAnimalMultColorContent;
        private Transform MultAnimalOneColorContent;
        private Transform MultAnimalMultColorContent;
        private TweenScale EnableTween;
        private Button SureButton;

        /// <summary>
        /// These hold the last input that parsed, not the raw text. UpdateStore sends them, and a
        /// failed parse writes them back into the input fields.
        /// </summary>
        private long StoreValue;
        private int DampingValue;
        /// <summary>
        /// Query mode for the bet request: 0, 1 and 2 for the three fixed dropdown entries, 3 for a
        /// single player. It starts at 0.
        /// </summary>
        private byte selectModel = 0;
        /// <summary>
        /// Used only when selectModel is 3, to fill byDeskStation in DoSelectModel.
        /// </summary>
        private int UserDeskStation;

        private void Awake()
        {
            // FindChild must run before anything touches the cached UI references. The poll starts
            // after one second and then runs every second, and InvokeRepeating finds it by the
            // method name string.
            Instance = this;
            FindChild();
            InvokeRepeating("CheckReloadAllUser", 1, 1);
        }

        void Start()
        {
            // An object that starts active gets Awake and OnEnable before Start, so the open
            // request in OnEnable goes out once before the panel hides itself here.
            gameObject.SetActive(false);
        }


        public void OnEnable()
        {
            // Close shrinks the panel to zero scale, so reopening has to grow it back. The Sure
            // button is re-enabled and fresh info is requested every time the panel opens.
            transform.DOScale(Vector3.one, 0.5f);
            EnableSureButton();
            UpdateAllInfo();
            // Runs every 0.2 seconds from one second after opening until OnDisable cancels it.
            InvokeRepeating("UpdateOtherBet", 1, 0.2f);
        }

        public void OnDisable()
        {
            // The panel is turned off in Start and after the Close tween, and both cases stop the
            // label refresh here.
            CancelInvoke("UpdateOtherBet");     
        }

        private void FindChild()
        {
            EnableTween = GetComponent<TweenScale>();
            // Every path is fixed, so renaming a child in the hierarchy breaks the lookup at
            // startup with a null reference.
            Transform Content = transform.Find("SelectType/Content");
            oneAnimalOneColorContent = Content.Find("oneAnimalOneColor");
            oneAnimalMultColorContent = Content.Find("oneAnimalMultColor");
            MultAnimalOneColorContent = Content.Find("MultAnimalOneColor");
            MultAnimalMultColorContent = Content.Find("MultAnimalMultColor");

            StoreInput = transform.Find("TopPanel/StoreValue/InputField").GetComponent<InputField>();
            DampingInput = transform.Find("TopPanel/DampingValue/InputField").GetComponent<InputField>();

            Transform OtherBet = transform.Find("OtherBetPanel/BetRecord");
            // Item numbers map to OtherBet index minus one: Item01 to Item03 are rabbit red, green
            // and yellow (indices 0 to 2), then monkey 04 to 06, panda 07 to 09 and lion 10 to 12
            // (indices 9 to 11).
            RedLionOtherBetLable = OtherBet.Find("Item10/value/Text").GetComponent<Text>();
            RedLionOtherBetLable.text = "0";

            GreenLionOtherBetLable = OtherBet.Find("Item11/value/Text").GetComponent<Text>();
            GreenLionOtherBetLable.text = "0";

            YellowLionOtherBetLable = OtherBet.Find("Item12/value/Text").GetComponent<Text>();
            YellowLionOtherBetLable.text = "0";

            RedPandaOtherBetLable = OtherBet.Find("Item07/value/Text").GetComponent<Text>();
            RedPandaOtherBetLable.text = "0";

            GreenPandaOtherBetLable = OtherBet.Find("Item08/value/Text").GetComponent<Text>();
            GreenPandaOtherBetLable.text = "0";

            YellowPandaOtherBetLable = OtherBet.Find("Item09/value/Text").GetComponent<Text>();
            YellowPandaOtherBetLable.text = "0";

            RedMonkeyOtherBetLable = OtherBet.Find("Item04/value/Text").GetComponent<Text>();
            RedMonkeyOtherBetLable.text = "0";

            GreenMonkeyOtherBetLable = OtherBet.Find("Item05/value/Text").GetComponent<Text>();
            GreenMonkeyOtherBetLable.text = "0";

            YellowMonkeyOtherBetLable = OtherBet.Find("Item06/value/Text").GetComponent<Text>();
            YellowMonkeyOtherBetLable.text = "0";

            RedRabbitOtherBetLable = OtherBet.Find("Item01/value/Text").GetComponent<Text>();
            RedRabbitOtherBetLable.text = "0";

            GreenRabbitOtherBetLable = OtherBet.Find("Item02/value/Text").GetComponent<Text>();
            GreenRabbitOtherBetLable.text = "0";

            YellowRabbitOtherBetLable = OtherBet.Find("Item03/value/Text").GetComponent<Text>();
            YellowRabbitOtherBetLable.text = "0";


            SureButton = transform.Find("ButtonPanel/SureButton").GetComponent<Button>();
            // The only submit path wired here. UnEnable and EnableSureButton switch its
            // interactable state.
            SureButton.onClick.AddListener(Submit);

            SelectUserList = transform.Find("OtherBetPanel/title/SelectUser").GetComponent<Dropdown>();
        }

        /// <summary>
        /// 检测
        /// </summary>
        private bool CheckSelectUser()
        {
            // Returns true when the current nickname list holds at least one name not yet in
            // AllUser, and adds those names as it goes. For example, AllUser {A} and list {A, B}
            // adds B and returns true, while an unchanged list returns false.
            bool Result = false;
            List<string> temp = GameLogicTable.Instance.GetAllUserNick();
            for (int i = 0; i < temp.Count; i++)
            {
                string name = temp[i];
                if (!AllUser.Contains(name))
                {
                    Result = true;
                    AllUser.Add(name);
                }
            }

            return Result;
        }
        /// <summary>
        /// 重新加载所有的用户
        /// </summary>
        private void ReloadAllSelectUser()
        {
            // The options are rebuilt from scratch so the fixed entries always come first,
            // followed by the players in first-seen order.
            SelectUserList.options.Clear();
            List<string> users = new List<string>();
            // UpdateSelectModel matches these three exact texts to modes 2, 1 and 0, so the
            // strings here and there must stay the same.
            users.Add("全部用户");
            users.Add("真实用户");
            users.Add("虚拟用户");
            users.AddRange(AllUser);
            for (int i  = 0; i < users.Count; i++)
            {
                SelectUserList.options.Add(new Dropdown.OptionData(users[i]));
            }
        }

        /// <summary>
        /// 重新加载玩家
        /// </summary>
        void CheckReloadAllUser()
        {
            // The dropdown is rebuilt only when a new name shows up, so the user's current list is
            // not reset every second.
            if (CheckSelectUser())
            {
                ReloadAllSelectUser();
            }
        }

        /// <summary>
        /// 选择游戏类型
        /// </summary>
        public void SelectGameType(int index)
        {
            // Each case hides the other three panels first. Hiding clears their toggles and fields
            // and starts a shrink tween, and then the chosen panel is shown. An index outside 0 to
            // 3 does nothing.
            switch (index)
            {
                case 0:
                    SelectOneAnimalMultColor(false);
                    SelectMultAnimalOneColor(false);
                    SelectMultAnimalMultColor(false);
                    SelectOneAnimalOneColor(true);
                    break;
                case 1:
                    SelectOneAnimalOneColor(false);
                    SelectMultAnimalOneColor(false);
                    SelectMultAnimalMultColor(false);
                    SelectOneAnimalMultColor(true);
                    break;
                case 2:
                    SelectOneAnimalOneColor(false);
                    SelectOneAnimalMultColor(false);
                    SelectMultAnimalMultColor(false);
                    SelectMultAnimalOneColor(true);
                    break;
                case 3:
                    SelectOneAnimalOneColor(false);
                    SelectOneAnimalMultColor(false);
                    SelectMultAnimalOneColor(false);
                    SelectMultAnimalMultColor(true);
                    break;
            }
        }

        #region 类型选择页面

        void SelectOneAnimalOneColor(bool state)
        {
            // Show: select normal mode and, if the panel was turned off by the hide tween, turn it
            // back on before growing it to full scale.
            if (state)
            {
                CurrentSelectType = GameType.GS_CHILD_NORMAL;

                if (!oneAnimalOneColorContent.gameObject.activeSelf)
                {
                    oneAnimalOneColorContent.gameObject.SetActive(true);
                }
                oneAnimalOneColorContent.DOScale(Vector3.one, 0.5f);
                Debug.Log("选择单色单动物");
            }
            else
            {
                // Hide: uncheck every toggle, clear the pick, and shrink the panel, turning it off
                // only when the tween ends.
                Toggle[] items = oneAnimalOneColorContent.GetComponentsInChildren<Toggle>();
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        items[i].isOn = false;
                    }
                }
                areaCode = -1;
                oneAnimalOneColorContent.DOScale(Vector3.zero, 0.5f).OnComplete(HideoneAnimalOneColorContent);
                Debug.Log("取消单色单动物");
            }

        }

        void CheckOneAnimalOneColorResult()
        {
            // Reads back the toggle state at submit time. GetComponentsInChildren skips children
            // on inactive objects, so only toggles that are currently shown are read.
            Toggle[] items = oneAnimalOneColorContent.GetComponentsInChildren<Toggle>();
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    // If more than one toggle is on, the last one in hierarchy order wins. If none
                    // is on, areaCode keeps whatever it held before.
                    if (items[i].isOn)
                    {
                        SelectResultItem item = items[i].GetComponent<SelectResultItem>();
                        if (item != null)
                        {
                            areaCode = Toolkit.Instance.ToAreaCode(item.animal, item.colortype);
                            Debug.Log("areaCode:" + areaCode);
                        }
                        else
                        {
                            Debug.LogError(items[i].gameObject.name + " do not contains SelectResultItem compent!");
                        }
                    }
                }
            }
        }

        private void HideoneAnimalOneColorContent()
        {
            oneAnimalOneColorContent.gameObject.SetActive(false);
        }

        void SelectOneAnimalMultColor(bool state)
        {
            if (state)
            {
                // Same show and hide pattern as the normal-mode panel, but the selection is one
                // animal in selectAnimal.
                CurrentSelectType = GameType.GS_CHILD_BIG_THREE;

                if (!oneAnimalMultColorContent.gameObject.activeSelf)
                {
                    oneAnimalMultColorContent.gameObject.SetActive(true);
                }
                oneAnimalMultColorContent.DOScale(Vector3.one, 0.5f);
            }
            else
            {
                Toggle[] items = oneAnimalMultColorContent.GetComponentsInChildren<Toggle>();
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        items[i].isOn = false;
                    }
                }
                // Both fields are reset even though this panel only sets the animal.
                selectAnimal = Animal.none;
                SelectColor = ColorType.none;
                oneAnimalMultColorContent.DOScale(Vector3.zero, 0.5f).OnComplete(HideoneAnimalMultColorContent);
            }
        }

        private void HideoneAnimalMultColorContent()
        {
            oneAnimalMultColorContent.gameObject.SetActive(false);
        }

        void CheckOneAnimalMultColorResult()
        {
            // Last toggle that is on wins, and its item's animal becomes selectAnimal. The color
            // on that item is ignored.
            Toggle[] items = oneAnimalMultColorContent.GetComponentsInChildren<Toggle>();
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].isOn)
                    {
                        SelectResultItem item = items[i].GetComponent<SelectResultItem>();
                        if (item != null)
                        {
                            selectAnimal = item.animal;
                            Debug.Log("selectAnimal:" + selectAnimal);
                        }
                        else
                        {
                            Debug.LogError(items[i].gameObject.name + " do not contains SelectResultItem compent!");
                        }
                    }
                }
            }
        }

        void SelectMultAnimalOneColor(bool State)
        {
            if (State)
            {
                // Same pattern again; this panel's selection is one color in SelectColor.
                CurrentSelectType = GameType.GS_CHILD_BIG_FOUR;

                if (!MultAnimalOneColorContent.gameObject.activeSelf)
                {
                    MultAnimalOneColorContent.gameObject.SetActive(true);
                }
                MultAnimalOneColorContent.DOScale(Vector3.one, 0.5f);
            }
            else
            {
                Toggle[] items = MultAnimalOneColorContent.GetComponentsInChildren<Toggle>();
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        items[i].isOn = false;
                    }
                }
                // Clears the animal as well, so switching away from either single-pick panel
                // leaves no stale animal or color.
                SelectColor = ColorType.none;
                selectAnimal = Animal.none;
                MultAnimalOneColorContent.DOScale(Vector3.zero, 0.5f).OnComplete(HideMultAnimalOneColorContent);
            }

        }

        void CheckMultAnimalOneColorResult()
        {
            // Last toggle that is on wins, and only its colortype is kept.
            Toggle[] items = MultAnimalOneColorContent.GetComponentsInChildren<Toggle>();
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].isOn)
                    {
                        SelectResultItem item = items[i].GetComponent<SelectResultItem>();
                        if (item != null)
                        {
                            SelectColor = item.colortype;
                            Debug.Log("SelectColor:" + SelectColor);
                        }
                        else
                        {
                            Debug.LogError(items[i].gameObject.name + " do not contains SelectResultItem compent!");
                        }
                    }
                }

            }
        }

        private void HideMultAnimalOneColorContent()
        {
            MultAnimalOneColorContent.gameObject.SetActive(false);
        }

        void SelectMultAnimalMultColor(bool state)
        {
            if (state)
            {
                // Send-lamp mode, where any number of the twelve areas may be picked at once.
                CurrentSelectType = GameType.GS_CHILD_SEND_LAMP;

                if (!MultAnimalMultColorContent.gameObject.activeSelf)
                {
                    MultAnimalMultColorContent.gameObject.SetActive(true);
                }
                MultAnimalMultColorContent.DOScale(Vector3.one, 0.5f);
            }
            else
            {
                Toggle[] items = MultAnimalMultColorContent.GetComponentsInChildren<Toggle>();
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        items[i].isOn = false;
                    }
                }
                // Puts all twelve slots back to 255 so nothing from the hidden panel is sent
                // later.
                for (int i = 0; i < 12; i++)
                {
                    SendArea[i] = 255;
                }
                MultAnimalMultColorContent.DOScale(Vector3.zero, 0.5f).OnComplete(HideMultAnimalMultColorContent);
                return;
            }
           
        }


        void CheckMultAnimalMultColorResult()
        {
            // Unlike the other Check methods, this writes a slot for every toggle, on or off. The
            // whole SendArea array then matches the shown toggles, and ToAreaCode must return 0 to
            // 11 to stay inside the array.
            Toggle[] items = MultAnimalMultColorContent.GetComponentsInChildren<Toggle>();
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    SelectResultItem item = items[i].GetComponent<SelectResultItem>();
                    int code = Toolkit.Instance.ToAreaCode(item.animal, item.colortype);
                    if (items[i].isOn)
                    {
                        SendArea[code] = (byte)code;
                    }
                    else
                    {
                        SendArea[code] = 255;
                    }
                }
            }
        }

        private void HideMultAnimalMultColorContent()
        {
            MultAnimalMultColorContent.gameObject.SetActive(false);
        }

        #endregion


        /// <summary>
        /// Live update from a single toggle. Only a toggle turning on changes anything, and
        /// send-lamp mode has no case here because SelectSendAreaCode handles it.
        /// </summary>
        public void SelectAreaCode(bool state,SelectResultItem item)
        {
            if (state)
            {
                switch (CurrentSelectType)
                {
                    case GameType.GS_CHILD_NORMAL:
                        areaCode = Toolkit.Instance.ToAreaCode(item.animal, item.colortype);
                        Debug.Log("areaCode:" + areaCode);
                        break;
                    case GameType.GS_CHILD_BIG_THREE:
                        selectAnimal = item.animal;
                        Debug.Log("selectAnimal:" + selectAnimal);
                        break;
                    case GameType.GS_CHILD_BIG_FOUR:
                        SelectColor = item.colortype;
                        Debug.Log("SelectColor:" + SelectColor);
                        break;

                }
            }


        }

        public void SelectSendAreaCode(bool state,SelectResultItem item)
        {
            // Toggling on stores the code at its own slot, and toggling off stores 255. For
            // example, code 7 on gives SendArea[7] = 7.
            int temp = Toolkit.Instance.ToAreaCode(item.animal, item.colortype);
            if (state)
            {
                SendArea[temp] = (byte)temp;
            }
            else
            {
                SendArea[temp] = 255;
            }
        }


        public void Submit()
        {
            // Init is called before any field is written, and byChildStep is the numeric value of
            // the GameType enum.
            C_S_SuperControlData data = new C_S_SuperControlData();
            data.Init();
            data.byChildStep = (byte)(CurrentSelectType);
            Debug.Log("CurrentSelectType:" + CurrentSelectType);
            switch (CurrentSelectType)
            {
                case GameType.GS_CHILD_NORMAL:
                    // Each case reads the toggles again before packing, so the packet matches what
                    // is on screen even if a change event was missed.
                    CheckOneAnimalOneColorResult();
                    // With nothing picked, areaCode is -1, and the default unchecked cast turns
                    // that into 255.
                    data.bySelectAnimalOrColor = (byte)this.areaCode;
                    Debug.Log("areaCode:" + areaCode);
                    break;
                case GameType.GS_CHILD_BIG_THREE:
                    CheckOneAnimalMultColorResult();
                    data.bySelectAnimalOrColor = (byte)this.selectAnimal;
                    Debug.Log("animal:" + selectAnimal);
                    break;
                case GameType.GS_CHILD_BIG_FOUR:
                    CheckMultAnimalOneColorResult();
                    data.bySelectAnimalOrColor = (byte)this.SelectColor;
                    Debug.Log("color:" + SelectColor);
                    break;
                case GameType.GS_CHILD_SEND_LAMP:
                    // All twelve slots are copied as they are. A slot equal to its own index is a
                    // picked area and is logged.
                    CheckMultAnimalMultColorResult();
                    for (int i = 0; i < 12; i++)
                    {
                        int temp = SendArea[i];
                        data.byArea[i] = SendArea[i];
                        if (temp == i)
                        {
                            Debug.Log("选择区域:" + i);
                        }
                    }
                    break;
            }
            // One packet type carries every mode, and byChildStep tells which field the server
            // should read.
            GameLogicTable.Instance.SendData(ProtocolDefine.T_C_S_SUPERCONTROL, data);   //选择游戏类型
        }

        public void SaveStoreValue(string text)
        {
            try
            {
                // long.Parse throws on empty text, non-digits and overflow. Any such failure shows
                // a popup and puts the last good value back, so "12a" after 500 leaves the field
                // at "500".
                long value = long.Parse(text);
                this.StoreValue = value;
                Debug.Log("StoreValue:" + StoreValue);
            }
            catch (Exception)
            {
                PopMessageView.Instance.ShowPopMessage("请输入正整数!");
                StoreInput.text = StoreValue.ToString();   
            }
           
        }

        public void SaveDamplingValue(string text)
        {
            try
            {
                // Same rule as the store value, with int range.
                int value = int.Parse(text);
                this.DampingValue = value;
                Debug.Log("DampingValue:" + DampingValue);
            }
            catch (Exception)
            {
               
                PopMessageView.Instance.ShowPopMessage("请输入正整数!");
                DampingInput.text = DampingValue.ToString();
            }
            
        }

        public void UpdateStore()
        {
            // Sends the last parsed pair, which may differ from the input text if the latest edit
            // failed to parse.
            Debug.Log("设置库存 StoreValue:" + StoreValue + ",DampingValue:" + DampingValue);
            C_S_Jackpots data = new C_S_Jackpots();
            data.i64Jackpots = StoreValue;
            data.iAttenuation = DampingValue;
            GameLogicTable.Instance.SendData(ProtocolDefine.C_S_SET_JACKPOTS, data);
        }

        public void SetStore()
        {
            // Copies the server's values into the inputs. StoreValue and DampingValue here are not
            // touched until the inputs are parsed again.
            StoreInput.text = ReceiveData.Instance.StoreValue.ToString();
            DampingInput.text = ReceiveData.Instance.DampingValue.ToString();
        }

        public void UpdateSelectModel(int index)
        {
            string name = SelectUserList.options[index].text;
            Debug.Log("选择超端模式:" + name);
            // The mode is chosen from the option text, not the index. Any text other than the
            // three fixed entries is treated as a nickname and looked up to a seat.
            switch (name)
            {
                case "全部用户":
                    selectModel = 2;
                    break;
                case "真实用户":
                    selectModel = 1;
                    break;
                case "虚拟用户":
                    selectModel = 0;
                    break;
                default:
                    UserDeskStation = GameLogicTable.Instance.GetLogicSeatByNickName(name);
                    selectModel = 3;
                    break;
            }
            DoSelectModel();
        }
        /// <summary>
        /// 设置超端模式
        /// </summary>
        private void DoSelectModel()
        {
            C_S_SuperGetAllUserMoney data = new C_S_SuperGetAllUserMoney();
            data.byGetMode = selectModel;
            // The seat is packed only in single-player mode. In the other modes byDeskStation
            // keeps the value a new packet starts with.
            if (selectModel == 3)
            {
                data.byDeskStation = (byte)(UserDeskStation);
            }
            GameLogicTable.Instance.SendData(ProtocolDefine.C_S_GET_USER_BET_MONEY, data);
        }

        public void UpdateAllInfo()
        {
            C_S_GetAllInfor data = new C_S_GetAllInfor();
            data.byGetMode = selectModel;
            // 1 here and 0 in Close form an open and close pair, both sent with the current
            // selectModel.
            data.bOpenSuperFlag = 1;
            GameLogicTable.Instance.SendData(ProtocolDefine.C_S_GET_ALL_INFOR, data);
        }

        public void UpdateSetAllInfo()
        {
            // Refreshes the inputs and the bet labels together from ReceiveData.Instance.
            SetStore();

            UpdateOtherBet();
        }

        #region 刷新下注值
        public void UpdateOtherBet()
        {
            // OtherBet must hold at least twelve entries. Indices run rabbit 0 to 2, monkey 3 to
            // 5, panda 6 to 8 and lion 9 to 11, each in red, green, yellow order.
            RedRabbitOtherBetLable.text = ReceiveData.Instance.OtherBet[0].ToString();
            GreenRabbitOtherBetLable.text = ReceiveData.Instance.OtherBet[1].ToString();
            YellowRabbitOtherBetLable.text = ReceiveData.Instance.OtherBet[2].ToString();

            RedMonkeyOtherBetLable.text = ReceiveData.Instance.OtherBet[3].ToString();
            GreenMonkeyOtherBetLable.text = ReceiveData.Instance.OtherBet[4].ToString();
            YellowMonkeyOtherBetLable.text = ReceiveData.Instance.OtherBet[5].ToString();

            RedPandaOtherBetLable.text = ReceiveData.Instance.OtherBet[6].ToString();
            GreenPandaOtherBetLable.text = ReceiveData.Instance.OtherBet[7].ToString();
            YellowPandaOtherBetLable.text = ReceiveData.Instance.OtherBet[8].ToString();

            RedLionOtherBetLable.text = ReceiveData.Instance.OtherBet[9].ToString();
            GreenLionOtherBetLable.text = ReceiveData.Instance.OtherBet[10].ToString();
            YellowLionOtherBetLable.text = ReceiveData.Instance.OtherBet[11].ToString();
        }
        #endregion
        public void Close()
        {
            // The object is turned off only when the shrink ends, which fires OnDisable and stops
            // the refresh poll.
            transform.DOScale(Vector3.zero, 0.5f).OnComplete(() => {
                gameObject.SetActive(false);
            });
            // The close request goes out at once, without waiting for the tween.
            C_S_GetAllInfor data = new C_S_GetAllInfor();
            data.byGetMode = selectModel;
            data.bOpenSuperFlag = 0;
            GameLogicTable.Instance.SendData(ProtocolDefine.C_S_GET_ALL_INFOR, data);
        }

        public void UnEnable()
        {
            // OnEnable turns the button back on each time the panel opens.
            SureButton.interactable = false;
        }

        public void EnableSureButton()
        {
            SureButton.interactable = true;
        }
    }
}
