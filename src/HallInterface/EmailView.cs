/*
 * Shows the mail list page and turns mail events from the event center into rows cloned from a
 * hidden template. Refresh asks the content object for the list, and the reply arrives as
 * Hall_MailInit_Event, which ShowMailList turns into rows. Each row is named after its mail id.
 * That name is how a click on a row's button is mapped back to a reward request, and how a
 * Hall_MailRead_Event reply finds the row to mark as read. The item1 and item2 fields are scratch
 * state shared by the row builder and the reward popup, so each use overwrites them.
 */
using System;
using System.Collections.Generic;
using EventHandleModel;
using CellInteraction;
using UnityEngine;
using UnityEngine.UI;
using Tools;
using HallUI;
using HallEvent;

namespace HallInterface
{
    public class EmailView : UIPageBase
    {
        /// <summary>
        /// Mail content object fetched from GameController in Init; it sends the list and reward
        /// requests and holds DataList.
        /// </summary>
        private EmailContent _Content;

        //return 
        private Button ReturnBtn;

        private ScrollRect scorll;

        private GameObject NoMsgContent;
        private GameObject MsgContent;

        /// <summary>
        /// Hidden template row; InstantiateDemo clones it under the same parent for every mail.
        /// </summary>
        private GameObject EmailDemo;

        /// <summary>
        /// Rows created for the current list; SetEmailAsRead searches it by row name.
        /// </summary>
        private List<GameObject> emailList = new List<GameObject>();

        /// <summary>
        /// Reward items of the row or reply being processed, written just before ShowRewordIconText
        /// or the reward popup reads them.
        /// </summary>
        private HallItem item1;
        private HallItem item2;

        /// <summary>
        /// Send time of the row being built, in seconds since 1970, read by GetTimeSpan.
        /// </summary>
        private long EmailTime;

        public EmailView()
            : base()
        {
        }

#region UIPageBase Implementation
        protected override void Init()
        {
            base.Init();

            type = UIType.Fixed;
            uiCollider = UICollider.Fuzzy;
            mode = UIMode.HideOther;

            // Looked up once here, so every later request from this page goes through the same
            // content object.
            _Content=GameController.Instance.GetContent<EmailContent>();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            ReturnBtn = Bind<Button>("ReturnBtn");
            NoMsgContent = Bind<Transform>("NoMsgContent").gameObject;
            MsgContent = Bind<Transform>("MsgContent").gameObject;
            // The same MsgContent node supplies both its GameObject, for show and hide, and its
            // ScrollRect, for locking scrolling.
            scorll = Bind<ScrollRect>("MsgContent");
            EmailDemo = Bind<Transform>("MsgContent/Mask/Content/EmailDemo").gameObject;
        }

        protected override void EventBind()
        {
            base.EventBind();
            ReturnBtn.onClick.AddListener(ActiveBindEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_MailInit_Event, ShowMailList, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_MailRead_Event, ShowMaiLRead, false);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            // When the EventCenter singleton is already gone there is nothing to unregister from,
            // so the method returns early.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_MailInit_Event, ShowMailList);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_MailRead_Event, ShowMaiLRead);
        }

        /// <summary>
        /// Closing destroys every row and clears both the row list and the content's DataList
        /// before the base class handles the page itself, so the next open starts empty.
        /// </summary>
        public override void ActiveBindEvent()
        {
            foreach (var item in emailList)
            {
                if (item!=null)
                {
                    GameObject.Destroy(item);
                }
            }
            _Content.DataList.Clear();
            emailList.Clear();
            base.ActiveBindEvent();
        }
#endregion

#region 创建邮件界面
        /// <summary>
        /// Handles the list reply: sorts the mails, removes the old rows, then either shows the
        /// empty placeholder or builds one row per mail.
        /// </summary>
        private void ShowMailList(IEvent evt)
        {
            MailInitEvent parameter = evt as MailInitEvent;
            // The sort happens before rows are created. InitEmailList then moves unread rows to
            // the top and read rows to the bottom, one at a time.
            parameter.mailList.Sort();

            foreach (var item in emailList)
            {
                if (item != null)
                {
                    GameObject.Destroy(item);
                }
            }

            if (parameter.mailList.Count == 0)
            {
                IsEmailEmptyShow(true);
            }
            else
            {
                IsEmailEmptyShow(false);
                foreach (var item in parameter.mailList)
                {
                    InitEmailList(item);
                }
            }
            // Empties the event's list once rows are built, so anything that reads the same list
            // object later finds it empty.
            parameter.mailList.Clear();

        }

        /// <summary>
        /// Passing true shows the "no mail" panel, hides the list, and turns off vertical
        /// scrolling; passing false does the opposite.
        /// </summary>
        private void IsEmailEmptyShow(bool show)
        {
            NoMsgContent.SetActive(show);
            MsgContent.SetActive(!show);
            scorll.vertical = !show;
        }

