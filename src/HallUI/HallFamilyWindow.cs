/*
 * A window showing family notices fetched over HTTP. Awake loads the row template, finds the
 * children and sends a GET request. The callback parses the JSON into FamilyItem records, sorts
 * them by ID, sets RequestOver and hands row creation to the main thread through Loom. If the
 * window is enabled before the request finishes, it shows a waiting tip and sets IsWaiting;
 * CreatItems hides the tip and ReturntoNoticePanel clears the flag. Clicking a row finds the
 * notice by ID and shows its content in a message box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Tools;
using UnityEngine.UI;
using System.Text;
using MiniJSON;
using ShareData;
using ClientPlat;

namespace HallUI
{
    public class HallFamilyWindow : MonoBehaviour
    {
        /// <summary>
        /// Filled only by parsing and never cleared; in this class the request is sent from Awake
        /// alone, so it is filled once per instance.
        /// </summary>
        List<FamilyItem> FamilyContents = new List<FamilyItem>();
        /// <summary>
        /// Set before row creation is dispatched, so an enable after parsing goes straight to the
        /// list view even if the rows are not built yet.
        /// </summary>
        bool RequestOver = false;
        bool IsWaiting = false;

        GameObject NoticeItemObject;
        Transform NoticePanel;
        GridLayoutGroup ItemParent;

        RectTransform NoticeContentPanel;
        bool _init = false;
        ScrollRect scroll;
        Text NoticeContentText;
        Button ReturnButton;

        void Awake()
        {
            NoticeItemObject = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("FamilyNoticeItem", "hall/others");
            FindChild();
            RequestNotice();
        }

        void OnEnable()
        {
            HallUIControl.Instance.OnPropWindow = true;
            if (!RequestOver)
            {
            	TextTipView.Instance.ShowTip("正在请求中...请稍后..",10);
                IsWaiting = true;
                return;
            }

            ReturntoNoticePanel();
        }

        public void OnDisable()
        {
            HallUIControl.Instance.OnPropWindow = false;
        }


       
        void FindChild()
        {
            if (_init)
            {
                return;
            }
            NoticePanel = transform.Find("noticePanel");

            // Returns without setting _init, which leaves the other references null.
            if(NoticePanel==null)
            {
                UnityEngine.Debug.LogError("[HallFamilyWindow][FindChild] no find transform child:noticePanel");
                return;
            }

            ItemParent = NoticePanel.Find("Viewport/ItemParent").GetComponent<GridLayoutGroup>();
            // The content panel is reached through its Image's rectTransform, so that child must
            // carry an Image.
            NoticeContentPanel = NoticePanel.Find("NoticeContent").GetComponent<Image>().rectTransform;
            NoticeContentText = NoticeContentPanel.Find("content").GetComponent<Text>();
            ReturnButton = NoticeContentPanel.Find("ReturnButton").GetComponent<Button>();
            ReturnButton.onClick.AddListener(ReturntoNoticePanel);
            ReturnButton.gameObject.SetActive(false);
            scroll = NoticePanel.GetComponent<ScrollRect>();
            _init = true;
        }

        void OnClickActive(GameObject go)
        {
            HallUIControl.Instance.OpenHomeWeb();
        }

        public void CreatItems()
        {

            TextTipView.Instance.Hide();

            for (int i = 0; i < FamilyContents.Count; i++)
            {
                FamilyItem item = FamilyContents[i];
                // Every notice gets a newly instantiated clone with its own FamilyNoticeItemUI.
                // SetContent fills the title and starts the image load, and SetShowItemEvent
                // routes clicks back to ShowItem.
                GameObject clone = GameObject.Instantiate(NoticeItemObject) as GameObject;
                clone.transform.SetParent(ItemParent.transform);
                UtilsTool.ResetTransform(clone.transform);
                FamilyNoticeItemUI comp = clone.AddComponent<FamilyNoticeItemUI>();
                comp.SetContent(item);
                comp.SetShowItemEvent(ShowItem);
            }
        }

        void ReturntoNoticePanel()
        {
            if (IsWaiting)
            {
                TextTipView.Instance.Hide();
                IsWaiting = false;
            }
            ReturnButton.gameObject.SetActive(false);
            NoticeContentPanel.gameObject.SetActive(false);
            ItemParent.gameObject.SetActive(true);

            // Points the scroll view back at the item grid as its content.
            scroll.content =(RectTransform) ItemParent.transform;
        }

        void ShowNoticeContent(string msg)
        {
            NoticeContentText.text = msg;
        }

        public void ShowItem(Int64 NoticeId)
        {
            // Returns the first notice with a matching ID; the int ID is compared as Int64, and no
            // match yields null.
            FamilyItem item = FamilyContents.Find((FamilyItem i) => { return i.ID == NoticeId; });
            if (item == null)
            {
                UnityEngine.Debug.LogError("no find SysNoticeItem  id:" + NoticeId);
                return;
            }
            string content = item.Content;
            MessageBox.Show(content);
        }

        void RequestNotice()
        {
            string noticeUrl = HNSingleton<WebConfig>.Instance.getNoticeUrl();
            // The query part is appended with no separator, so any separator character has to be
            // at the end of the configured notice URL.
            StringBuilder URL = new StringBuilder(noticeUrl).Append("Type=GetFamilyList");

            string url = URL.ToString();

            HNLogger.Log("正在请求公告:" + url);


            RequestOver = false;
            HNHttpDwon.DoGet(url, RequestNoticeCallback).StartDown();
        }

         void RequestNoticeCallback(HNHttpDwon down)
        {
            // On error nothing is parsed: RequestOver stays false and no rows are built.
            if (down.HaveError)
            {
                return;
            }

            string NoticeJson = down.GetResponseText();
            PaserNoticeJson(NoticeJson);
        }

         void PaserNoticeJson(string noticeJson)
         {
             HNLogger.Log(noticeJson);
             if (!string.IsNullOrEmpty(noticeJson))
             {
                 // The reply must be an object with a "list" array. Each entry holds string fields
                 // ID, Title, CONTENT and ImgAddress, and ID is cast to string before int.Parse.
                 Dictionary<string, object> list = MiniJSON.HNJson.Deserialize(noticeJson) as Dictionary<string, object>;

                 List<object> noticeItems = list["list"] as List<object>;

                 for (int i = 0; i < noticeItems.Count; i++)
                 {
                      Dictionary<string, object> noticeItem =noticeItems[i] as Dictionary<string, object>;
                      FamilyItem item =new FamilyItem();
                      item.ID = int.Parse((string)noticeItem["ID"]);
                      item.Title = (string)noticeItem["Title"];
                      item.Content = (string) noticeItem["CONTENT"];
                      item.ImaAddress =(string) noticeItem["ImgAddress"];

                      FamilyContents.Add(item);
                 }
                 SortNotice();
                 RequestOver = true;
                 // Rows are Unity objects, so their creation is dispatched to the main thread
                 // instead of running in the HTTP callback.
                 Loom.DispatchToMainThread(CreatItems);
             }
         }

         void SortNotice()
         {
             // Sorts by ascending ID; for example, IDs 7, 2 and 5 become 2, 5 and 7.
             FamilyContents.Sort((FamilyItem item1, FamilyItem item2) =>
            {
                if (item1.ID > item2.ID)
                {
                    return 1;
                }
                else if (item1.ID == item2.ID)
                {
                    return 0;
                }
                else if (item1.ID < item2.ID)
                {
                    return -1;
                }
                return -1;
            });
         }
    }
}
