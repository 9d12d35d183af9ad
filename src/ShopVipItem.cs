/*
 * Displays one VIP member card in the shop and lets the player claim or buy it. Setting ItemData
 * marks the item dirty, and the next Update redraws the texts and toggles the nodes for owned,
 * time-limited, free and paid cards. The buy button, listened to only while the object is enabled,
 * asks for confirmation and then requests the purchase through ShopContent unless the user's
 * diamonds fall short of buyValue. Card content arrives as a JSON string whose "array" object
 * supplies one text line per entry, cloned from a template Text.
 */
using UnityEngine;
using HallInterface;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using MiniJSON;
public class ShopVipItem : RichBehaver
{
    private bool _Dirty;
    MSG_GP_S_MemberCard_Item _Data;
    Text _Title;
    Text _Content;
    Text _OriginPrice;
    Text _NewPrice;
    Text _BuyPrice;
    Text _XuFeiPrice;
    Image _FlagTimeBuy;
    Transform _NodeLimite;
    Text _LimiteTime;
    Transform _NodeDeadLine;
    Text _DeadLine;
    Image _ImageLine;
    Text _ShowTime;
    /// <summary>
    /// Full width and height of the remaining-time bar; Refresh scales the width by the fraction of
    /// time left.
    /// </summary>
    Vector2 lineSize = new Vector2(270, 42);
    Button _BtnBuy;
    Transform _BuyInfo;
    Transform _ContinueInfo;
    Transform _GetInfo;
    Transform _ContentBk;

    public MSG_GP_S_MemberCard_Item ItemData
    {
        get { return _Data; }
        set { _Data = value;_Dirty = true; }
    }