        /// <summary>
        /// Null entries are skipped. Moving each new unread row to the front reverses their order:
        /// with unread mails A then B in the list, B ends up above A. Each read row goes to the
        /// end, so read rows keep the list's order below the unread ones.
        /// </summary>
        private void InitEmailList(EmailItem data)
        {
            if (data != null)
            {
                GameObject obj = InstantiateDemo(data.mailId);

                SetEmailDetails(obj, data);

                emailList.Add(obj);

                if (data.hasRead)
                {
                    obj.transform.SetAsLastSibling();
                }
                else
                {
                    obj.transform.SetAsFirstSibling();
                }
            }
        }

        /// <summary>
        /// Fills one cloned row. The paths given to Find must match the template's hierarchy, or
        /// the GetComponent call fails on a missing child.
        /// </summary>
        private void SetEmailDetails(GameObject item, EmailItem data)
        {
            if (item!=null)
            {
                Image Icon = item.transform.Find("Icon").GetComponent<Image>();
                Text Title = item.transform.Find("Title").GetComponent<Text>();
                Text MailContext = item.transform.Find("ContentBG/ContentText").GetComponent<Text>();
                Text reward1 = item.transform.Find("ContentBG/rewardText1").GetComponent<Text>();
                Text reward2 = item.transform.Find("ContentBG/rewardText2").GetComponent<Text>();
                Image icon1 = item.transform.Find("ContentBG/rewardIcon1").GetComponent<Image>();
                Image icon2 = item.transform.Find("ContentBG/rewardIcon2").GetComponent<Image>();
                Text mailTiime = item.transform.Find("TimeBG/Time").GetComponent<Text>();
                Button GetBtn = item.transform.Find("Buttons/GetBtn").GetComponent<Button>();
                GameObject CompleteImage = item.transform.Find("Buttons/Recieved").gameObject;


                Icon.sprite = Content.Utils.GetResourceByPath<Sprite>(GetIconName(data.mailIcon));
                Title.text = data.title;
                MailContext.text = data.content;
                // Fills the shared item fields that ShowRewordIconText reads on the next line, so
                // these two calls must come before it.
                item1 = CurrencyItem.CreateItem(data.rewardItemId1, data.rewardItemCount1);
                item2 = CurrencyItem.CreateItem(data.rewardItemId2, data.rewardItemCount2);
                ShowRewordIconText(icon1,icon2,reward1,reward2);

                // GetTimeSpan reads EmailTime instead of taking a parameter, so EmailTime has to
                // be set first.
                EmailTime = data.time;
                mailTiime.text = GetTimeSpan();
                SetGetBtnAndCompleteImage(GetBtn, CompleteImage, data);

            }
        }

        /// <summary>
        /// Compares calendar dates only, not elapsed hours. A mail sent at 23:50 yesterday and
        /// viewed at 00:10 gives a one-day span and shows "1天前". A span of zero or less shows "今天".
        /// </summary>
        private string GetTimeSpan()
        {
            // Local midnight of 1 January 1970, the base to which the stored seconds are added.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            System.DateTime currentTime = startTime.AddSeconds(EmailTime);
            TimeSpan span = DateTime.Now.Date - currentTime.Date;
            string time;

            if (span.Days >= 1)
            {
                time = string.Format("{0}天前", span.Days);
            }
            else
            {
                time = "今天";
            }

            return time;
        }

        /// <summary>
        /// An unread mail shows the action button wired to OnGetBtn and hides the received mark. A
        /// read mail does the reverse, moves its row to the bottom, and returns before the label is
        /// set.
        /// </summary>
        private void SetGetBtnAndCompleteImage(Button GetBtn, GameObject complete, EmailItem data)
        {
            if (!data.hasRead)
            {
                GetBtn.gameObject.SetActive(true);
                EventTriggerListener listerner = EventTriggerListener.Get(GetBtn.gameObject);
                listerner.onClick += OnGetBtn;
                complete.SetActive(false);
            }
            else
            {
                GetBtn.gameObject.SetActive(false);
                complete.SetActive(true);
                // GetBtn sits at Buttons/GetBtn inside the row, so its grandparent is the row
                // itself.
                GetBtn.transform.parent.parent.SetAsLastSibling();
                return;
            }

            // Type 1 gets the collect label and type 0 the read label; any other type keeps the
            // template's text.
            if (data.mailType == 1)
            {
                GetBtn.transform.Find("Text").GetComponent<Text>().text = "领取";
            }
            else if (data.mailType == 0)
            {
                GetBtn.transform.Find("Text").GetComponent<Text>().text = "阅读";
            }
        }

