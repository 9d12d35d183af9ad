/*
 * Drives an admin panel that shows online players, per-player win/lose control entries, per-player
 * special fish entries and a stock value, and sends edits for them through GameLogicTable. On
 * enable it registers six EventCenter handlers and then asks GameLogicTable for a refresh. The
 * list handlers fill their lists by cloning a template row under that template's parent. Button
 * handlers read the InputFields and the selected row ids kept in fields, then call GameLogicTable;
 * the updated lists come back through the same handlers. Disabling the panel removes the handlers
 * and destroys the player and control rows.
 */
using System;
using System.Collections.Generic;
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Fisherman3D {
public class SuperPanel : MonoBehaviour
{
    //这些是共同的 UI 无论你在哪个面板下面都可以看到
    public Transform userInfoDemo;      //玩家信息显示组件 (在线玩家信息)
    public Transform winControlDemo;    //点控信息显示组件
    public GameObject winPanel;         //点控面板
    public GameObject fishPanel;        //鱼控
    public GameObject otherPanel;       //其他功能控制
    public Toggle     winControlActive;

    /// <summary>
    /// User ids that already have a row in the online list. It is checked to skip duplicates and
    /// emptied by Clear, so the rows are rebuilt after the panel is re-enabled.
    /// </summary>
    private List<int> userID_List = new List<int>();
    public Toggle       fishControlActive;  //鱼控开关  由点控和鱼控制
    public Text         stockText;			 //显示当前库存值
    public Transform    specialUserDemo;    //特殊点控玩家模板
    /// <summary>
    /// Last array received in UpdateSpecialInfo, including entries whose user_id_ is 0.
    /// specialFishListShow searches it by user id.
    /// </summary>
    private SpecialUser[] specialUser;      //当前设置的特殊点控信息
    private Transform   currentFishControlUserID; //当前被点击的玩家的点控
    //获取当前选中的鱼kind 在setSpecial的时候 会有按钮显示
    public Transform    fishDemo;        //鱼的模板
    /// <summary>
    /// Four consecutive fish kinds starting at the kind from the last fish name event. The fish
    /// dropdown index picks one of them.
    /// </summary>
    private int[] specialFishKind = new int[4];
    private Transform   currentFishSelect; //点击时选中的鱼
    /// <summary>
    /// -1 means no special user is selected. DelFishControlItem needs both this and
    /// iSelectFishKindID to be set.
    /// </summary>
    private int         iSelectUserID = -1;		//当前选中的玩家ID
    private int         iSelectFishKindID = -1; //当前选中的鱼种 

    //获取玩家控制信息
    public InputField   ID; //获取玩家ID
    public InputField   Score;  // 获取玩家的点控分数
    public InputField   rate; //获取玩家的捕鱼概率
    public Dropdown     win; //获取玩家的输赢概率
    /// <summary>
    /// Stays 0 until a control row is selected, and DelWinControlItem treats 0 as no selection.
    /// </summary>
    private int			selectWinControlId; //获取被选中的赢局 ID

    //鱼的控制信息
    public Toggle			SpecalFishActive; // 获取鱼控开关
    public Button			fishControlAddBtn;  //鱼控新增
    public Button			fishControlSubBtn;	//鱼控撤销
    public InputField		fishID; //鱼控玩家ID
    public InputField		fishNumber; //鱼控玩家某种鱼的数量
    public InputField		fishRate; // 鱼控的概率
    public Dropdown			fishDrop;	// 获取鱼的种类
    private Transform		currentWinSelect;
    //玩家控制按钮
    public Toggle			active;  // 获取玩家控制开关的值
    public Button			winControlAddBtn; //增加玩家控制按钮
    public Button			winControlSubBtn; //撤销玩家控制按钮  
    /// <summary>
    /// Set to true once a special fish delete has been sent. UpdateSpecialInfo sets it to false
    /// when the selected user still appears in the new list, and clears the selection while it is
    /// true.
    /// </summary>
    private bool			iSuserIDdel = true; //判断是否删除了已经设置了的鱼控

    //初始化
    private void Start()
    {
    }

    //添加\销毁监听
    private void AddListener()
    {
        EventCenter.Instance.AddEventListener(DataEventID.UpdateOnLineUserInfo, UpdateOnLineUser);//更新在线玩家信息
        EventCenter.Instance.AddEventListener(DataEventID.S_C_FISH_NAME_EVENT, UpdateFishName);  //更新可动态调配的鱼
        EventCenter.Instance.AddEventListener(DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT, UpdateWinControl); //更新玩家控制信息
        EventCenter.Instance.AddEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT, UpdateSpecialInfo); //更新鱼控信息
        EventCenter.Instance.AddEventListener(DataEventID.S_C_SWITCH_INFO_EVENT, UpdateSwitchInfo); //更新鱼控开关 点控开关
        EventCenter.Instance.AddEventListener(DataEventID.UpdateStock, UpdateStockShow); //更新当前库存
    }
    
    //删除监听
    private void RemoveListener()
    {
        if (EventCenter.Instance == null)
        {
            return;
        }
        // All six listeners added in AddListener are removed here.
        EventCenter.Instance.RemoveEventListener (DataEventID.UpdateOnLineUserInfo, UpdateOnLineUser);
        EventCenter.Instance.RemoveEventListener(DataEventID.S_C_FISH_NAME_EVENT, UpdateFishName);
        EventCenter.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT, UpdateWinControl);
        EventCenter.Instance.RemoveEventListener(DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT, UpdateSpecialInfo);
        EventCenter.Instance.RemoveEventListener (DataEventID.S_C_SWITCH_INFO_EVENT, UpdateSwitchInfo);
        EventCenter.Instance.RemoveEventListener(DataEventID.UpdateStock, UpdateStockShow);
    }

    //更新当前库存值
    private void UpdateStockShow(EventHandleModel.IEvent e)
    {
        SUB_S_STOCK_OPERATE_resultEvent eventdata = e as SUB_S_STOCK_OPERATE_resultEvent;
        stockText.text = "当前库存：" + eventdata.data.stock_score;
        // OtherControl hides this label, so it only reappears once a stock event arrives.
        if (!stockText.gameObject.active)
        {
            stockText.gameObject.SetActive(true);
        }
    }

    //在鱼种激活的时候 获取鱼的变化种类的 所有种类
    private void UpdateFishName(EventHandleModel.IEvent e)
    {
        S_C_FISH_NAME_EVENT eventdata = e as S_C_FISH_NAME_EVENT;
        int fishkind = eventdata.data.byFishKind;
        // Example: byFishKind 20 fills the array with 20, 21, 22, 23, so dropdown index 2 later
        // sends kind 22 in AddFishControlItem.
        for (int i = 0; i < 4; ++i)
        {
            specialFishKind[i] = fishkind + i;
        }
    }

    //Switchinfo 更新开关信息
    private void UpdateSwitchInfo(EventHandleModel.IEvent e)
    {
        S_C_SWITCH_INFO_EVENT eventdata = e as S_C_SWITCH_INFO_EVENT;
        // A nonzero switch value enables that section's inputs and buttons, and zero disables
        // them. The two toggles below are then set to mirror the same values.
        if (eventdata.data.control_switch_ != 0)
        {
            EnableWinControlBtn();
        }
        else
        {
            IsEnableWinControlBtn();
        }
        if (eventdata.data.special_switch_ != 0)
        {
            EnableFishControlBtn();
        }
        else
        {
            IsEnableFishControlBtn();
        }
        if (eventdata.data.control_switch_ == 0)
        {
            winControlActive.isOn = false;
        }
        else
        {
            winControlActive.isOn = true;
        }
        if (eventdata.data.special_switch_ == 0)
        {
            fishControlActive.isOn = false;
        }
        else
        {
            fishControlActive.isOn = true;
        }
    }


    //**********************************相应事件*********************************************//

    //更新在线玩家信息
    private void UpdateOnLineUser(IEvent e)
    {
        S_C_ON_LINE_UserEvent eventdata = e as S_C_ON_LINE_UserEvent;
        // Rows are only added here, never updated, so a known user id keeps its first name, desk
        // and money until Clear empties the list.
        if (userID_List.Contains(eventdata.data.user_info_.userID)) //如果已经存在 那么就跳过
            return;
        // The nickname arrives as an sbyte array and is converted before display.
        string nickname = HNNetToolKit.Instance.SbyteArrayToString(eventdata.data.user_info_.nickName);
        GameObject o = GameObject.Instantiate(userInfoDemo.gameObject) as GameObject;
        o.transform.Find("id").GetComponent<Text>().text = eventdata.data.user_info_.userID + "";
        o.transform.Find("name").GetComponent<Text>().text = nickname;
        o.transform.Find("desk").GetComponent<Text>().text = eventdata.data.user_info_.deskNo + "";
        o.transform.Find("money").GetComponent<Text>().text = eventdata.data.user_info_.i64UserMoney + "";
        // Setting transform.parent keeps the clone's world scale, so the local scale is reset to 1
        // afterwards.
        o.transform.parent = userInfoDemo.parent;
        o.transform.localScale = new Vector3(1f, 1f, 1f);
        o.SetActive(true);
        userID_List.Add(eventdata.data.user_info_.userID);
    }

    //更新玩家控制信息
    private void UpdateWinControl(IEvent e)
    {
        // The control list is rebuilt from scratch on every update, so the existing rows are
        // destroyed first.
        ClearWinControlData();
        S_C_UPDATE_CONTROL_INFO_EVENT eventdata = e as S_C_UPDATE_CONTROL_INFO_EVENT;
        foreach (var control in eventdata.data.control_infos_)
        {
            // Entries with user id 0 get no row, which is why 0 can stand for no selection in
            // DelWinControlItem.
            if (control.user_id_ == 0)
                continue;
            GameObject o = GameObject.Instantiate(winControlDemo.gameObject) as GameObject;
            o.transform.Find("id").GetComponent<Text>().text = control.user_id_ + "";
            o.transform.Find("score").GetComponent<Text>().text = control.limit_score_ + "";
            o.transform.Find("rate").GetComponent<Text>().text = control.catch_rate_ + "";
            string win = "赢";
            // A win_or_lose_ of 0 shows 输 and any other value shows 赢. AddWinControl sends the
            // dropdown index, so index 0 appears here as 输.
            if (control.win_or_lose_ == 0)
                win = "输";
            o.transform.Find("win").GetComponent<Text>().text = win;
            o.transform.parent = winControlDemo.parent;
            o.transform.localScale = new Vector3(1f, 1f, 1f);
            o.SetActive(true);
        }
    }

    //更新鱼控玩家信息
    private void UpdateSpecialInfo(IEvent e)
    {
        ClearSpecialUser();
        S_C_UPDATE_SPECIAL_INFO_SIG_EVENT eventdata = e as S_C_UPDATE_SPECIAL_INFO_SIG_EVENT;
        // The whole array is kept, including id-0 entries, for later lookups by
        // specialFishListShow.
        specialUser = eventdata.data.special_infos_;
        foreach (var user in eventdata.data.special_infos_)
        {
            if (user.user_id_ == 0)
                continue;
            // Finding the selected user in the new list marks that user's fish selection as still
            // valid.
            if (user.user_id_ == iSelectUserID)
            {
                iSuserIDdel = false;
            }
            GameObject o = GameObject.Instantiate(specialUserDemo.gameObject) as GameObject;
            o.transform.Find("id").GetComponent<Text>().text = user.user_id_ + "";
            o.transform.parent = specialUserDemo.parent;
            o.transform.localScale = new Vector3(1f, 1f, 1f);
            o.SetActive(true);
        }
        // While the flag is still true, the user selection is dropped and the fish list emptied.
        // Otherwise the fish list is rebuilt for the same user from the new data. In both cases
        // the selected fish kind is reset afterwards, since its row was destroyed.
        if (iSuserIDdel == true)
        {
            iSelectUserID = -1;
            ClearFish();
        }
        else//说明鱼控还没删除
        {
            ClearFish();
            specialFishListShow(iSelectUserID.ToString());
        }
        iSelectFishKindID = -1;
    }
    //获取选中玩家的ID
    public void FindUserFish(Transform t)
    {
        // Choosing a user first discards the previous user's fish rows and fish kind selection,
        // then lists this user's fish.
        ClearFish();
        iSelectFishKindID = -1;
        currentFishControlUserID = t;
        // t is a child of the clicked user row, and its sibling named id holds the user id text.
        string id = t.parent.Find("id").GetComponent<Text>().text;
        iSelectUserID = int.Parse(id);
        specialFishListShow(id);
    }

    //显示选中玩家的特殊鱼列表
    private void specialFishListShow(string id)
    {
        // If no entry matches, the loop below runs over the fish of this newly constructed
        // SpecialUser.
        SpecialUser suser = new SpecialUser();
        foreach (var user in specialUser)
        {
            // Ids are compared as strings because the caller passes the text read from the row.
            if (user.user_id_ + "" == id)
            {
                suser = user;
                break;
            }
        }
        
        foreach (var fish in suser.special_fish_)
        {
            GameObject o = GameObject.Instantiate(fishDemo.gameObject) as GameObject;
            o.transform.Find("rate").GetComponent<Text>().text = fish.catch_rate_ + "";
            o.transform.Find("type").GetComponent<Text>().text = fish.fish_kind_ + "";
            o.transform.Find("num").GetComponent<Text>().text = fish.left_num_ + "";
            o.transform.parent = fishDemo.parent;
            o.transform.localScale = new Vector3(1f, 1f, 1f);
            o.SetActive(true);
        }
    }
    
    //保存当前选中的鱼控的ID
    public void FindFishKind(Transform t)
    {
        // t is a highlight object inside the clicked fish row. The previous row's highlight is
        // hidden so only one shows at a time.
        if (currentFishSelect)
        {
            currentFishSelect.gameObject.SetActive(false);
        }
        currentFishSelect = t;
        currentFishSelect.gameObject.SetActive(true);
        // The fish kind comes from the row's type text, which specialFishListShow fills from
        // fish_kind_.
        string id = t.parent.Find("type").GetComponent<Text>().text;
        iSelectFishKindID = int.Parse(id);
    }
    
    //***********************其他功能组件模块（供用户使用）**************************************//

    //操作 查看库存值
    public void LookUpStock()
    {
        // Each stock button sends only an operate code: 0 here, 2 in AddStock and 1 in DelStock.
        // The label changes only when an UpdateStock event reaches UpdateStockShow.
        CMD_C_StockOperate _data = new CMD_C_StockOperate();
        _data.operate_code = 0;
        GameLogicTable.Instance.UpdateStock(_data);
    }

    //操作 加充库存值
    public void AddStock()
    {
        CMD_C_StockOperate _data = new CMD_C_StockOperate();
        _data.operate_code = 2;
        GameLogicTable.Instance.UpdateStock(_data);
    }
    //操作 减充库存值
    public void DelStock()
    {
        CMD_C_StockOperate _data = new CMD_C_StockOperate();
        _data.operate_code = 1;
        GameLogicTable.Instance.UpdateStock(_data);
    }
    //监听事件的 在加载面板的时候
    private void OnEnable()
    {
        // Listeners are registered before the refresh request, so the handlers are in place for
        // any reply.
        AddListener();
        GameLogicTable.Instance.UpdateSuperInfo();
    }

    //销毁面板的时候
    private void OnDisable()
    {
        Debug.LogError("dis");
        // Clear removes the listeners added in OnEnable, so the panel stops reacting to events
        // while it is disabled.
        Clear();
    }
 
 
    //***********************玩家控制模块*********************************//
    
    //玩家控制新增
    public void AddWinControl()
    {
        // Any empty field makes the add a no-op. Non-numeric text in a filled field makes
        // int.Parse throw.
        if (rate.text == null || rate.text == string.Empty)
        {
            return;
        }
        if (Score.text == null || Score.text == string.Empty)
        {
            return;
        }
        if (ID.text == null || ID.text == string.Empty)
        {
            return;
        }
        ControlInfo info = new ControlInfo ();
        info.catch_rate_ = int.Parse(rate.text);
        info.limit_score_ = int.Parse (Score.text);
        info.user_id_ = int.Parse (ID.text);
        // The dropdown index is sent as win_or_lose_, and UpdateWinControl displays 0 as 输 and
        // other values as 赢.
        info.win_or_lose_ = (byte)win.value;
        GameLogicTable.Instance.AddControlInfo (info);
    }
    //玩家控制 撤销删除
    public void DelWinControlItem()
    {
        // Zero is the field's initial value, and no row is ever created for user id 0, so zero
        // here means nothing is selected.
        if (selectWinControlId == 0)
        {
            return;
        }
        C_S_DELETE_CONTROL_INFO info = new C_S_DELETE_CONTROL_INFO ();
        info.user_id_ = selectWinControlId;
        GameLogicTable.Instance.DeleteControlInfo (info);
    }
    //玩家控制 选中的某一项
    public void SelectWinControlItem(Transform t)
    {
        // Same highlight rule as FindFishKind: hide the old row's marker, show the new one, then
        // read the id from the row.
        if (currentWinSelect)
        {
            currentWinSelect.gameObject.SetActive(false);
        }
        currentWinSelect = t;
        currentWinSelect.gameObject.SetActive(true);
        string id = t.parent.Find ("id").GetComponent<Text> ().text;
        selectWinControlId = int.Parse (id);
    }
    //启动或者关闭 鱼控
    public void EnablefishControl()
    {
        // Sends 1 or 0 from the toggle, then requests fresh panel data so the switch state and
        // lists come back through the handlers.
        if (SpecalFishActive.isOn == true)
        {
            GameLogicTable.Instance.SwitchSpecial (1);
        }
        else
        {
            GameLogicTable.Instance.SwitchSpecial (0);
        }
        GameLogicTable.Instance.UpdateSuperInfo ();
    }

    //鱼控 新增
    public void AddFishControlItem()
    {
        // Same empty-field rule as AddWinControl.
        if (fishRate.text == null || fishRate.text == string.Empty)
        {
            return;
        }
        if (fishNumber.text == null || fishNumber.text == string.Empty)
        {
            return;
        }
        if (fishID.text == null || fishID.text == string.Empty)
        {
            return;
        }
        C_S_ADD_SPECIAL info = new C_S_ADD_SPECIAL ();
        info.catch_rate_ = int.Parse (fishRate.text);
        info.user_id_ = int.Parse (fishID.text);
        info.left_num_ = int.Parse (fishNumber.text);
        // The dropdown index selects one of the four kinds filled by UpdateFishName, and the kind
        // is cast to a byte.
        info.fish_kind_ = (byte)specialFishKind[fishDrop.value];
        GameLogicTable.Instance.AddSpecial (info);
    }

    //鱼控 撤销删除
    public void DelFishControlItem()
    {
        C_S_DELETE_SPECIAL info = new C_S_DELETE_SPECIAL();
        // Only sends when both a user and a fish kind are selected. Setting iSuserIDdel makes the
        // next UpdateSpecialInfo drop the user selection unless that user is still listed.
        if (iSelectFishKindID != -1 && iSelectUserID != -1)
        {
            info.fish_kind_ = iSelectFishKindID;
            info.user_id_ = iSelectUserID;
            GameLogicTable.Instance.DeleteSpecial(info);
            iSuserIDdel = true;
        }
    }
	//相关按钮的设置setactie False or True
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
    //启动或者关闭 点控
    public void EnableWinControl()
    {
        if (active.isOn == true)
        {
            GameLogicTable.Instance.SwitchControl (1);
        }
        else
        {
            GameLogicTable.Instance.SwitchControl (0);
        }
        GameLogicTable.Instance.UpdateSuperInfo ();
    }
	//相关按钮的设置setactie False or True
    public void EnableWinControlBtn()
    {
        winControlAddBtn.interactable = true;
        winControlSubBtn.interactable = true;
        ID.interactable = true;
        Score.interactable = true;
        rate.interactable = true;
        win.interactable = true;
    }
    //相关按钮的设置setactie False or True
    public void IsEnableWinControlBtn()
    {
        winControlAddBtn.interactable = false;
        winControlSubBtn.interactable = false;
        ID.interactable = false;
        Score.interactable = false;
        rate.interactable = false;
        win.interactable = false;
    }

    //***************以下是面板切换功能，操作非常简单****************************//
    public void FishControl()
    {
        fishPanel.SetActive(true);
		winPanel.SetActive(false);
        otherPanel.SetActive(false);
    }

    public void WinControl()
    {
		fishPanel.SetActive (false);
		winPanel.SetActive (true);
        otherPanel.SetActive(false);
    }

    public void OtherControl()
    {
        fishPanel.SetActive (false);
        winPanel.SetActive (false);
        otherPanel.SetActive(true);
        // With the label hidden, the other panel shows no stock value until a new stock event
        // arrives.
        if (stockText.gameObject.active)
        {
            stockText.gameObject.SetActive(false);
        }
    }

    //****************************清理数据模块************************************//

    //玩家单项控制清理
    private void ClearWinControlData()
    {
        // The template row is a child of the same parent and is skipped, so later clones still
        // have a source. Destroy is deferred to the end of the frame, so removing children while
        // iterating them works.
        foreach (Transform t in winControlDemo.parent)
        {
            if (t == winControlDemo)
                continue;
            Destroy(t.gameObject);
        }
    }

    //特殊玩家模块
    private void ClearSpecialUser()
    {
        foreach (Transform t in specialUserDemo.parent)
        {
            if (t == specialUserDemo)
                continue;
            Destroy(t.gameObject);
        }
    }

    //鱼控的清理
    private void ClearFish()
    {
        foreach (Transform t in fishDemo.parent)
        {
            if (t == fishDemo)
                continue;
            Destroy(t.gameObject);
        }
    }

    //总的清理 不仅销毁面板而且清理掉继续存在的监听事件
    private void Clear()
    {
        // Only the online user rows and the control rows are destroyed here. Emptying userID_List
        // lets UpdateOnLineUser add every user again after the next OnEnable.
        RemoveListener();//删除所有的监听事件
        foreach (Transform t in userInfoDemo.parent)
        {
            if (t == userInfoDemo)
                continue;
            Destroy(t.gameObject);
        }
        ClearWinControlData();
        userID_List.Clear();
    }
    //关闭面板
    public void Close()
    {
        // Deactivating the object triggers OnDisable, which runs Clear.
        this.gameObject.SetActive(false);
    }
}
}
