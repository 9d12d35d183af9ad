/*
 * Shows the latest jackpot winner. When Game_PondWinUserResult arrives, a userId of 0 switches to
 * the "No" group. Any other id fills the "Yes" group with name, amount, avatar and win time and
 * shows it. The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

using UnityEngine.UI;
using EventHandleModel;
using UserInterface;
using Tools;

namespace MoreWealthMoreLuck
{
    public class GDPondWinUser : MonoBehaviour
    {
        private Text TextAwardPlayerMoney;
        private Text TextAwardPlayerName;
        private Image ImageAwardPlayer;
        private Image ImageCrown;
        private GameObject GoYes;
        private GameObject GoNo;

        void Awake()
        {
            BindGameObject();
            AddListner();
        }
        void BindGameObject()
        {
            // Fixed child paths: "Yes" holds the winner fields and "No" is the placeholder shown
            // when there is no winner.
            GoYes = transform.FindChild("Yes").gameObject;
            GoNo = transform.FindChild("No").gameObject;
            TextAwardPlayerMoney = transform.FindChild("Yes/TextMoney").GetComponent<Text>();
            TextAwardPlayerName = transform.FindChild("Yes/TextName").GetComponent<Text>();
            ImageAwardPlayer = transform.FindChild("Yes/ImageLogo").GetComponent<Image>();
            ImageCrown = transform.FindChild("Yes/ImageCrown").GetComponent<Image>();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        void AddListner()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_PondWinUserResult, GamePondUserWinFun);
        }
        /// <summary>
        /// 奖池赢家数据
        /// </summary>
        /// <param name="evt"></param>
        void GamePondUserWinFun(IEvent evt)
        {
            GamePondWinUserResult gpwur = evt as GamePondWinUserResult;
            // A userId of 0 is treated as no winner.
            if (gpwur.data.userId == 0)
            {
                SetAwardPlayerState(false);
                return;
            }
            SetAwardPlayerState(true, gpwur.data.winPondValue, HNNetToolKit.Instance.SbyteArrayToString(gpwur.data.szName), gpwur.data.iLogoID, gpwur.data.iTime);
        }
        /// <summary>
        /// 设置赢家数据
        /// </summary>
        void SetAwardPlayerState(bool IsGetPLayer, int money, string name, int logoID, long time)
        {
            if (IsGetPLayer)
            {
                GoNo.SetActive(false);
                TextAwardPlayerName.text = name;
                // The int amount is formatted with a currency symbol by UtilsTool.
                TextAwardPlayerMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(money);
                ImageAwardPlayer.sprite = UserInfo.UserLogoIconByLogoId(logoID);

                // iTime is treated as seconds since 1970. Only the time of day goes into the
                // shared view's AwardTime, for example "14:05:30"; the date is dropped.
                System.DateTime d = ConvertLongToDateTime(time);

                GDController.Instance.view.AwardTime = d.TimeOfDay.ToString();
                GoYes.SetActive(true);
            }
            else
            {
                GoNo.SetActive(true);
                GoYes.SetActive(false);
            }
        }
        /// <summary>
        /// 无人中奖
        /// </summary>
        /// <param name="IsGetPLayer"></param>
        void SetAwardPlayerState(bool IsGetPLayer)
        {
            if (IsGetPLayer)
            {
                GoNo.SetActive(false);
                GoNo.SetActive(true);
            }
            else
            {
                GoNo.SetActive(true);
                GoYes.SetActive(false);
            }
        }


        public System.DateTime ConvertLongToDateTime(long d)
        {
            System.DateTime time = System.DateTime.MinValue;
            // The 1970 epoch is first converted to the device's local time, then the seconds are
            // added. For example, d = 90 yields that local epoch plus one minute thirty seconds.
            System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            time = startTime.AddSeconds(d);
            return time;
        }

        void RemoveListner()
        {
            // When the EventCenter instance is null, removal is skipped.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_PondWinUserResult, GamePondUserWinFun);
        }
        void OnDestroy()
        {
            RemoveListner();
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
