/*
 * Shows the diamond-to-gold exchange offers and reports exchange results. ExchangeCenter asks
 * ShopContent for the list. On the items-received event it fills ExchangeItem rows, reusing a
 * hidden template row and cloning it for extra entries, then resizes the scroll content. Each
 * ExchangeItem draws one offer with a tiered gold icon, and its buy button sends the offer id to
 * ShopContent. The exchange-complete event raises a green global message with the new diamond and
 * gold totals.
 */
using UnityEngine;
using GarreTro;
using UnityEngine.UI;
using Tools;
using EventHandleModel;
using HallEvent;
using DG.Tweening;
using MiniJSON;
using System.Collections.Generic;

using HallInterface;




public class ExchangeCenter: MonoBehaviour
{
    Transform Content;
    /// <summary>
    /// Index 0 holds the template row found in Awake and later indices hold clones; position i
    /// shows entry i of the latest list.
    /// </summary>
    List<ExchangeItem> ExchangeItemList = new List<ExchangeItem>();

    void Awake()
    {
        Content = transform.Find("ScrollView/Viewport/Content");
        Transform tfItem = Content.Find("ExchangeItem");
        if (tfItem)
        {
            ExchangeItem item = tfItem.GetComponent<ExchangeItem>();
            // The template starts hidden so that an empty list shows no placeholder row; setItem
            // activates it when entry 0 arrives.
            tfItem.gameObject.SetActive(false);
            ExchangeItemList.Add(item);
     
        }

        AddEventListener();
    }

    void OnDestroy()
    {
        RemoveEventListener();
    }

    void AddEventListener()
    {
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event, OnEventListUpdate);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ExchangeMoneyComplete_Event, OnExchangeComplate);
    }

    void RemoveEventListener()
    {
        // Instance may already be null while the scene is torn down, so removal is skipped in that
        // case.
        if (HNBehaviourSingleton<EventCenter>.Instance != null)
        {
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ExchangeMoneyComplete_Event, OnExchangeComplate);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ExchangeMoneyItemsReceived_Event, OnEventListUpdate);
        }
    }

    void OnExchangeComplate(IEvent i)
    {
        ExchangeMoneyCompleteEvent e = (ExchangeMoneyCompleteEvent)i;
        string content = string.Format("当前钻石:{0},当前金币:{1},兑换成功的金币:{2}", e.result.iUserDiamond, e.result.iUserMoney, e.result.iExchangedMoney);
        TELLENORGlobalShowMessageEvent ev = new TELLENORGlobalShowMessageEvent();
        ev.Msg = content;
        ev.color = Color.green;
        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(ev);
    }

    void OnEventListUpdate(IEvent e)
    {
        // Hides the loading tip that requestExchangeList shows.
        TextTipView.Instance.Hide();

        ExchangeMoneyListEvent ev = e as ExchangeMoneyListEvent;

        int i = 0;
        foreach (MSG_GP_MoneyExchage_List m in ev._exchangeList)
        {
            setItem(i, m);
            ++i;
        }

        if(i > 0)
        {
            //更新contnet大小
            GridLayoutGroup gridcom = Content.GetComponent<GridLayoutGroup> ();
            RectTransform rect = Content.transform as RectTransform;
            if (gridcom && rect )
            {
                // Setting the content rect to the grid's preferred width and height lets the
                // scroll view reach every row.
                rect.sizeDelta = new Vector2 (gridcom.preferredWidth, gridcom.preferredHeight);
            } 
            Content.gameObject.SetActive(true);
        }else
        {
            Content.gameObject.SetActive(false);
        }

      
    }

    /// <summary>
    /// An existing row at i is reused; when i equals Count, a clone of the template is appended.
    /// With only the template and 3 entries, i = 0 reuses it, and i = 1 and 2 each append a clone,
    /// leaving 3 rows.
    /// </summary>
    void setItem(int i, MSG_GP_MoneyExchage_List l)
    {
        if(ExchangeItemList.Count < i)
        {
            
            return;
        }
     

        ExchangeItem item = null;
        if(ExchangeItemList.Count == i)
        {
            GameObject obj = GameObject.Instantiate(ExchangeItemList[0].gameObject);
            obj.transform.SetParent(Content);
            obj.transform.localScale = Vector3.one;
            item = obj.GetComponent<ExchangeItem>();
            item.setItemData(l);
            ExchangeItemList.Add(item);
        }
        else
        {
         
            item = ExchangeItemList[i];
        }
        // A clone of the hidden template starts inactive, and updateData draws nothing until Awake
        // has found the text children. Activating the row first lets that Awake run before the
        // data is applied, provided Content is active.
        item.gameObject.SetActive(true);
        item.setItemData(l);
    }


    public void requestExchangeList()
    {
        // The tip is given a 10-second duration, and OnEventListUpdate hides it when the list
        // arrives.
        TextTipView.Instance.ShowTip("正在获取兑换列表...", 10.0f);
        GameController.Instance.GetContent<ShopContent>().RequestGoldList();
    }
  

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Shows one exchange offer. Awake finds child widgets by name and wires the buy button, and
/// setItemData stores the offer and redraws it.
/// </summary>
public class ExchangeItem : MonoBehaviour
{
    MSG_GP_MoneyExchage_List? item_data;
    Text exchange_text;
    Text given_text;
    Image icon_image;

