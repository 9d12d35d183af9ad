/*
 * Shows the local player's avatar, VIP badge and money. Awake binds the three child UI elements,
 * and Update polls until BJL_GameLogicTable exists with myInfo set, then fills the panel once.
 * After that, money comes from RefreshMyMoney, which reads BJL_Gameconfig.myCurrentMoney instead
 * of myInfo.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat_New
{
    public class BJL_MyInfoView : RichBehaver
    {
        private Image icon;
        private Image vip;
        private Text money;

        /// <summary>
        /// Set once InitMyInfo has run, so the one-time fill never repeats.
        /// </summary>
        private bool IsInitMyInfo;
        void Awake()
        {
            BindObjects();
            IsInitMyInfo = false;
        }

        void InitMyInfo()
        {
            icon.sprite = Content.Utils.GetResourceByPath<Sprite>
                (string.Format("Sprites/Logo/Logo{0}", BJL_GameLogicTable.Instance.myInfo.LogoID));

            // The VIP badge is visible only when the user holds the kSpecialShowName permission.
            vip.gameObject.SetActive(GameController.Instance.UserContent.RequestPremission(UserInterface.VipPermission.kSpecialShowName));

            money.text = UtilsTool.GetMoneyStringByLongPic(BJL_GameLogicTable.Instance.myInfo.Money);
        }

        public void RefreshMyMoney()
        {
            money.text = UtilsTool.GetMoneyStringByLongPic(BJL_Gameconfig.Instance.myCurrentMoney);
        }

        public void BindObjects()
        {
            icon = SearchChild<Image>(this.transform, "Icon/icon"); 

            vip = SearchChild<Image>(this.transform, "Icon/vip");  

            money = SearchChild<Text>(this.transform, "Icon/money");
        }
        void OnDestroy()
        {
        }

        void Update()
        {
            if (!IsInitMyInfo && BJL_GameLogicTable.Alive)
            {
                if (BJL_GameLogicTable.Instance.myInfo != null)
                {
                    InitMyInfo();
                    IsInitMyInfo = true;
                }
            }
        }
    }
}
