/*
 * Keeps the bottom player panel's labels (nickname, gold, chips, round total bet and round win) in
 * step with PlayerData, reading values only when a Show method runs. Update polls the shared
 * Datacinfig.IsExchangeingChips flag, refreshes chips and gold once when it is set, and clears it.
 * Other code only needs to raise that flag after an exchange.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
namespace Forest
{
    /// <summary>
    /// 控制玩家信息，积分信息
    /// </summary>
    public class LableInfoManager : MonoBehaviour
    {
        void Awake()
        {
            Instance = this;
            FindChild();
        }
        void FindChild()
        {
            Transform playerinfo = transform.Find("bottom/playerinfo/info");
            Transform nickname = playerinfo.Find("nickname/nickname");
            NicknameLable = nickname.GetComponent<Text>();
            Transform gold = playerinfo.Find("Gold/GoldNum");
            GoldNumLable = gold.GetComponent<Text>();
            Transform other = transform.Find("bottom/LeftBottom/5.other/other");
            Transform chip = other.Find("1.chip/chipnum");
            ChipNumLable = chip.GetComponent<Text>();
            Transform overall = other.Find("3.OverallScore");
            AllBetLable = overall.GetComponent<Text>();
            Transform current = other.Find("4.CurruntScore");
            WinchipLable = current.GetComponent<Text>();
        }
        void Start()
        {
            // Runs after Awake, so all labels are already found when first filled.
            InitShow();
        }
        void Update()
        {
            if (Datacinfig.Instance.IsExchangeingChips)
            {
                //当兑换信息发生一下，用数据刷新界面
                ShowChipNum();
                ShowGoldNum();
                // Clearing the flag makes each raise trigger exactly one refresh.
                Datacinfig.Instance.IsExchangeingChips = false;
            }
        }
        public void InitShow()
        {
            ShowNickname();
            ShowGoldNum();
            ShowChipNum();
            // A new session shows zero winnings.
            ShowWinChip(0);
            ShowAllBets();
        }
        #region
        /// <summary>
        /// 显示玩家昵称
        /// </summary>
        public void ShowNickname()
        {
            NicknameLable.text = HNSingleton<PlayerData>.Instance.nickname;
        }//昵称
        public void ShowGoldNum()
        {
            GoldNumLable.text = HNSingleton<PlayerData>.Instance.GetGold().ToString();
        }//金钱
        public void ShowChipNum()
        {
            ChipNumLable.text = HNSingleton<PlayerData>.Instance.GetChip().ToString();
        }//积分
        public void ShowAllBets()
        {
            int value = HNSingleton<PlayerData>.Instance.GetAllBetNum();
            AllBetLable.text = value.ToString();
        }//当前总下注

        /// <summary>
        /// 显示这一局赢了多少积分
        /// </summary>
        /// <param name="WinNum"></param>
        public void ShowWinChip(long WinNum)
        {
            WinchipLable.text = WinNum.ToString();
        }
        #endregion
        /// <summary>
        /// 昵称
        /// </summary>
        Text NicknameLable;
        /// <summary>
        /// 金钱数
        /// </summary>
        Text GoldNumLable;
        /// <summary>
        /// 积分
        /// </summary>
        Text ChipNumLable;
        /// <summary>
        /// 这一局总注
        /// </summary>
        Text AllBetLable;
        /// <summary>
        /// 这一局：赢得积分数
        /// </summary>
        Text WinchipLable;
        public static LableInfoManager Instance;
    }//end class
}
