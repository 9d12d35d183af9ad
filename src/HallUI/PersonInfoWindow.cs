/*
 * Shows the signed-in player's nickname, avatar, gold and diamond counts in the hall, and opens
 * the personal center when tapped. Awake stores the component in the static Instance and caches
 * child widgets. OnEnable subscribes to hall events and refreshes the values from GameController's
 * user detail, and OnDisable unsubscribes, so updates arrive only while the panel is enabled.
 * Start loads the avatar sprite from the resource cache and wires the press animations and buy
 * buttons. The avatar sprite stored here is what other windows read through GetIconSprite.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;
using System;
using EventHandleModel;
using HallEvent;

namespace HallUI
{
    public class PersonInfoWindow : MonoBehaviour
    {
        public static PersonInfoWindow Instance;

        //玩家昵称
        private Text PlayerNameText;

        //玩家金币
        [HideInInspector]
        public Text GoldNumText;

        //玩家钻石
        public Text TokenNumText;

        //玩家头像
        private Image IconImage;

        private Sprite UserIcon = null;

        private Button BtnBuyGold;
        private Button BtnBuyDiamond;

        void Awake()
        {
            // Each new instance overwrites the static reference, so Instance points at the most
            // recently awoken panel.
            Instance = this;
            FindChild();
        }

        // Use this for initialization
        void Start()
        {
            // The avatar is loaded before ShowIcon, because ShowIcon only copies the stored sprite
            // into the image.
            DownLoadUserIcon();
            ShowNickName();
            ShowIcon();
            EventTriggerListener triggle = EventTriggerListener.Get(gameObject);
            triggle.onClick = OnClick;
            // Pressing plays HallUIControl's enter animation on the head frame and avatar, and
            // releasing plays the exit animation.
            triggle.onDown += delegate (GameObject go)
            {
                HallUIControl.ButtonAnimeEnter(transform.Find("headBg").gameObject);
                HallUIControl.ButtonAnimeEnter(IconImage.gameObject);
            };
            triggle.onUp += delegate (GameObject go)
            {
                HallUIControl.ButtonAnimeExit(transform.Find("headBg").gameObject);
                HallUIControl.ButtonAnimeExit(IconImage.gameObject);
            };

            BtnBuyGold.onClick.AddListener(BuyGold);
            BtnBuyDiamond.onClick.AddListener(BuyDiamond);
        }

        void OnEnable()
        {
            // OnEnable runs after Awake, so the cached Text fields are already set when the
            // refresh methods use them.
            AddEventListener();
            UpdateMoneyShow();
            UpdateDiamodShow();
            ShowNickName();
        }

        void OnDisable()
        {
            RemoveEventListener();
        }

        private void FindChild()
        {
            PlayerNameText = transform.Find("PlayerName").GetComponent<Text>();
            GoldNumText = transform.Find("GoldandToken/gold").GetComponent<Text>();
            TokenNumText = transform.Find("GoldandToken/Token").GetComponent<Text>();
            IconImage = transform.Find("head").GetComponent<Image>();
            BtnBuyDiamond = transform.Find("GoldandToken/Line_Token/Button").GetComponent<Button>();
            BtnBuyGold = transform.Find("GoldandToken/line/Button").GetComponent<Button>();
        }

        public void UpdateDiamodShow()
        {
            // Falls back to an empty label while the user detail is not loaded.
            if (GameController.Instance.UserContent.Detail != null)
            {
                TokenNumText.text = GameController.Instance.UserContent.Detail.Diamond.ToString();
            }
            else
            {
                TokenNumText.text = string.Empty;
            }
        }

        //更新钱
        public void UpdateMoneyShow()
        {
            // Any exception while reading or formatting the money, such as a null user detail, is
            // caught and dropped, which leaves the previous gold text in place.
            try
            {
                GoldNumText.text = UtilsTool.GetMoneyStringByLong(GameController.Instance.UserContent.Detail.Money);
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }

        public void BuyDiamond()
        {
        }

        public void BuyGold()
        {
        }

        //更新昵称
        public void ShowNickName()
        {
            // Without user detail the nickname text is left unchanged.
            if (GameController.Instance.UserContent.Detail != null)
            {
                PlayerNameText.text = GameController.Instance.UserContent.Detail.NickName;
            }
        }

        //用户信息显示
        public void SetCharInfoShow(bool value)
        {
            // Hiding the nickname also disables the tap, since OnClick checks that text's active
            // state.
            IconImage.gameObject.SetActive(value);
            PlayerNameText.gameObject.SetActive(value);
            transform.Find("headBg").gameObject.SetActive(value);
            transform.Find("Bk").gameObject.SetActive(value);
        }

        #region 用户头像
        //加载头像
        public void ShowIcon()
        {
            Sprite sprite = GetIconSprite();
            IconImage.sprite = sprite;
        }

        public void SetUserIcon(Sprite sprite)
        {
            // Also stores the sprite so GetIconSprite returns it later; ShowHeadIcon does the
            // same.
            UserIcon = sprite;
            IconImage.sprite = sprite;
        }

        /// <summary>
        /// 保存头像
        /// </summary>
        /// <param name="data"></param>
        /// <param name="path"></param>
        public void SaveIamgeToLocal(byte[] data, string path)
        {
            // Writes the raw bytes to the given path through HNFileTools.
            HNFileTools.WriteFile(path, data);
        }

        public void ShowHeadIcon(Sprite headInfo)
        {
            UserIcon = headInfo;
            IconImage.sprite = headInfo;
        }

        public void DownLoadUserIcon()
        {
            // The cache key is built from the player's LogoID, so LogoID 3 gives "hall_icon_3"
            // under "hall/others". User detail must already be loaded when Start runs.
            SetUserIcon(HNSingleton<ResourceCacheManager>.Instance.GetSprite("hall_icon_" + GameController.Instance.UserContent.Detail.LogoID, "hall/others"));
        }

        public Sprite GetIconSprite()
        {
            return UserIcon;
        }
        #endregion

        #region EventHandle

        private void AddEventListener()
        {
            // Opening the bank refreshes gold, a completed exchange refreshes both counts, and a
            // diamond update refreshes diamonds.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ExchangeMoneyComplete_Event, OnMoneyAndDiamodChanged, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.User_Update_Diamond, OnUpdateDiamond, false);
        }

        private void OnUpdateDiamond(IEvent e)
        {
            UpdateDiamodShow();
        }

        private void OnMoneyAndDiamodChanged(IEvent e)
        {
            UpdateDiamodShow();
            UpdateMoneyShow();
        }

        private void RemoveEventListener()
        {
            // Unregisters only while the EventCenter instance still exists.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ExchangeMoneyComplete_Event, OnMoneyAndDiamodChanged);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.User_Update_Diamond, OnUpdateDiamond);
            }
        }

        private void HandlerBankOpenEvent(IEvent evt)
        {
            UpdateMoneyShow();
        }

        #endregion

        private void OnClick(GameObject go)
        {
            // A tap opens the personal center only while the player info is shown.
            if (PlayerNameText.gameObject.activeSelf)
            {
                HallUIControl.Instance.PropWindow.ShowPersonalCenterWindow();
            }
        }
    }
}
