/*
 * A Unity window that shows one player's profile. Awake finds its Text, Image and Button children
 * by fixed hierarchy paths and wires the background and close button to hide the window.
 * PlayerInfo turns the network player struct into plain fields, and InitByPlayerInfo writes those
 * fields into the cached UI. Closing only deactivates the GameObject, so the same window can be
 * reopened and filled again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class PlayerInfoWindow : MonoBehaviour
    {
        /// <summary>
        /// Strings are decoded from sbyte arrays by HNNetToolKit, and numeric flags become bools.
        /// </summary>
        public class PlayerInfo
        {
            public int userId;
            public string nickName;
            public bool sex;    //T ： M   F : W
            public Int64 Money;
            public Int64 Diamond;
            public string Wechat;
            public bool isMobileNo;
            public bool isOnline;
            public string sign;
            public string logoName;

            public PlayerInfo(ClientPlat.MSG_GP_PLAYER_INFO info)
            {
                this.userId = info.userId;
                this.nickName = Tools.HNNetToolKit.Instance.SbyteArrayToString(info.nickName);
                // Each flag is compared by its text against "0", so any nonzero value is true; for
                // example, bBoy 1 gives sex true, which shows the male label and "他的财富".
                this.sex = (info.bBoy.ToString() != "0");
                this.Money = info.i64Money;
                this.Diamond = info.i64RMB;
                this.Wechat = Tools.HNNetToolKit.Instance.SbyteArrayToString(info.szMSNID);
                this.isMobileNo = (info.isMobileNo.ToString() != "0");
                this.isOnline = (info.isOnline.ToString() != "0");
                this.sign = Tools.HNNetToolKit.Instance.SbyteArrayToString(info.szSignDescr);
                // The logo ID becomes decimal text; for example, ID 3 gives "3", and the sprite
                // name then becomes "Hall_icon_3".
                this.logoName = "" + info.bLogoID;

            }
        }

        private Text taDeCaiFu;
        private Text goldText;
        private Text diamondText;
        private Text nickNameText;
        private Text maleText;
        private Text femaleText;
        private Text wechatText;
        private Text signatureText;
        private Text isOnlineText;
        private Text isBindPhoneText;
        private Text idText;
        private Image imageBlur;
        private Button ReturnButton;
        private Image iconImage;

        private void Awake()
        {
            // Each path must match the prefab exactly; if a child is renamed or moved, Find
            // returns null, GetComponent throws, and Awake stops partway through.
            iconImage = transform.Find("bg/LeftPanel/Icon").GetComponent<Image>();
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            taDeCaiFu = transform.Find("bg/LeftPanel/Text").GetComponent<Text>();
            goldText = transform.Find("bg/LeftPanel/Text_Gold").GetComponent<Text>();
            diamondText = transform.Find("bg/LeftPanel/Text_Diamond").GetComponent<Text>();
            nickNameText = transform.Find("bg/RightPanel/nick/NormalPanel/NickName").GetComponent<Text>();
            maleText = transform.Find("bg/RightPanel/sex/NormalPanel/Text_nan").GetComponent<Text>();
            femaleText = transform.Find("bg/RightPanel/sex/NormalPanel/Text_nv").GetComponent<Text>();
            wechatText = transform.Find("bg/RightPanel/wechat/Text").GetComponent<Text>();
            signatureText = transform.Find("bg/RightPanel/Signature/Text").GetComponent<Text>();
            isOnlineText = transform.Find("bg/RightPanel/IsOnline/Text").GetComponent<Text>();
            isBindPhoneText = transform.Find("bg/RightPanel/phone/phoneNum").GetComponent<Text>();
            idText = transform.Find("bg/RightPanel/UserId/UserId").GetComponent<Text>();
            ReturnButton = transform.Find("bg/CloseButton").GetComponent<Button>();

            // The blurred background must carry a Button, so a click outside the panel closes the
            // window just like the close button.
            imageBlur.GetComponent<Button>().onClick.AddListener(CloseBtn);
            ReturnButton.onClick.AddListener(CloseBtn);
        }

        private void OnEnable()
        {
            // Both gender labels start hidden so a previous player's label does not show before
            // InitByPlayerInfo runs.
            maleText.gameObject.SetActive(false);
            femaleText.gameObject.SetActive(false);
        }


        private void OnDisable()
        {
        }
        public void CloseBtn()
        {
            // Only deactivates the window; the cached references and click listeners stay in place
            // for the next open.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Call this after the window is active: the cached fields exist only once Awake has run,
        /// and activating the window afterwards runs OnEnable, which hides both gender labels
        /// again.
        /// </summary>
        public void InitByPlayerInfo(PlayerInfo playerInfo)
        {
            taDeCaiFu.text = playerInfo.sex ? "他的财富" : "她的财富";
            goldText.text = UtilsTool.GetMoneyStringByLong(playerInfo.Money);
            diamondText.text = UtilsTool.GetMoneyStringByLong(playerInfo.Diamond);
            idText.text = playerInfo.userId.ToString();
            nickNameText.text = playerInfo.nickName;
            maleText.gameObject.SetActive(playerInfo.sex);
            femaleText.gameObject.SetActive(!playerInfo.sex);
            wechatText.text = playerInfo.Wechat;
            signatureText.text = playerInfo.sign;
            isBindPhoneText.text = playerInfo.isMobileNo ? "已绑定" : "未绑定";
            isOnlineText.text = playerInfo.isOnline ? "正在线上" : "已离线";
            // Builds the sprite name from the prefix and logoName, then loads it through the
            // resource cache from "hall/others".
            iconImage.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("Hall_icon_" + playerInfo.logoName, "hall/others");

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

}
