/*
 * Owns the labels for the player's name, gold, chips, total bet and winnings, plus the avatar
 * image and the game-status title. Awake caches each label by path from this root and sets the
 * avatar. Start then fills the labels through InitShow, which Forest_GameUIController also calls
 * to reset the screen. The Show methods format amounts with UtilsTool.GetMoneyStringByLong.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace Forest
{
    public class Forest_LabelInfoManager : MonoBehaviour
    {
        public static Forest_LabelInfoManager Instance;
        public Text gameStatus;
        private Text NicknameLable;
        private Text GoldNumLable;       
        private Text ChipNumLable;
        private Text AllBetLable;
        private Text WinchipLable;
        private Image Icon;
        private void Awake()
        {
            Instance = this;
            FindChild();
            setRoleIcon();
            // gameStatus is public and found apart from the labels that FindChild caches.
            gameStatus = transform.Find("UpUI/TimeTick/TextTitle").GetComponent<Text>();
        }

        private void FindChild()
        {
            NicknameLable = transform.Find("MoveUI/DownUI/Role/UserName").GetComponent<Text>();
            GoldNumLable = transform.Find("MoveUI/DownUI/Role/GoldNum").GetComponent<Text>();
           
            Icon = transform.Find("MoveUI/DownUI/Role/role_icon").GetComponent<Image>();

            Transform betmsg = transform.Find("MoveUI/MiddleUI/BetArea/BetMessage");
            ChipNumLable = betmsg.Find("ChipNum/ChipNum_Text").GetComponent<Text>();
            AllBetLable = betmsg.Find("TotalBetNum/ChipNum_Text").GetComponent<Text>();
            WinchipLable = betmsg.Find("GetScore/ChipNum_Text").GetComponent<Text>();
        }

        private void Start()
        {
            InitShow();
        }
       public void InitShow()
        {
            ShowNickname();
            ShowGoldNum(HNSingleton<PlayerData>.Instance.GetGold());
            // The chip label shows PlayerData's chip count, not its gold.
            ShowChipNum(HNSingleton<PlayerData>.Instance.GetChip());//改为仅显示chip
            ShowWinChip(0);
            ShowAllBets(0);
        }
        public void ShowNickname()
        {
            NicknameLable.text = HNSingleton<PlayerData>.Instance.nickname;
        }

        public void ShowGoldNum(long currentGold)
        {
            GoldNumLable.text = UtilsTool.GetMoneyStringByLong(currentGold);
        }

    private void setRoleIcon()
    {
        //获取自己头像ID
        string filename = "hall_icon_" + GameController.Instance.UserContent.Detail.LogoID;
           
            // The sprite name is hall_icon_ followed by the player's LogoID, so LogoID 3 loads
            // hall_icon_3 from hall/others.
            Icon.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite(filename, "hall/others");
    }

        public void ShowChipNum(long chips)
        {
            ChipNumLable.text= UtilsTool.GetMoneyStringByLong(chips);
        }
        /// <summary>
        /// The int total is widened to long for formatting.
        /// </summary>
        public void ShowAllBets(int totalchips)
        {
            AllBetLable.text = UtilsTool.GetMoneyStringByLong(totalchips);
        }
        public void ShowWinChip(long WinNum)
        {
            WinchipLable.text = UtilsTool.GetMoneyStringByLong(WinNum);
        }


    }
}
