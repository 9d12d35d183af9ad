/*
 * Runs an admin panel with three tabbed views: online players, per-player win/lose control
 * entries, and per-player special fish entries, plus stock buttons. OnEnable registers handlers on
 * the shared EventCenter and asks GameLogicTable for data. Each incoming event clones a hidden
 * template row (a *Demo transform) into that template's parent. Command handlers first destroy the
 * affected rows so the reply events rebuild the lists without duplicates. Selection fields link
 * row clicks to the delete commands. OnDisable unregisters the handlers and empties every list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Tools;
using EventHandleModel;

namespace BelveNia
{
    public class SuperPanel : MonoBehaviour
    {
        /// <summary>
        /// User IDs already shown in the online list; UpdateOnLineUser skips any ID found here, so
        /// repeated refreshes add no duplicate rows. It is emptied only in Clear.
        /// </summary>
        private List<int> userID_List = new List<int>();
        public Transform userInfoDemo;


        public Transform winControlDemo;
        public GameObject winPanel;
        public GameObject fishPanel;
        public GameObject otherPanel;
        public Toggle winControlActive;
        public Toggle fishControlActive;
        public Text stockText;
        public Transform specialUserDemo;
        /// <summary>
        /// Fish kinds picked by fishDrop's index in AddFishControlItem; UpdateFishName sets them to
        /// 18 through 21, and until then all four hold 0.
        /// </summary>
        private int[] specialFishKind = new int[4];
        /// <summary>
        /// Special-fish user whose fish are listed, or -1 for none; DelFishControlItem needs both
        /// this and iSelectFishKindID to be set.
        /// </summary>
        private int iSelectUserID = -1;
        private int iSelectFishKindID = -1;
        /// <summary>
        /// Special fish entries per user ID, filled by UpdateSpecialInfo and read by
        /// specialFishListShow. Only the first entry for a user is stored, so the handlers clear it
        /// before each request that refreshes the data.
        /// </summary>
        private Dictionary<int, SpecialFish[]> specialUser = new Dictionary<int, SpecialFish[]>();
        private Transform currentFishControlUserID;
        public Transform fishDemo;
        private Transform currentFishSelect;

        public InputField ID;
        public InputField Score;
        public InputField rate;
        public Dropdown win;
        /// <summary>
        /// User ID of the clicked win-control row; the default 0 means nothing is selected and
        /// makes DelWinControlItem do nothing. It is not reset after a delete.
        /// </summary>
        private int selectWinControlId; 
        private Transform currentWinSelect;

        public Toggle SpecalFishActive;
        public Button fishControlAddBtn;
        public Button fishControlSubBtn;

        public InputField fishID;
        public InputField fishNumber;
        public InputField fishRate;
        public Dropdown fishDrop;
        public Toggle active;
        public Button winControlAddBtn;
        public Button winControlSubBtn;
        void Start()
        {

        }

        /// <summary>
        /// Each handler registered here must be removed with the same delegate in RemoveListener;
        /// OnEnable calls this before requesting data so the replies have a receiver.
        /// </summary>
        private void AddListener()
        {
            //基本信息更新
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UpdateOnLineUserInfo, UpdateOnLineUser, false);

            //特殊鱼名字
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.S_C_FISH_NAME_EVENT, UpdateFishName, false);

            //胜率控制
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT, UpdateWinControl, false);

            //捕鱼3D
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT, UpdateSpecialInfo, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.S_C_SWITCH_INFO_EVENT, UpdateSwitchInfo, false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UpdateStock, UpdateStockShow, false);

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END, UpdateSpecialInfoEnd, false);

        }

        private void RemoveListener()
        {
            // Skips removal when the EventCenter singleton instance is null, for example if it was
            // destroyed before this panel was disabled.
            if (HNBehaviourSingleton<EventCenter>.Instance == null) return;

            //基本信息更新
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UpdateOnLineUserInfo, UpdateOnLineUser);

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.S_C_FISH_NAME_EVENT, UpdateFishName);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT, UpdateWinControl);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT, UpdateSpecialInfo);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.S_C_SWITCH_INFO_EVENT, UpdateSwitchInfo);


            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UpdateStock, UpdateStockShow);

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END, UpdateSpecialInfoEnd);
        }

        private void UpdateStockShow(IEvent e)
        {
            SUB_S_STOCK_OPERATE_resultEvent temp = e as SUB_S_STOCK_OPERATE_resultEvent;
            // Shows the stock score after a label prefix and reveals the text, which OtherControl
            // hides again when that tab is opened.
            stockText.text = "当前库存：" + temp.data.stock_score.ToString();
            if (stockText.gameObject.active == false)
                stockText.gameObject.SetActive(true);

        }

        private void UpdateFishName(IEvent e)
        {
            S_C_FISH_NAME_EVENT t = e as S_C_FISH_NAME_EVENT;

            // Kinds are 18 + index: fishDrop index 0 maps to kind 18, index 3 to kind 21.
            for (int i = 0; i < 4; i++)
            {
                specialFishKind[i] = 18 + i;
            }
        }

        private void UpdateSwitchInfo(IEvent e)
        {
            S_C_SWITCH_INFO_EVENT t = e as S_C_SWITCH_INFO_EVENT;
            // A nonzero switch value unlocks the matching buttons and inputs and ticks its toggle;
            // zero locks them and unticks it.
            if (t.data.control_switch_ != 0)
                EnableWinControlBtn();
            else
                IsEnableWinControlBtn();

            if (t.data.special_switch_ != 0)
                EnableFishControlBtn();
            else
                IsEnableFishControlBtn();

            winControlActive.isOn = t.data.control_switch_ == 0 ? false : true;
            fishControlActive.isOn = t.data.special_switch_ == 0 ? false : true;
        }

        private void UpdateOnLineUser(IEvent e)
        {
            S_C_ON_LINE_UserEvent t = e as S_C_ON_LINE_UserEvent;


            // A user already listed keeps the row built from their first event; later desk or
            // money values are not shown.
            if (userID_List.Contains(t.data.userID))
            {
                return;
            }

            string name = HNNetToolKit.Instance.SbyteArrayToString(t.data.nickName);

            // The cloned template gets its child texts id, name, desk and money filled; assigning
            // transform.parent keeps the world position, so localScale is reset to one to undo any
            // scaling from reparenting.
            GameObject userinfo = Instantiate(userInfoDemo.gameObject) as GameObject;
            userinfo.transform.Find("id").GetComponent<Text>().text = t.data.userID + "";
            userinfo.transform.Find("name").GetComponent<Text>().text = name;
            userinfo.transform.Find("desk").GetComponent<Text>().text = t.data.deskNo + "";
            userinfo.transform.Find("money").GetComponent<Text>().text = t.data.i64UserMoney + "";
            userinfo.transform.parent = userInfoDemo.parent;
            userinfo.transform.localScale = Vector3.one;
            userinfo.SetActive(true);

            userID_List.Add(t.data.userID);
        }

        private void UpdateWinControl(IEvent e)
        {
            S_C_UPDATE_CONTROL_INFO_EVENT t = e as S_C_UPDATE_CONTROL_INFO_EVENT;

            // A user_id_ of 0 produces no row.
            if (t.data.user_id_ == 0)
            {
                return;
            }

            // Rows are appended with no duplicate check, so callers destroy existing rows with
            // ClearWinControlData before requesting new data.
            GameObject userinfo = Instantiate(winControlDemo.gameObject) as GameObject;
            userinfo.transform.Find("id").GetComponent<Text>().text = t.data.user_id_ + "";
            userinfo.transform.Find("score").GetComponent<Text>().text = t.data.limit_score_ + "";
            userinfo.transform.Find("rate").GetComponent<Text>().text = t.data.catch_rate_ + "";
            string win = "赢";
            // win_or_lose_ 0 is shown as lose, any other value as win.
            if (t.data.win_or_lose_ == 0) win = "输";
            userinfo.transform.Find("win").GetComponent<Text>().text = win;
            userinfo.transform.parent = winControlDemo.parent;
            userinfo.transform.localScale = Vector3.one;
            userinfo.SetActive(true);
        }

        private void UpdateSpecialInfo(IEvent e)
        {
            S_C_UPDATE_SPECIAL_INFO_SIG_EVENT t = e as S_C_UPDATE_SPECIAL_INFO_SIG_EVENT;

            // The entry is stored before the user_id_ 0 check, so an event for user 0 still gets a
            // dictionary entry but no row.
            if (!specialUser.ContainsKey(t.data.user_id_))
            {
                specialUser.Add(t.data.user_id_, t.data.special_infos_);

            }
            if (t.data.user_id_ == 0)
            {
                return;
            }
            // The selected user appearing in this batch marks the selection as still valid for
            // UpdateSpecialInfoEnd.
            if (t.data.user_id_ == iSelectUserID)
                iSuserIDdel = false;
            GameObject userinfo = Instantiate(specialUserDemo.gameObject) as GameObject;
            userinfo.transform.Find("id").GetComponent<Text>().text = t.data.user_id_ + "";
            userinfo.transform.parent = specialUserDemo.parent;
            userinfo.transform.localScale = Vector3.one;
            userinfo.SetActive(true);
        }
        /// <summary>
        /// Stays true until the selected user appears in the current batch; UpdateSpecialInfoEnd
        /// reads it, then resets it to true for the next batch.
        /// </summary>
        private bool iSuserIDdel = true;
        private void UpdateSpecialInfoEnd(IEvent e)
        {

            // If the selected user was absent from this batch the selection is dropped; otherwise
            // that user's fish rows are rebuilt from the fresh dictionary entry. The fish kind
            // selection is reset in both cases.
            if (iSuserIDdel)
            {
                iSelectUserID = -1;
            }
            else
            {
                ClearFish();
                specialFishListShow(iSelectUserID.ToString());
            }
            iSuserIDdel = true;
            iSelectFishKindID = -1;
        }
        /// <summary>
        /// t is a child of a special-user row; the user ID comes from the row's "id" text, and the
        /// fish list is replaced with that user's entries.
        /// </summary>
        public void FindUserFish(Transform t)
        {
            ClearFish();
            iSelectFishKindID = -1;
            currentFishControlUserID = t;
            string id = t.parent.Find("id").GetComponent<Text>().text;
            iSelectUserID = int.Parse(id);
            specialFishListShow(id);
        }

        private void specialFishListShow(string id)
        {
            // Throws KeyNotFoundException if the ID has no dictionary entry, and int.Parse throws
            // on non-numeric text.
            SpecialFish[] temp = specialUser[int.Parse(id)];

            foreach (var v in temp)
            {
                GameObject userinfo = Instantiate(fishDemo.gameObject) as GameObject;
                userinfo.transform.Find("rate").GetComponent<Text>().text = v.catch_rate_ + "";
                userinfo.transform.Find("type").GetComponent<Text>().text = v.fish_kind_ + "";
                userinfo.transform.Find("num").GetComponent<Text>().text = v.left_num_ + "";
                userinfo.transform.parent = fishDemo.parent;
                userinfo.transform.localScale = Vector3.one;
                userinfo.SetActive(true);
            }
        }

        public void FindFishKind(Transform t)
        {
            // The bool cast uses Unity's object check, which is false for null or a destroyed
            // object, so a highlight destroyed with its row is skipped.
            if ((bool)currentFishSelect)
            {
                currentFishSelect.gameObject.SetActive(false);
            }
            // t is the highlight inside a fish row: the previous highlight is hidden, this one
            // shown, and the fish kind is read from the row's "type" text.
            currentFishSelect = t;
            currentFishSelect.gameObject.SetActive(true);

            string id = t.parent.Find("type").GetComponent<Text>().text;
            iSelectFishKindID = int.Parse(id);
        }
        public void LookUpStock()
        {
            // The three stock buttons differ only in operate_code: 0 for LookUpStock, 1 for
            // DelStock, 2 for AddStock. UpdateStockShow displays events arriving on
            // DataEventID.UpdateStock.
            CMD_C_StockOperate temp = new CMD_C_StockOperate();
            temp.operate_code = 0;
            GameLogicTable.Instance.UpdateStock(temp);
        }
        public void AddStock()
        {
            CMD_C_StockOperate temp = new CMD_C_StockOperate();
            temp.operate_code = 2;
            GameLogicTable.Instance.UpdateStock(temp);
        }
        public void DelStock()
        {
            CMD_C_StockOperate temp = new CMD_C_StockOperate();
            temp.operate_code = 1;
            GameLogicTable.Instance.UpdateStock(temp);
        }
        void OnEnable()
        {
            AddListener();
            // Requests all panel data once the listeners exist; replies fill the lists through the
            // handlers.
            GameLogicTable.Instance.UpdateSuperInfo();
        }

        void OnDisable()
        {
            Debug.LogError("dis");
            // Clear also unregisters the handlers, so Close or any other deactivation leaves no
            // listeners behind.
            Clear();
        }
        #region 赢控制
        public void AddWinControl()
        {
            // All three inputs must be filled; int.Parse still throws FormatException or
            // OverflowException on non-numeric or out-of-range text.
            if (rate.text == null || rate.text == string.Empty)
                return;
            if (Score.text == null || Score.text == string.Empty)
                return;
            if (ID.text == null || ID.text == string.Empty)
                return;
            // Existing rows are destroyed before sending because UpdateWinControl appends without
            // deduplication.
            ClearWinControlData();
            ControlInfo temp = new ControlInfo();
            temp.catch_rate_ = int.Parse(rate.text);
            temp.limit_score_ = int.Parse(Score.text);
            temp.user_id_ = int.Parse(ID.text);
            // The dropdown index becomes win_or_lose_; index 0 is displayed as lose by
            // UpdateWinControl.
            temp.win_or_lose_ = (byte)win.value;
            GameLogicTable.Instance.AddControlInfo(temp);

        }

        public void DelWinControlItem()
        {
            if (selectWinControlId == 0)
                return;
            ClearWinControlData();
            C_S_DELETE_CONTROL_INFO temp = new C_S_DELETE_CONTROL_INFO();
            temp.user_id_ = selectWinControlId;
            GameLogicTable.Instance.DeleteControlInfo(temp);
        }
        public void SelectWinControlItem(Transform t)
        {
            // Hides the previous highlight, shows this one, and reads the user ID from the row's
            // "id" text.
            if ((bool)currentWinSelect)
            {
                currentWinSelect.gameObject.SetActive(false);
            }
            currentWinSelect = t;
            currentWinSelect.gameObject.SetActive(true);

            string id = t.parent.Find("id").GetComponent<Text>().text;
            selectWinControlId = int.Parse(id);
        }
        #endregion

        #region  捕鱼3D

        public void EnablefishControl()
        {
            // Sends 1 or 0 from the toggle, destroys win-control, special-user and fish rows,
            // clears the dictionary, then requests all data again. Online user rows stay, and
            // userID_List keeps them from being duplicated.
            if (SpecalFishActive.isOn)
                GameLogicTable.Instance.SwitchSpecial(1);
            else
                GameLogicTable.Instance.SwitchSpecial(0);
            ClearWinControlData();
            ClearSpecialUser();
            ClearFish();
            specialUser.Clear();
            GameLogicTable.Instance.UpdateSuperInfo();
        }
        public void AddFishControlItem()
        {
            if (fishRate.text == null || fishRate.text == string.Empty)
                return;
            if (fishNumber.text == null || fishNumber.text == string.Empty)
                return;
            if (fishID.text == null || fishID.text == string.Empty)
                return;
            // Clearing rows and dictionary first lets the next special info batch rebuild them,
            // since UpdateSpecialInfo keeps only the first entry per user.
            ClearSpecialUser();
            ClearFish();
            specialUser.Clear();
            C_S_ADD_SPECIAL temp = new C_S_ADD_SPECIAL();
            temp.catch_rate_ = int.Parse(fishRate.text);
            temp.user_id_ = int.Parse(fishID.text);
            temp.left_num_ = int.Parse(fishNumber.text);
            // fishDrop.value indexes the four-element specialFishKind, e.g. index 2 sends kind 20
            // once UpdateFishName has run; the kind is narrowed to a byte.
            temp.fish_kind_ = (byte)specialFishKind[fishDrop.value];
            GameLogicTable.Instance.AddSpecial(temp);
            //指定捕鱼，添加，按玩家id
        }
        public void DelFishControlItem()
        {
            C_S_DELETE_SPECIAL temp = new C_S_DELETE_SPECIAL();
            // Runs only when both a user and a fish kind are selected.
            if (iSelectFishKindID != -1 && iSelectUserID != -1)
            {
                ClearSpecialUser();
                ClearFish();
                specialUser.Clear();
                temp.fish_kind_ = iSelectFishKindID;
                temp.user_id_ = iSelectUserID;
                GameLogicTable.Instance.DeleteSpecial(temp);
                // Set so the end-of-batch handler drops the selection unless the user reappears in
                // the reply.
                iSuserIDdel = true;
            }
        }

        /// <summary>
        /// UpdateSwitchInfo calls this or IsEnableFishControlBtn depending on special_switch_.
        /// </summary>
        public void EnableFishControlBtn()
        {
            fishControlAddBtn.interactable = true;
            fishControlSubBtn.interactable = true;

            fishID.interactable = true;
            fishNumber.interactable = true;
            fishRate.interactable = true;
            fishDrop.interactable = true;
        }
        public void IsEnableFishControlBtn()
        {
            fishControlAddBtn.interactable = false;
            fishControlSubBtn.interactable = false;

            fishID.interactable = false;
            fishNumber.interactable = false;
            fishRate.interactable = false;
            fishDrop.interactable = false;
        }


        public void EnableWinControl()
        {
            // Same refresh sequence as EnablefishControl, driven by the active toggle and
            // SwitchControl.
            if (active.isOn)
                GameLogicTable.Instance.SwitchControl(1);
            else
                GameLogicTable.Instance.SwitchControl(0);
            ClearWinControlData();
            ClearSpecialUser();
            ClearFish();
            specialUser.Clear();
            GameLogicTable.Instance.UpdateSuperInfo();

        }

        /// <summary>
        /// UpdateSwitchInfo calls this or IsEnableWinControlBtn depending on control_switch_.
        /// </summary>
        public void EnableWinControlBtn()
        {
            winControlAddBtn.interactable = true;
            winControlSubBtn.interactable = true;

            ID.interactable = true;
            Score.interactable = true;
            rate.interactable = true;
            win.interactable = true;
        }
        public void IsEnableWinControlBtn()
        {
            winControlAddBtn.interactable = false;
            winControlSubBtn.interactable = false;

            ID.interactable = false;
            Score.interactable = false;
            rate.interactable = false;
            win.interactable = false;
        }
        #endregion

        /// <summary>
        /// Each tab method shows exactly one of the three panels.
        /// </summary>
        public void FishControl()
        {
            fishPanel.SetActive(true);
            winPanel.SetActive(false);
            otherPanel.SetActive(false);
        }
        public void WinControl()
        {
            fishPanel.SetActive(false);
            winPanel.SetActive(true);
            otherPanel.SetActive(false);
        }
        public void OtherControl()
        {
            fishPanel.SetActive(false);
            winPanel.SetActive(false);
            otherPanel.SetActive(true);
            // Hides the stock text so it appears again only after a new stock event.
            if (stockText.gameObject.active == true)
                stockText.gameObject.SetActive(false);
        }
        private void ClearWinControlData()
        {
            // Every child except the template is destroyed; Destroy takes effect at the end of the
            // frame, so iterating the children is not disturbed.
            foreach (Transform child in winControlDemo.parent)
            {
                if (child == winControlDemo)
                    continue;
                Destroy(child.gameObject);
            }
        }

        private void ClearSpecialUser()
        {
            foreach (Transform child in specialUserDemo.parent)
            {
                if (child == specialUserDemo)
                    continue;
                Destroy(child.gameObject);
            }
        }
        private void ClearFish()
        {
            foreach (Transform child in fishDemo.parent)
            {
                if (child == fishDemo)
                    continue;
                Destroy(child.gameObject);
            }
        }
        /// <summary>
        /// The online player, win control, special user and fish lists are emptied here.
        /// </summary>
        private void Clear()
        {

            RemoveListener();
            // Online user rows are cleared only here, together with userID_List, so a reopened
            // panel starts empty.
            foreach (Transform child in userInfoDemo.parent)
            {
                if (child == userInfoDemo)
                    continue;
                Destroy(child.gameObject);
            }
            ClearWinControlData();
            ClearSpecialUser();
            ClearFish();
            specialUser.Clear();
            userID_List.Clear();
        }

        public void Close()
        {
            // Deactivating triggers OnDisable, which runs Clear.
            gameObject.SetActive(false);
        }
    }
}
