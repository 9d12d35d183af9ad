/*
 * Displays one mail row and handles claiming its reward. HallMailView passes in a decoded
 * MSG_SC_MailEntity through InitData, and ShowInfo copies those fields into the row's child
 * objects. A click on the enabled button asks MailSocket to claim the reward for this mailId. Each
 * active row listens for MailReadEvent, keeps only the reply whose mailId matches, and on success
 * marks itself read, redraws, and writes the returned gold and diamond into the user data. Awake
 * must run before ShowInfo, which uses the child references Awake finds.
 */
using System;
using EventHandleModel;
using HallEvent;
using ClientPlat;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class MailItem : MonoBehaviour
    {
        public enum MailType
        {
            canRead,
            canGetReward,
        }
        public Transform ImageLight;
        public Transform ImageDark;
        public Transform TitleIcon;
        public Text TextTitle;
        public Text TextContent;
        public Text TextMailTime;
        public Transform ButtonEnable;
        public Transform ButtonDisable;
        public Transform showReward1;
        public Transform showReward2;

        //邮件Id
        public int mailId;
        //邮件标题
        public string title;
        //邮件内容
        public string content;
        //邮件类型
        public MailType type;
        //角标样式
        public int mailTitleIcon;
        //邮件道具
        public HallItem item1;
        //邮件道具2
        public HallItem item2;
        //是否已读
        public bool hasRead;

        private long time;
        public long Time
        {
            get
            {
                return time;
            }

            set
            {
                time = value;
            }
        }

        /// <summary>
        /// 获取时间格式 转换成string 的时间
        /// 本地时间
        /// </summary>
        /// <returns></returns>
        public string GetTimeSpan()
        {
            // time is read as seconds after the epoch shifted into the local time zone. Only
            // calendar dates are compared, so a mail from 23:59 yesterday viewed at 00:01 shows 1
            // day. A mail from today or a later date shows the today label, because Days is then 0
            // or negative.
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime dt = dtStart.AddSeconds(time);
            TimeSpan nDiff = DateTime.Now.Date - dt.Date;

            string nTime;

            if (nDiff.Days >= 1)
            {
                nTime = string.Format("{0}天前", nDiff.Days);
            }
            else
            {
                nTime = "今天";
            }
            return nTime;
        }


        public void InitData(MSG_SC_MailEntity mailEntity)
        {
            mailId = mailEntity.mailId;
            title = HNNetToolKit.Instance.SbyteArrayToString(mailEntity.title);
            content = HNNetToolKit.Instance.SbyteArrayToString(mailEntity.content);
            // Server type 0 becomes canRead and every other value becomes canGetReward; canRead
            // rows hide the whole button area in ShowInfo.
            type = (MailType)((mailEntity.mailType == 0) ? 0 : 1);
            mailTitleIcon = mailEntity.mailIcon;
            // Item id 0 means the slot is empty. Both slots are cleared first, so a pooled row
            // reused for a mail with fewer rewards does not keep its previous item.
            item1 = null;
            item2 = null;
            if (mailEntity.rewardItemId1 != 0)
            {
                item1 = CurrencyItem.CreateItem(mailEntity.rewardItemId1, mailEntity.rewardItemCount1);
            }
            if (mailEntity.rewardItemId2 != 0)
            {
                item2 = CurrencyItem.CreateItem(mailEntity.rewardItemId2, mailEntity.rewardItemCount2);
            }
            // Any non-zero value counts as read.
            hasRead = (mailEntity.hasRead == 0 ? false : true);
            time = mailEntity.time;
        }

        // Use this for initialization
        void Awake()
        {
            ImageLight = transform.Find("Bk/ImageLight");
            ImageDark = transform.Find("Bk/ImageDark");
            TitleIcon = transform.Find("Icon");
            TextTitle = transform.Find("Title").GetComponent<Text>();
            TextContent = transform.Find("Content/Reward/Text_Message").GetComponent<Text>();
            showReward1 = transform.Find("Content/Reward/Item1");
            showReward2 = transform.Find("Content/Reward/Item2");
            TextMailTime = transform.Find("Time/Text").GetComponent<Text>();
            ButtonEnable = transform.Find("Button/Enable");
            ButtonEnable.GetComponentInChildren<Button>().onClick.AddListener(OnClick);
            ButtonDisable = transform.Find("Button/Disable");
        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable means only rows currently shown
            // react to claim replies.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_MailRead_Event, OnRecieveEvent);
            ShowInfo();
        }

        // Use this for initialization
        void Start()
        {
            // A freshly cloned row is activated before InitData runs, so its OnEnable draws empty
            // fields; Start runs later, before the row's first Update, and draws the data set in
            // between.
            ShowInfo();
        }

        void OnDisable()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_MailRead_Event, OnRecieveEvent);
            }
        }

        void ShowInfo()
        {
            // Unread rows show the light background and the enabled button; read rows show the
            // dark background and the disabled one.
            ImageLight.gameObject.SetActive(!hasRead);
            ImageDark.gameObject.SetActive(hasRead);
            ButtonEnable.gameObject.SetActive(!hasRead);
            ButtonDisable.gameObject.SetActive(hasRead);
            SetTitleIcon(mailTitleIcon);
            TextTitle.text = title;
            TextContent.text = content;
            TextMailTime.text = GetTimeSpan();

            // Hiding the slot here is what removes a reward left visible by an earlier mail on the
            // same row.
            if (item1 != null)
            {
                SetReward(showReward1, item1);
            }
            else
            {
                showReward1.gameObject.SetActive(false);
            }
            if(item2 != null)
            {
                SetReward(showReward2, item2);
            }
            else
            {
                showReward2.gameObject.SetActive(false);
            }

            switch (type)
            {
                case MailType.canRead:
                    transform.Find("Button").gameObject.SetActive(false);
                    break;

                case MailType.canGetReward:
                    transform.Find("Button").gameObject.SetActive(true);
                    break;

                default:
                    break;
            }

        }

        void SetTitleIcon(int index)
        {
            // Only the child at the given index is shown, so icon 2 with four children shows the
            // third; an index outside 0..childCount-1 hides all of them.
            for (int i = 0; i < TitleIcon.childCount; i++)
            {
                if (index == i)
                {
                    TitleIcon.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    TitleIcon.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        public void SetReward(Transform trans, HallItem item)
        {
            trans.Find("Image").GetComponent<Image>().sprite = item.GetSprite();
            trans.Find("Text").GetComponent<Text>().text = item.Count.ToString();
            trans.gameObject.SetActive(true);
        }

        public void OnClick()
        {
            HNSingleton<ClientPlat.MailSocket>.Instance.ResquestMailReward(mailId);
        }

        public void OnRecieveEvent(IEvent evt)
        {
            MailReadEvent e = evt as MailReadEvent;
            // Every row receives every reply, so each ignores replies for other mail ids.
            if (e.reward.mailId != mailId) { return; }
            if(e.reward.errorCode != 0)
            {
                //error
                switch (e.reward.errorCode)
                {
                    case 1:
                        PopMessageView.Instance.ShowPopMessage("邮件已领取", 1);
                        break;
                    case 2:
                        PopMessageView.Instance.ShowPopMessage("邮件不存在或已过期", 1);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                hasRead = true;
                ShowInfo();
                // The reply's gold and diamond replace the stored values rather than adding to
                // them.
                GameController.Instance.UserContent.Detail.Money = e.reward.gold;
                GameController.Instance.UserContent.Detail.Diamond = e.reward.diamond;
                // The reward window and message appear only when the first slot holds an item, so
                // a mail with only a second-slot item updates silently. The window receives the
                // counts for item ids 1001 and 1002 from GetRewardCount.
                if (item1 != null)
                {
                    PopRewardWindow001.Instance.SetRewardDetail(GetRewardCount(1001), GetRewardCount(1002), null);
                    PopMessageView.Instance.ShowPopMessage(string.Format("你收到了{0}x{1}", item1.ItemName, item1.Count) + ((item2 != null) ? string.Format("、{0}x{1}", item2.ItemName, item2.Count) : string.Empty), 1);
                }
            }
        }

        private int GetRewardCount(int itemId)
        {
            // Slot 1 is checked before slot 2 and the first match wins; an id in neither slot
            // gives 0. For example, item1 = 1002 × 50 gives 0 for 1001 and 50 for 1002.
            if (item1 != null && item1.ItemId == itemId)
            {
                return item1.Count;
            }
            if (item2 != null && item2.ItemId == itemId)
            {
                return item2.Count;
            }
            return 0;
        }
    }
}