    public void setItemData(MSG_GP_MoneyExchage_List item)
    {
        item_data = item;
        updateData();
    }

    void updateData()
    {

        // Nothing is drawn until an offer is set and Awake has found both text children.
        if (item_data != null && exchange_text && given_text)
        {
            string content = string.Format("{0}个钻石兑换{1}个金币", item_data.Value.costDiamond, item_data.Value.exchangeCount);
            if (exchange_text)
            {
                exchange_text.text = content;
            }
            

            // The gift line appears only for a positive reward; otherwise it is hidden, which
            // clears it on reused rows.
            if (item_data.Value.rewardCount > 0)
            { 
                string given = string.Format("赠送金币：{0}", item_data.Value.rewardCount);
                given_text.text = given;
                given_text.gameObject.SetActive(true);
            }else
            {
                given_text.gameObject.SetActive(false);
            }

            int iconIndex = 1;
            // Tiers use inclusive upper bounds: 10 gives 1, 25 gives 3, 300 gives 5 and 301 gives
            // 6. The sprite icon_gold_N is then loaded from hall/others.
            if(item_data.Value.exchangeCount <= 10)
            {
                iconIndex = 1;
            }else if(item_data.Value.exchangeCount <= 20)
            {
                iconIndex = 2;
            }else if(item_data.Value.exchangeCount <= 50)
            {
                iconIndex = 3;
            }else if(item_data.Value.exchangeCount <= 100)
            {
                iconIndex = 4;
            }else if(item_data.Value.exchangeCount <= 300)
            {
                iconIndex = 5;
            }else
            {
                iconIndex = 6;
            }
            icon_image.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("icon_gold_"+ iconIndex, "hall/others");
        }
    }

    void Awake()
    {
        Transform t = gameObject.transform.Find("exchange_text");
        if (t)
        {
            exchange_text = t.GetComponent<Text>();
        }

        t = gameObject.transform.Find("given_text");
        if (t)
        {
            given_text = t.GetComponent<Text>();
        }

        t = gameObject.transform.Find("BuyButton");
        if (t)
        {
            t.GetComponent<Button>().onClick.AddListener(onExchangeClick);
        }

        t = gameObject.transform.Find("Diamond");
        if(t)
        {
            icon_image = t.GetComponent<Image>();
        }
    }

    void onExchangeClick()
    {
        if (item_data != null)
        {
            GameController.Instance.GetContent<ShopContent>().RequestExchangeGoldItem(item_data.Value.id);
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