        /// <summary>
        /// Recovers the mail id from the row's name, which InstantiateDemo set. A name that does
        /// not parse as an int sends no request.
        /// </summary>
        private void OnGetBtn(GameObject go)
        {
            string name = go.transform.parent.parent.gameObject.name;
            int mailID = 0;

            bool IsNumber = int.TryParse(name, out mailID);

            if (IsNumber)
            {
                _Content.RequestGetReward(mailID);
            }
        }

        /// <summary>
        /// When an item is null, the text is set to "0" but the icon and text keep whatever active
        /// state the template gave them.
        /// </summary>
        private void ShowRewordIconText(Image icon1,Image icon2,Text no1,Text no2)
        {
            if (item1 != null)
            {
                icon1.sprite = item1.GetSprite();
                no1.text = "x" + item1.Count.ToString();
                icon1.gameObject.SetActive(true);
                no1.gameObject.SetActive(true);
            }
            else
            {
                no1.text = "0";
            }

            if (item2 != null)
            {
                icon2.sprite = item2.GetSprite();
                no2.text = "x" + item2.Count.ToString();
                icon2.gameObject.SetActive(true);
                no2.gameObject.SetActive(true);
            }
            else
            {
                no2.text = "0";
            }

        }

        /// <summary>
        /// Maps the mail's icon number to a sprite path; 0 and any unlisted value share the same
        /// sprite.
        /// </summary>
        private string GetIconName(int num)
        {
         
            switch (num)
            {
                case 0:
                    return "Sprites/Youjian";
                case 1:
                    return "Sprites/Jingbi";
                case 2:
                    return "Sprites/libao";
                default:
                    return "Sprites/Youjian";
            }
        }

        /// <summary>
        /// Scale is reset to 1 after SetParent, and the row is named with the mail id that OnGetBtn
        /// and SetEmailAsRead rely on.
        /// </summary>
        private GameObject InstantiateDemo(int mailID)
        {
            GameObject mailDemo = GameObject.Instantiate(EmailDemo) as GameObject;
            mailDemo.transform.SetParent(EmailDemo.transform.parent);
            mailDemo.transform.localScale = new Vector3(1, 1, 1);
            mailDemo.name = mailID.ToString();
            mailDemo.SetActive(true);
            return mailDemo;
        }
#endregion

#region 创建读取邮件界面

        /// <summary>
        /// Handles the reward reply. Any non-zero errorCode is ignored completely. On success it
        /// marks the row as read, updates the user's gold and diamonds, and then pops up the reward
        /// items.
        /// </summary>
        private void ShowMaiLRead(IEvent evt)
        {
            MailReadEvent parameter = evt as MailReadEvent;
            if (parameter.reward.errorCode != 0)
                return;

            //刷新当前邮件为已经读取
            SetEmailAsRead(parameter.reward.mailId);

            AddUserMoneyAndDiamond(parameter.reward);

            ShowOtherGoods(parameter.reward);
        }

        /// <summary>
        /// Only items that exist and have a non-zero count go into the popup, so the array passed
        /// can be empty.
        /// </summary>
        private void ShowOtherGoods(MSG_SC_MailReward reward)
        {
            item1 = CurrencyItem.CreateItem(reward.itemId1, reward.count1);
            item2 = CurrencyItem.CreateItem(reward.itemId2, reward.count2);

            List<HallItem> temp = new List<HallItem>();

            if (item1 != null)
            {
                if (item1.Count != 0)
                {
                    temp.Add(item1);
                }
            }

            if (item2 != null)
            {
                if (item2.Count != 0)
                {
                    temp.Add(item2);
                }
            }

            PopReward.ShowReward(null, "邮件奖励", temp.ToArray());

        }

        private void AddUserMoneyAndDiamond(MSG_SC_MailReward reward)
        {
            //发放奖励
            _Content.userInfo.Money = reward.gold;
            // Both money and diamonds are assigned from the reply rather than added to the current
            // values.
            _Content.userInfo.Diamond = reward.diamond;
        }


        /// <summary>
        /// Matches rows by comparing each name with the id's string form, then swaps the button for
        /// the received mark and moves the row to the bottom.
        /// </summary>
        private void SetEmailAsRead(int mainID)
        {
            foreach (var item in emailList)
            {
                if (item!=null&&item.name == mainID.ToString())
                {
                    GameObject getBtn = item.transform.Find("Buttons/GetBtn").gameObject;
                    GameObject recieved = item.transform.Find("Buttons/Recieved").gameObject;

                    getBtn.SetActive(false);
                    recieved.SetActive(true);

                    item.transform.SetAsLastSibling();
                }
            }
        }

#endregion

        /// <summary>
        /// Each refresh sends a new list request; the rows are rebuilt when the reply event
        /// arrives.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            _Content.RequestEmailList();
        }



    }
}