    void Awake()
    {
        _Content = SearchChild<Text>(this.transform, "Texts/Text");
        _FlagTimeBuy = SearchChild<Image>(this.transform, "TimeLimitTag");
        _NodeLimite = SearchChild<Transform>(this.transform, "TimeLimit");
        _LimiteTime = SearchChild<Text>(_NodeLimite, "Text");
        _NodeDeadLine = SearchChild<Transform>(this.transform, "DeadLine");
        _DeadLine = SearchChild<Text>(_NodeDeadLine, "Text");
        _ImageLine = SearchChild<Image>(_NodeDeadLine, "ImageLine");

        _OriginPrice = SearchChild<Text>(this.transform, "Content/OrigionalPrice");
        _NewPrice = SearchChild<Text>(this.transform,"Content/ExchangeGold");
        _BuyPrice = SearchChild<Text>(this.transform, "Button/BuyInfo/Text");
        _XuFeiPrice = SearchChild<Text>(this.transform, "Button/ContinueInfo/Text");
        _Title = SearchChild<Text>(this.transform, "Name");
        _BtnBuy = SearchChild<Button>(this.transform, "Button");
        _BuyInfo = SearchChild<Transform>(this.transform, "Button/BuyInfo");
        _ContinueInfo = SearchChild<Transform>(this.transform, "Button/ContinueInfo");
        _GetInfo = SearchChild<Transform>(this.transform, "Button/Get");
        _ContentBk = SearchChild<Transform>(this.transform, "Image");
    }
    void Start()
    {
        
        
    }
    void OnEnable()
    {
        // Adding the listener in OnEnable and removing it in OnDisable keeps a single Buy listener
        // across repeated enable cycles.
        _BtnBuy.onClick.AddListener(Buy);
    }
    void OnDisable()
    {
        _BtnBuy.onClick.RemoveListener(Buy);
    }
    void Buy()
    {
        if (_Data == null)
            return;
        // A srcValue of 0 is treated as a free card, so the prompt offers to claim it instead of
        // naming a price.
        if (_Data.srcValue == 0)
        {
           
            MessageBox.Show("确认要领取免费的"+BytesToString(_Data.szTitle)+"特权吗?", null, SendData);
        }
        else
        {
            MessageBox.Show("确认要花费" + _Data.buyValue + "钻石购买" + BytesToString(_Data.szTitle) + "特权吗?", null, SendData);
        }
    }
    void SendData()
    {
        // This check runs after confirmation: a buyValue above the user's current diamonds shows a
        // shortage message and sends nothing.
        if (_Data.buyValue > GameController.Instance.UserContent.Detail.Diamond)
        {
            PopMessageView.Instance.ShowPopMessage("你的钻石不足");
            return;
        }
        GameController.Instance.GetContent<ShopContent>().RequestBuyVip(_Data.id);
    }
    void Update()
    {
        // Redrawing is deferred to Update, so several ItemData sets in one frame cost one Refresh;
        // Refresh clears the flag even when _Data is null.
        if (_Dirty)
        {
            Refresh();
        }
    }
    void Refresh()
    {
        if (_Data != null)
        {
            _Title.text = BytesToString(_Data.szTitle);
            SetContentInfo( BytesToString(_Data.szContent));
            _OriginPrice.text = string.Format("原价{0}钻石 =",_Data.srcValue);
            _NewPrice.text = _Data.curValue +"金币";
            _BuyPrice.text = _Data.buyValue.ToString();
            _XuFeiPrice.text = _Data.buyValue.ToString();
            _BtnBuy.gameObject.SetActive(true);
            _FlagTimeBuy.gameObject.SetActive(false);
            // An isHave above zero means the card is owned: the deadline bar and remaining time
            // are shown and the button switches to renewal. An owned free card gets no button.
            if (_Data.isHave > 0)
            {
                _ShowTime = _DeadLine;
                _NodeDeadLine.gameObject.SetActive(true);
                _NodeLimite.gameObject.SetActive(false);
                // endTime is in seconds since the Unix epoch, shifted to local time. percent is
                // the hours left over diffTime days, so 5 days left of a 10-day card fills half
                // the bar; the value is capped at 1.
                DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                DateTime dt = time.AddSeconds(_Data.endTime);
                TimeSpan ts = dt - DateTime.Now;
                float percent = (float)(ts.TotalHours / (_Data.diffTime * 24));
                if(percent>1)
                {
                    percent = 1;
                }
                _ImageLine.rectTransform.sizeDelta = new Vector2(lineSize.x * percent, lineSize.y);
                _ShowTime.text = "剩余:" + GetTimeSpan(_Data.endTime);
                _BuyInfo.gameObject.SetActive(false);
                _ContinueInfo.gameObject.SetActive(true);
                if (_Data.srcValue == 0)
                {
                    _BtnBuy.gameObject.SetActive(false);
                }
            }
            else
            {
                _NodeDeadLine.gameObject.SetActive(false);
                // Unowned cards show the countdown and the time-limit tag only when effectiveTime
                // is positive, and effectiveTime is read as an epoch time, like endTime.
                _NodeLimite.gameObject.SetActive(_Data.effectiveTime>0);
                _BuyInfo.gameObject.SetActive(true);
                _ContinueInfo.gameObject.SetActive(false);
                if (_Data.effectiveTime > 0)
                {
                    _ShowTime = _LimiteTime;
                    _ShowTime.text = GetTimeSpan(_Data.effectiveTime);
                    _FlagTimeBuy.gameObject.SetActive(true);
                }
            }
            _OriginPrice.gameObject.SetActive(_Data.srcValue!=0);
            _NewPrice.gameObject.SetActive(_Data.srcValue != 0);
            _ContentBk.gameObject.SetActive(_Data.srcValue != 0);
            // This runs after the owned/unowned branch, so for a free card it overrides that
            // branch's BuyInfo and ContinueInfo choices and shows only the Get label.
            if (_Data.srcValue == 0)
            {
                _BuyInfo.gameObject.SetActive(false);
                _ContinueInfo.gameObject.SetActive(false);
                _GetInfo.gameObject.SetActive(true);
            }
            else
            {
                _GetInfo.gameObject.SetActive(false);
            }
        }
        _Dirty = false;
    }
    /// <summary>
    /// Turns an epoch second count into the time left from now: 2 days 5 hours gives "2天5小时",
    /// exactly 2 days gives "2天", and 3 hours 20 minutes gives "3小时20分".
    /// </summary>
    string GetTimeSpan(long time)
    {
        DateTime time2 = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        DateTime dt = time2.AddSeconds(time);
        TimeSpan ts = dt - DateTime.Now;
        string valid = null;
        if (ts.Days >= 1)
        {
            valid = string.Format("{0}天", ts.Days);
            if (ts.Hours > 0)
            {
                valid += string.Format("{0}小时", ts.Hours);
            }
        }
        else
        {
            valid = string.Format("{0}小时{1}分", ts.Hours, ts.Minutes);
        }
        return valid;
    }
    void SetContentInfo(string jsonstr)
    {
        // A string that fails to parse, or that is not a JSON object (so dic is null), ends in the
        // catch and leaves the lines as they were.
        try
        {
            Dictionary<string, object> dic = HNJson.Deserialize(jsonstr) as Dictionary<string, object>;
            SetContentInfo(dic);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);   
        }
    }
    void SetContentInfo(Dictionary<string, object> dic)
    {
        if (dic.ContainsKey("array"))
        {
            Dictionary<string, object> d1 = dic["array"] as Dictionary<string, object>;
            for (int i = 0; i < d1.Values.Count;i++ )
             {
                 // Clones the template only for indexes beyond the children already present, so
                 // the parent ends up with at least one child per entry; every child of that
                 // parent is treated as a text line.
                 if(_Content.transform.parent.childCount > i)
                     continue;
                 GameObject go = GameObject.Instantiate(_Content.gameObject) as GameObject;
                 go.transform.SetParent(_Content.transform.parent);
                 go.transform.localScale = Vector3.one;
                 go.transform.localPosition = Vector3.zero;
             }
            // Surplus lines are hidden but not destroyed, and lines in use are shown again, so a
            // later item with more lines displays them all.
            for (int i = 0; i < _Content.transform.parent.childCount;i++ )
                {
                    _Content.transform.parent.GetChild(i).gameObject.SetActive(i < d1.Values.Count);
                }
            for (int i = 0; i < d1.Values.Count; i++)
            {
                // Entries are looked up by the keys "1", "2", … in order rather than by
                // enumeration, so the object needs consecutive keys starting at 1; line i shows
                // key i+1.
                _Content.transform.parent.GetChild(i).GetComponent<Text>().text  = d1[(i + 1).ToString()].ToString();
            }
        }
    }
}
