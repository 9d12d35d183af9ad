/*
 * Shows the local player's name, money and avatar. Awake looks up three child objects, logs an
 * error for any missing object or component, and sets the avatar from the player's logo ID. Name
 * and money arrive later through SetUserInfoUI. The last shown amount is kept in money so
 * SetUserInfoUIOfMoney can apply a change relative to it.
 */
using UnityEngine;
using System;
using RoomInterface;
using HundredBeef;
using UnityEngine.UI;

namespace HundredBeef
{
    public class HBUserInfo : SingletonMono<HBUserInfo>
    {
        Text UserName_Text;
        Text Money_Text;
		Image headIcon;
        private long money = 0;

        public override void Awake()
        {

            Transform test = transform.Find("UserName");
            if(test == null) 
            {
                UnityEngine.Debug.LogError("No Such Object");
            }
            UserName_Text = test.GetComponent<UnityEngine.UI.Text>();
            if (UserName_Text == null) 
            {
                UnityEngine.Debug.LogError("No Such Component");
            }

            test = transform.Find("Money/moneyText");
            if (test == null)
            {
                UnityEngine.Debug.LogError("No Such Object");
            }
            Money_Text = test.GetComponent<UnityEngine.UI.Text>();
            if (Money_Text == null)
            {
                UnityEngine.Debug.LogError("No Such Component");
            }

			test = transform.Find("headIcon");
			if(test == null)
			{
				UnityEngine.Debug.LogError("No Such Object");
			}
			headIcon = test.GetComponent<Image>();
			if(headIcon == null)
			{
				UnityEngine.Debug.LogError("No Such Component");
			}
            SetHeadIcon();
        }
		
        /// <summary>
        /// 设置头像
        /// </summary>
        void SetHeadIcon()
		{
            // For example, LogoID 3 gives the sprite name hall_icon_3, loaded from the hall/others
            // group of the resource cache.
            string logoname = "hall_icon_" + GameLogicTable.Instance.myInfo.LogoID;
			headIcon.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(logoname, "hall/others");
		}

        void SetUserName(string user_name) 
        {
            if (UserName_Text == null) 
            {
                return;
            }

            UserName_Text.text = user_name;
        }

        void SetMoney(long _money) 
        {
            if (Money_Text == null) 
            {
                return;
            }
            // money is only stored when the text exists. The shown string comes from
            // UtilsTool.GetMoneyStringByLong, not from the raw number.
            money = _money;
            Money_Text.text = UtilsTool.GetMoneyStringByLong(money);
        }

        public void SetUserInfoUI(string name = "", long achieve=0, long money=0) 
        {
            SetUserName(name);
			SetMoney (money);
        }

        /// <summary>
        /// 设置UI的financal
        /// </summary>
        /// <param name="_money"> 需要改变的数值</param>
        public void SetUserInfoUIOfMoney(long _money) 
        {
            // Adds the change to the last stored amount, so 1000 plus -200 shows 800. The addition
            // happens before SetMoney's null check, so money changes even without a text.
            money += _money;

            SetMoney(money);
        }

    }

}
