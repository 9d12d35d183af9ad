/*
 * Loads the shop's goods list from a web URL, parses the JSON into Goods records and shows one
 * GoodItem per record in a scroll view. The template item under Content is the first pooled entry;
 * extra entries are cloned from it and kept in GoodItems for reuse on later loads. Parsing runs in
 * the HTTP callback, and item creation is sent to the main thread through Loom. GoodList is
 * cleared on each request and on disable, so price lookups see only the latest load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Tools;
using MiniJSON;

namespace HallUI
{
    public class GoodsManager : MonoBehaviour
    {
        Transform Content;
        /// <summary>
        /// Pool of item views; index 0 is the template found in Awake and serves as the clone
        /// source.
        /// </summary>
        public List<GoodItem> GoodItems = new List<GoodItem>();
        public List<Goods> GoodList = new List<Goods>();

        void Awake()
        {
            Content = transform.Find("ScrollView/Viewport/Content"); 
            Transform item = Content.Find("ShopItem");
            GoodItem goodItem = item.GetComponent<GoodItem>();
            GoodItems.Add(goodItem);
        }

        /// <summary>
        /// Clearing first means a repeated request replaces the list rather than appending to it.
        /// </summary>
        public void StartRequestGoodsList()
        {
            HNLogger.Log("请求获取商品列表....", "GoodsManager", "StartRequestGoodsList");
            GoodList.Clear();
            RequestGoodsList();
        }

        void RequestGoodsList()
        {
            string url = Tools.HNSingleton<ClientPlat.WebConfig>.Instance.getGoodsListUrl();
            TextTipView.Instance.ShowTip("正在加载商品列表...", 10);
            HNHttpDwon.DoGet(url, RequestGoodsListCallback).StartDown();
        }

        private void RequestGoodsListCallback(HNHttpDwon down)
        {
            // On an HTTP error it returns without hiding the tip or building items.
            if (down.HaveError)
            {
                return;
            }
            Loom.DispatchToMainThread(TextTipView.Instance.Hide);

            string msg = down.GetResponseText();
            ParseGoodsList(msg);
        }

        void ParseGoodsList(string jsonStr)
        {
            HNLogger.Log(jsonStr, "GoodsManager", "ParseGoodsList");
            // ID, PayRMB and PayChip arrive as strings and are parsed. A parse error or missing
            // key ends the loop, and the exception is logged. Goods added before the failure are
            // kept; if the third entry fails, the first two remain.
            if (!string.IsNullOrEmpty(jsonStr))
            {
                try
                {
                    Dictionary<string, object> dict = HNJson.Deserialize(jsonStr) as Dictionary<string, object>;
                    List<object> goodsList = dict["list"] as List<object>;
                    for (int i = 0; i < goodsList.Count; i++)
                    {
                        //保存游戏信息数据
                        Dictionary<string, object> gameItem = goodsList[i] as Dictionary<string, object>;
                        Goods goods = new Goods();
                        goods.ID = int.Parse((string)gameItem["ID"]);
                        goods.PayRMB = double.Parse((string)gameItem["PayRMB"]);
                        goods.PayChip = int.Parse((string)gameItem["PayChip"]);
                        goods.Remark = (string)gameItem["Remark"];
                        goods.GameType = (string)gameItem["GameType"];
                        GoodList.Add(goods);
                    }
                }
                catch (Exception e)
                {
                    HNLogger.Log(e.Message + "/n/n" + e.StackTrace);
                }
            }
            // 商品数据创建在主线程运行
            HNLogger.Log("1111111111");
            // Dispatched even when the text was empty or parsing failed, so an empty list still
            // reaches the no-goods message.
            Loom.DispatchToMainThread(CreatGoodItems);
        }

        void CreatGoodItems()
        {
            PayControl.Instance.requested = true;

            string log = string.Format("创建商品列表：" + GoodList.Count);
            HNLogger.Log(log, "GoodsManager", "CreatGoodItems");
            // Pooled items are refilled in order. Once i passes the pool size, item 0 is cloned,
            // parented to Content, rescaled to one and added to the pool. For 5 goods and a pool
            // of 2, items 0 and 1 are reused and 3 clones are made.
            if (GoodList.Count > 0)
            {
                for (int i = 0; i < GoodList.Count; i++)
                {
                    Goods goods = GoodList[i];
                    if (i < GoodItems.Count)
                    {
                        GoodItem goodItem = GoodItems[i];
                        goodItem.Init(goods);
                        goodItem.Show();
                        goodItem.gameObject.SetActive(true);
                    }
                    else
                    {
                        GameObject goodsItem = GameObject.Instantiate(GoodItems[0].gameObject);
                        goodsItem.transform.SetParent(Content);
                        goodsItem.transform.localScale = Vector3.one;
                        GoodItem goodItem = goodsItem.GetComponent<GoodItem>();
                        goodItem.Init(goods);
                        goodItem.Show();
                        goodItem.gameObject.SetActive(true);
                        GoodItems.Add(goodItem);
                    }
                }
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("暂时没有商品出售，敬请期待!");
            }
        }

        /// <summary>
        /// Returns the PayRMB of the first goods whose Remark matches, as a string, or an empty
        /// string when none matches.
        /// </summary>
        public string GetGoodPriceByRemark(string remark)
        {
            foreach (Goods goods in GoodList)
            {
                if (remark == goods.Remark)
                {
                    return goods.PayRMB + string.Empty;
                }
            }

            return string.Empty;
        }

        void OnDisable()
        {
            GoodList.Clear();
        }
    }

}
