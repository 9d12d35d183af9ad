/*
 * Runs an operator panel with three tabs: win/loss control entries per user, special-fish catch
 * settings per user, and stock operations. On enable it subscribes to server events, clears its
 * generated rows and requests fresh data. Each reply event clones a hidden template row
 * (userInfoDemo, winControlDemo, specialUserDemo, fishDemo) under that template's parent. Button
 * handlers check the input fields, clear the affected rows and send add, delete or switch
 * requests; rows come back only through later events. Each user's special-fish array is cached in
 * specialUser, while iSelectUserID, iSelectFishKindID and iSuserIDdel carry the selection across a
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Tools;
using UnityEngine.UI;
using EventHandleModel;
using DG.Tweening;


namespace WuKongWithSeaEx
{
    public class SuperPanel : MonoBehaviour
    {
        /// <summary>
        /// Hidden template for an online-user row. Clones go under its parent, and clearing skips
        /// the template itself.
        /// </summary>
        public Transform userInfoDemo = null;


        /// <summary>
        /// Template for a win-control row, used the same way as userInfoDemo.
        /// </summary>
        public Transform winControlDemo = null;
        public GameObject winPanel = null;
        public GameObject fishPanel = null;
        public GameObject otherPanel = null;
        public UnityEngine.UI.Toggle winControlActive = null;
        public UnityEngine.UI.Toggle fishControlActive = null;
        public UnityEngine.UI.Text stockText = null;
        /// <summary>
        /// Template for a user row in the special-fish tab. Its clones are created by
        /// UpdateSpecialInfo.
        /// </summary>
        public Transform specialUserDemo = null;
        /// <summary>
        /// The button transform last passed to FindUserFish.
        /// </summary>
        private Transform currentFishControlUserID = null;
        /// <summary>
        /// Template for one special-fish entry of the selected user, cloned by specialFishListShow.
        /// </summary>
        public Transform fishDemo = null;
        /// <summary>
        /// Highlight object of the chosen fish row. FindFishKind hides the previous one before
        /// showing the new one.
        /// </summary>
        private Transform currentFishSelect = null;
        public UnityEngine.UI.InputField ID = null;
        public UnityEngine.UI.InputField Score = null;
        public UnityEngine.UI.InputField rate = null;

        public Dropdown win = null;

        /// <summary>
        /// User IDs already shown in the online list, so repeat events are skipped. Clear empties
        /// it.
        /// </summary>
        private List<int> userID_List = new List<int>();
        //特殊鱼种
        private int[] specialFishKind = new int[4]{0,0,0,0};

        /// <summary>
        /// User ID of the selected win-control row; 0 means none is selected.
        /// </summary>
        private int selectWinControlId = 0;
        /// <summary>
        /// Highlight object of the chosen win-control row.
        /// </summary>
        private Transform currentWinSelect = null;

        //特殊鱼种开关
        public Toggle SpecalFishActive = null;
        //特殊鱼种控制按钮
        public Button fishControlAddBtn = null;
        public Button fishControlSubBtn = null;
        public InputField fishID = null;
        public InputField fishNumber = null;
        public InputField fishRate = null;
        public Dropdown fishDrop = null;
        /// <summary>
        /// Selected user in the special-fish tab, or -1 when none. UpdateSpecialInfoEnd keeps or
        /// resets it after each refresh.
        /// </summary>
        private int iSelectUserID = -1;
        /// <summary>
        /// Selected fish kind, or -1 when none. It is reset on every refresh and whenever the user
        /// changes.
        /// </summary>
        private int iSelectFishKindID = -1;
        //库存开关
        public Toggle active = null;
        //赢分控制按钮
        public Button winControlAddBtn = null;
        public Button winControlSubBtn = null;
        //在线用户数据
        private Dictionary<int, SpecialFish[]> specialUser
            = new Dictionary<int, SpecialFish[]>();

        /// <summary>
        /// Stays true unless the latest special-info refresh contained the selected user.
        /// UpdateSpecialInfoEnd reads it to keep or drop the selection.
        /// </summary>
        private bool iSuserIDdel = true;

        void Start()
        {
        }

        /// <summary>
        /// Subscribes the seven reply handlers. OnEnable calls this, and OnDisable undoes it
        /// through Clear, so handlers are attached only while the panel is active.
        /// </summary>
        private void AddListener()
        {
            EventCenter.Instance.AddEventListener(DataEventID.UpdateOnLineUserInfo, UpdateOnLineUser);
            EventCenter.Instance.AddEventListener(DataEventID.S_C_FISH_NAME_EVENT, UpdateFishName);
            EventCenter.Instance.AddEventListener(DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT, UpdateWinControl);
            EventCenter.Instance.AddEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT, UpdateSpecialInfo);
            EventCenter.Instance.AddEventListener(DataEventID.S_C_SWITCH_INFO_EVENT, UpdateSwitchInfo);
            EventCenter.Instance.AddEventListener(DataEventID.UpdateStock, UpdateStockShow);
            EventCenter.Instance.AddEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END, UpdateSpecialInfoEnd);
        }

        private void RemoveListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            EventCenter.Instance.RemoveEventListener(DataEventID.UpdateOnLineUserInfo, UpdateOnLineUser);
            EventCenter.Instance.RemoveEventListener(DataEventID.S_C_FISH_NAME_EVENT, UpdateFishName);
            EventCenter.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT, UpdateWinControl);
            EventCenter.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT, UpdateSpecialInfo);
            EventCenter.Instance.RemoveEventListener(DataEventID.S_C_SWITCH_INFO_EVENT, UpdateSwitchInfo);
            EventCenter.Instance.RemoveEventListener(DataEventID.UpdateStock, UpdateStockShow);
            EventCenter.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END, UpdateSpecialInfoEnd);
        }

        /// <summary>
        /// Shows the stock value from a stock-operation reply and reveals the text, which
        /// OtherControl hides again.
        /// </summary>
        private void UpdateStockShow(IEvent e)
        {
            SUB_S_STOCK_OPERATE_resultEvent Evt = e as SUB_S_STOCK_OPERATE_resultEvent;
            stockText.text = "当前库存：" + Evt.data.stock_score.ToString() + "";
            if (!stockText.gameObject.active)
            {
               stockText.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Sets the four selectable kinds to 18, 19, 20 and 21 regardless of the event's content.
        /// AddFishControlItem indexes this array with fishDrop.value, so the dropdown can offer at
        /// most four options.
        /// </summary>
        private void UpdateFishName(IEvent e)
        {
            S_C_FISH_NAME_EVENT Evt = e as S_C_FISH_NAME_EVENT;
            for (int i = 0; i < 4; i++)
            {
                specialFishKind[i] = (18 + i);
            }
        }

        private void UpdateSwitchInfo(IEvent e)
        {
            S_C_SWITCH_INFO_EVENT Evt = e as S_C_SWITCH_INFO_EVENT;
            // A nonzero switch enables its input group and turns its toggle on. Zero disables the
            // group and turns the toggle off.
            if (Evt.data.control_switch_ != 0)
            {
                EnableWinControlBtn();
            }
            else
            {             
                IsEnableWinControlBtn();
            }
            if (Evt.data.special_switch_ != 0)
            {
                EnableFishControlBtn();
            }
            else
            {
                IsEnableFishControlBtn();
            }
            
            winControlActive.isOn = Evt.data.control_switch_ == 0 ? false : true;
            fishControlActive.isOn = Evt.data.special_switch_ == 0 ? false : true;
        }

        /// <summary>
        /// Adds one row per online user. A repeated userID is ignored until Clear empties
        /// userID_List.
        /// </summary>
        private void UpdateOnLineUser(IEvent e)
        {
            S_C_ON_LINE_UserEvent Evt = e as S_C_ON_LINE_UserEvent;
            if (userID_List.Contains(Evt.data.userID))
            {
                return;
            }
            // The nickname arrives as a signed byte array and is converted to text before display.
            string tempStr = HNNetToolKit.Instance.SbyteArrayToString(Evt.data.nickName);
            GameObject towItem = GameObject.Instantiate(userInfoDemo.gameObject) as GameObject;
            towItem.transform.Find("id").GetComponent<Text>().text = Evt.data.userID + "";
            towItem.transform.Find("name").GetComponent<Text>().text = tempStr;
            towItem.transform.Find("desk").GetComponent<Text>().text = Evt.data.deskNo + "";
            towItem.transform.Find("money").GetComponent<Text>().text = Evt.data.i64UserMoney + "";
            // Assigning parent directly keeps the world transform, so the scale is reset to one
            // afterwards to match the layout.
            towItem.transform.parent = userInfoDemo.parent;
            towItem.transform.localScale = Vector3.one;
            towItem.SetActive(true);
            userID_List.Add(Evt.data.userID);
        }

        private void UpdateWinControl(IEvent e)
        {
            S_C_UPDATE_CONTROL_INFO_EVENT Evt = e as S_C_UPDATE_CONTROL_INFO_EVENT;
            if (Evt.data.user_id_ == 0)
            {
                return;
            }
            GameObject towItem = GameObject.Instantiate(winControlDemo.gameObject) as GameObject;
            towItem.transform.Find("id").GetComponent<Text>().text = Evt.data.user_id_ + "";
            towItem.transform.Find("score").GetComponent<Text>().text = Evt.data.limit_score_ + "";
            towItem.transform.Find("rate").GetComponent<Text>().text = Evt.data.catch_rate_ + "";
            string winStr = "赢";
            // A win_or_lose_ of 0 shows 输; any other value shows 赢. It is the same byte that
            // AddWinControl takes from the win dropdown's index.
            if (Evt.data.win_or_lose_ == 0)
            {
                winStr = "输";
            }
            towItem.transform.Find("win").GetComponent<Text>().text = winStr;
            towItem.transform.parent = winControlDemo.parent;
            towItem.transform.localScale = Vector3.one;
            towItem.SetActive(true);
        }

        /// <summary>
        /// Caches the special-fish array of each user the first time it appears and adds a row for
        /// that user. Because the cache is emptied before each refresh, a second event for the same
        /// user in one refresh keeps the first array.
        /// </summary>
        private void UpdateSpecialInfo(IEvent e)
        {
            S_C_UPDATE_SPECIAL_INFO_SIG_EVENT Evt = e as S_C_UPDATE_SPECIAL_INFO_SIG_EVENT;
            if (!specialUser.ContainsKey(Evt.data.user_id_))
            {
                specialUser.Add(Evt.data.user_id_, Evt.data.special_infos_);
            }
            // User 0 is still cached above but gets no row.
            if (Evt.data.user_id_ == 0)
            {
                return;
            }
            // Finding the selected user in this refresh marks it as still present for
            // UpdateSpecialInfoEnd.
            if (Evt.data.user_id_ == iSelectUserID)
            {
                iSuserIDdel = false;
            }
            GameObject towItem = GameObject.Instantiate(specialUserDemo.gameObject) as GameObject;
            towItem.transform.Find("id").GetComponent<Text>().text = Evt.data.user_id_ + "";
            towItem.transform.parent = specialUserDemo.parent;
            towItem.transform.localScale = Vector3.one;
            towItem.SetActive(true);
        }

        /// <summary>
        /// Runs after the last special-info event. A selected user missing from the refresh is
        /// deselected; otherwise its fish list is rebuilt from the new cache. The fish-kind
        /// selection is reset in both cases.
        /// </summary>
        private void UpdateSpecialInfoEnd(IEvent e)
        {
            if (iSuserIDdel)
            {
                iSelectUserID = -1;
            }
            else
            {
                specialFishListShow(iSelectUserID.ToString());
            }
            iSelectFishKindID = -1;
        }

        /// <summary>
        /// Click handler on a user row. It reads the ID from the sibling id text, clears the fish
        /// rows and lists that user's cached entries. int.Parse throws FormatException if the text
        /// is not an integer.
        /// </summary>
        public void FindUserFish(Transform t)
        {
            ClearFish();
            iSelectFishKindID = -1;
            currentFishControlUserID = t;
            string userIDStr = t.parent.Find("id").GetComponent<Text>().text;
            iSelectUserID = int.Parse(userIDStr);
            specialFishListShow(userIDStr);
        }

        //显示界面处理
        private void specialFishListShow(string id)
        {
            // Throws KeyNotFoundException when the ID is not in the cache, for example after the
            // cache was cleared and before the user's refresh event arrives.
            SpecialFish[] info = specialUser[int.Parse(id)];//查扎
            
            foreach (var item in info)
            {
                GameObject towItem = GameObject.Instantiate(fishDemo.gameObject) as GameObject;
                towItem.transform.Find("rate").GetComponent<Text>().text = item.catch_rate_ + "";
                towItem.transform.Find("type").GetComponent<Text>().text = item.fish_kind_ + "";
                towItem.transform.Find("num").GetComponent<Text>().text = item.left_num_ + "";
                towItem.transform.parent = fishDemo.parent;
                towItem.transform.localScale = Vector3.one;
                towItem.SetActive(true);
            }
        }
        /// <summary>
        /// Click handler on a fish row. It moves the highlight to t and takes the kind from the
        /// sibling type text, which specialFishListShow filled with fish_kind_.
        /// </summary>
        public void FindFishKind(Transform t)
        {
            if (currentFishSelect)
            {
                currentFishSelect.gameObject.SetActive(false);
            }
            currentFishSelect = t;
            currentFishSelect.gameObject.SetActive(true);
            string fishKind = t.parent.Find("type").GetComponent<Text>().text;
            iSelectFishKindID = int.Parse(fishKind);
        }

        //查询库存
        public void LookUpStock()
        {
            // The stock operation codes used here are 0 to query, 1 to remove and 2 to add. The
            // reply is shown by UpdateStockShow.
            CMD_C_StockOperate cmd = new CMD_C_StockOperate();
            cmd.operate_code = 0;// operateType_look;
            GameLogicTable.Instance.UpdateStock(cmd);
        }
        //加库存
        public void AddStock()
        {
            CMD_C_StockOperate cmd = new CMD_C_StockOperate();
            cmd.operate_code = 2;// operateType_add;
            GameLogicTable.Instance.UpdateStock(cmd);
        }
        //减库存
        public void DelStock()
        {
            CMD_C_StockOperate cmd = new CMD_C_StockOperate();
            cmd.operate_code = 1;// operateType_del;
            GameLogicTable.Instance.UpdateStock(cmd);
        }

        /// <summary>
        /// Listeners are attached before the request so that its replies are caught, and old detail
        /// rows are removed before new ones arrive.
        /// </summary>
        void OnEnable()
        {
            AddListener();
            UpdateClearItme();
            GameLogicTable.Instance.UpdateSuperInfo();
        }

        /// <summary>
        /// Unsubscribes, removes the user and win-control rows, and forgets seen user IDs, so the
        /// next enable lists every user again.
        /// </summary>
        void OnDisable()
        {
            UnityEngine.Debug.LogError("dis");
            Clear();
        }

        //添加赢分控制
        public void AddWinControl()
        {
            // All three fields must be non-empty or nothing is sent. Later, int.Parse throws
            // FormatException on non-integer text.
            if (rate.text == null || rate.text == "")
            {
                return;
            }
            if (Score.text == null || Score.text == "")
            {
                return;
            }
            if (ID.text == null || ID.text == "")
            {
                return;
            }
            // The rows are dropped before the request and are refilled only by later
            // S_C_UPDATE_CONTROL_INFO_EVENT events.
            ClearWinControlData();
            ControlInfo info = new ControlInfo();
            info.catch_rate_ = int.Parse(rate.text);
            info.limit_score_ = int.Parse(Score.text);
            info.user_id_ = int.Parse(ID.text);
            // The dropdown index is sent as win_or_lose_, so index 0 later shows as 输 in
            // UpdateWinControl.
            info.win_or_lose_ = (byte)win.value;
            GameLogicTable.Instance.AddControlInfo(info);
        }

        //删除赢分控制
        public void DelWinControlItem()
        {
            // The selection is not reset after sending, so a second press sends the same user ID
            // again.
            if (selectWinControlId == 0)
            {
                return;
            }
            ClearWinControlData();
            C_S_DELETE_CONTROL_INFO info = new C_S_DELETE_CONTROL_INFO();
            info.user_id_ = selectWinControlId;
            GameLogicTable.Instance.DeleteControlInfo(info);
        }

        //选择赢分控制删除对象
        public void SelectWinControlItem(Transform t)
        {
            // Uses the same highlight pattern as FindFishKind. The user ID comes from the id text
            // of the row's sibling.
            if (currentWinSelect)
            {
                currentWinSelect.gameObject.SetActive(false);
            }
            currentWinSelect = t;
            currentWinSelect.gameObject.SetActive(true);
            string userIDStr = t.parent.Find("id").GetComponent<Text>().text;
            selectWinControlId = int.Parse(userIDStr);
        }
        
        //使能特殊鱼种控制
        public void EnablefishControl()
        {
            // Sends 1 or 0 from the toggle, then clears all detail rows and requests the full
            // panel data again.
            if (SpecalFishActive.isOn)
            {
                GameLogicTable.Instance.SwitchSpecial(1);
            }
            else
            {
                GameLogicTable.Instance.SwitchSpecial(0);
            }
            UpdateClearItme();
            GameLogicTable.Instance.UpdateSuperInfo();
        }

        //添加特殊鱼种控制
        public void AddFishControlItem()
        {         
            // Applies the same empty-field checks as AddWinControl, here to rate, count and user
            // ID.
            if (fishRate.text == null || fishRate.text == "")
            {
                return;
            }
            if (fishNumber.text == null || fishNumber.text == "")
            {
                return;
            }
            if (fishID.text == null || fishID.text == "")
            {
                return;
            }
            ClearSpecialUser();
            ClearFish();
            // The cache is emptied together with the rows so the next special-info events fill it
            // again. iSuserIDdel keeps its current value here.
            specialUser.Clear();        
            C_S_ADD_SPECIAL fishAdd = new C_S_ADD_SPECIAL();
            fishAdd.catch_rate_ = int.Parse(fishRate.text);
            fishAdd.user_id_ = int.Parse(fishID.text);
            fishAdd.left_num_ = int.Parse(fishNumber.text);
            // fishDrop.value 0 to 3 maps to kinds 18 to 21 once UpdateFishName has run. Before
            // that, every entry is 0.
            fishAdd.fish_kind_ = (byte)specialFishKind[fishDrop.value];
            GameLogicTable.Instance.AddSpecial(fishAdd);
        }

        //删除特殊鱼种控制
        public void DelFishControlItem()
        {
            C_S_DELETE_SPECIAL info = new C_S_DELETE_SPECIAL();
            // Needs both a selected user and a selected fish kind; otherwise the press does
            // nothing.
            if (iSelectFishKindID != -1 && iSelectUserID != -1)
            {              
                ClearSpecialUser();
                ClearFish();
                specialUser.Clear();       
                info.fish_kind_ = iSelectFishKindID;
                info.user_id_ = iSelectUserID;
                GameLogicTable.Instance.DeleteSpecial(info);
                // Treats the user as removed until the refresh shows it again, so the end event
                // keeps the selection only if the user reappears.
                iSuserIDdel = true;
            }
        }


        /// <summary>
        /// Turns on the special-fish buttons and inputs. UpdateSwitchInfo calls this or
        /// IsEnableFishControlBtn according to the server's special switch.
        /// </summary>
        public void EnableFishControlBtn()
        {        
            fishControlAddBtn.interactable = true;
            fishControlSubBtn.interactable = true;
            this.fishID.interactable = true;
            this.fishNumber.interactable = true;
            this.fishRate.interactable = true;
            this.fishDrop.interactable = true;
        }
        public void IsEnableFishControlBtn()
        {
            fishControlAddBtn.interactable = false;
            fishControlSubBtn.interactable = false;
            this.fishID.interactable = false;
            this.fishNumber.interactable = false;
            this.fishRate.interactable = false;
            this.fishDrop.interactable = false;
        }

        //使能库存输分控制
        public void EnableWinControl()
        {
            // Follows the same flow as EnablefishControl, driven by the active toggle and
            // SwitchControl.
            if (active.isOn)
            {
                GameLogicTable.Instance.SwitchControl(1);
            }
            else
            {
                GameLogicTable.Instance.SwitchControl(0);
            }
            UpdateClearItme();
            GameLogicTable.Instance.UpdateSuperInfo();
        }
        //使能库存输分控制
        public void EnableWinControlBtn()
        {
            // Turns on the win-control inputs. UpdateSwitchInfo calls this or
            // IsEnableWinControlBtn according to the control switch.
            winControlAddBtn.interactable = true;
            winControlSubBtn.interactable = true;
            this.ID.interactable = true;
            this.Score.interactable = true;
            this.rate.interactable = true;
            this.win.interactable = true;
        }


        public void IsEnableWinControlBtn()
        {
            winControlAddBtn.interactable = false;
            winControlSubBtn.interactable = false;
            this.ID.interactable = false;
            this.Score.interactable = false;
            this.rate.interactable = false;
            this.win.interactable = false;
        }

        /// <summary>
        /// Resets the special-fish cache, the deletion flag and all detail rows before a new data
        /// request. The online-user list is not touched.
        /// </summary>
        private void UpdateClearItme()
        {
            specialUser.Clear();
            iSuserIDdel = true;
            ClearSpecialUser();
            ClearWinControlData();
            ClearFish();
        }
        /// <summary>
        /// Each tab handler shows one of the three panels and hides the other two.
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
            // Hides the stock text until the next stock reply reveals it again.
            if (stockText.gameObject.active)
            {
                stockText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys every clone under the template's parent except the template. Destroy takes
        /// effect at the end of the frame, so the children being iterated still exist during the
        /// loop.
        /// </summary>
        private void ClearWinControlData()
        {
            foreach (Transform t in winControlDemo.parent.transform)
            {
                if (t == winControlDemo)
                {
                    continue;
                }
                GameObject.Destroy(t.gameObject); ;
            }
        }

        private void ClearSpecialUser()
        {
            foreach (Transform t in specialUserDemo.parent.transform)
            {
                if (t == specialUserDemo)
                {
                    continue;
                }
                GameObject.Destroy(t.gameObject); ;
            }
        }
        private void ClearFish()
        {
            foreach (Transform t in fishDemo.parent.transform)
            {
                if (t == fishDemo)
                {
                    continue;
                }
                GameObject.Destroy(t.gameObject); ;
            }
        }

        /// <summary>
        /// Unsubscribing here pairs with AddListener in OnEnable. The special-user and fish rows
        /// are left for UpdateClearItme on the next enable.
        /// </summary>
        void Clear()
        {
            RemoveListener();
            foreach (Transform t in userInfoDemo.parent.transform)
            {
                if (t == userInfoDemo)
                {
                    continue;
                }
                GameObject.Destroy(t.gameObject); ;
            }
            ClearWinControlData();
            userID_List.Clear();
        }

        /// <summary>
        /// Deactivating the object triggers OnDisable, which unsubscribes and clears the lists.
        /// </summary>
        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
