/*
 * Shows the players seated at the table as a fixed set of slots and keeps each one's money display
 * current. PlayerInfoView listens for join, leave and money-update events. It finds the matching
 * PlayerInfoItem in UserInfoList and calls ShowItem, HideItem or UpdateMoney on it. Each item
 * keeps its own copy of the player's data and an IsHasPlayer flag that marks the slot as taken.
 * The view's searches depend on that flag, because a freed slot still holds the last player's
 * userID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EventHandleModel;

namespace ColorFul
{
    public class PlayerInfoItem : MonoBehaviour
    {
        public PlayerInfoData data;
        public Image ImageLogo;
        public Text TextName;
        public Text TextMoney;
        Text TextBalanceMoney;

        public GameObject Yes;
        public GameObject No;

        /// <summary>
        /// Occupancy flag. ShowItem refuses a slot while it is true, and the view's lookups match
        /// only slots where it is true.
        /// </summary>
        public bool IsHasPlayer = false;

        bool isPlay = false;

        void Awake()
        {
            // The item owns this instance, and InitData copies fields into it instead of keeping
            // the caller's object.
            data = new PlayerInfoData();
            BindGameObject();
        }

        void BindGameObject()
        {
            // The paths are fixed. The item needs children named Yes and No, and Yes must hold
            // ImageLogo, TextMoney, TextName and TextBalanceMoney, or these lookups fail.
            Yes = transform.FindChild("Yes").gameObject;
            No = transform.FindChild("No").gameObject;
            ImageLogo = Yes.transform.FindChild("ImageLogo").GetComponent<Image>();
            TextMoney = Yes.transform.FindChild("TextMoney").GetComponent<Text>();
            TextName = Yes.transform.FindChild("TextName").GetComponent<Text>();
            TextBalanceMoney = Yes.transform.FindChild("TextBalanceMoney").GetComponent<Text>();
        }

        public void ShowItem(PlayerInfoData _data)
        {
            // A second join aimed at an occupied slot is ignored, so the first player's data
            // stays.
            if (IsHasPlayer)
            {
                return;
            }
            InitData(_data);

            IsHasPlayer = true;
            // Pulses the money text to 1.2x and back, 0.5 s each way, to mark the newcomer.
            TextMoney.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            Yes.SetActive(IsHasPlayer);
        }

        public void HideItem()
        {
            if (IsHasPlayer)
            {
                IsHasPlayer = false;
                Yes.SetActive(IsHasPlayer);
            }
        }

        public void InitData(PlayerInfoData _data)
        {
            data.money = _data.money;
            data.userID = _data.userID;
            data.name = _data.name;
            data.logoID = _data.logoID;

            TextMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            TextName.text = data.name;
            ImageLogo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId(data.logoID);
        }
        /// <summary>
        /// The change is the new total minus the stored one, so 5000 to 4200 gives -800. The stored
        /// money is replaced even when the change is zero, but then nothing on screen is updated.
        /// </summary>
        public void UpdateMoney(long money)
        {
            long balanceMoney = 0;

            balanceMoney = money - data.money;
            data.money = money;
            if (balanceMoney != 0)
            {
                SetBalanceMoney(balanceMoney);
            }
        }

        private void SetBalanceMoney(long balanceMoney)
        {
            // Losses show in red with the formatter's own sign, and gains show in green with a "+"
            // put in front.
            if (balanceMoney < 0)
            {
                TextBalanceMoney.color = Color.red;
                TextBalanceMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
            }
            else
            {
                TextBalanceMoney.color = Color.green;
                TextBalanceMoney.text = "+" + UtilsTool.GetMoneyStringByLongWithSymbol(balanceMoney);
            }
            TextBalanceMoney.gameObject.SetActive(true);
            TextMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            TextMoney.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            // The delta label floats up 80 units over 1.5 s. It is then moved back down by the
            // same 80 and hidden, so the next float starts from its resting position.
            TextBalanceMoney.transform.DOLocalMoveY(TextBalanceMoney.transform.localPosition.y + 80, 1.5f).OnComplete(() =>
            {
                TextBalanceMoney.transform.localPosition -= new Vector3(0, 80, 0);
                TextBalanceMoney.gameObject.SetActive(false);
            });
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

    public class PlayerInfoView : ViewBase
    {
        public PlayerInfoContent _Content;

        public List<PlayerInfoItem> UserInfoList;
        protected override void Awake()
        {
            base.Awake();
            // Listeners are added here and removed only in OnDestroy, so events still reach the
            // view while it is disabled.
            AddListener();
            _Content = ColorfulGameController.Instance.GetContentPage<PlayerInfoContent>(ContentEnum.PlayerInfoContent);
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
        }

        protected override void EventBind()
        {
            base.EventBind();

        }
        protected override void EventRemove()
        {
            base.EventRemove();
        }
        protected override void Init()
        {
            base.Init();
            // Slots are the PlayerInfoItem components under this view, in hierarchy order, and
            // that order decides which slot a joining player takes.
            UserInfoList = new List<PlayerInfoItem>();
            PlayerInfoItem[] items = transform.GetComponentsInChildren<PlayerInfoItem>();
            UserInfoList.AddRange(items);
        }
        void AddListener()
        {
            AddEventListener(GameEventID.ContentToView_PlayerUp, GamePlayerUpResult);
            AddEventListener(GameEventID.ContentToView_UserJoin, ContentToviewUserJoinResult);
            AddEventListener(GameEventID.ContentToView_UserMoneyUpdate, ContentToViewUserMoneyUpdateResultFuc);
        }
        void RemoveListener()
        {
            RemoveEventListener(GameEventID.ContentToView_PlayerUp, GamePlayerUpResult);
            RemoveEventListener(GameEventID.ContentToView_UserJoin, ContentToviewUserJoinResult);
            RemoveEventListener(GameEventID.ContentToView_UserMoneyUpdate, ContentToViewUserMoneyUpdateResultFuc);
        }
        void GamePlayerUpResult(IEvent evt)
        {
            // The event must be a ContentToViewPlayerUpResult, and its data field carries the
            // leaving player's userID.
            ContentToViewPlayerUpResult result = evt as ContentToViewPlayerUpResult;
            RemovePlayer(result.data);
        }
        void ContentToviewUserJoinResult(IEvent evt)
        {
            ContentToViewUserJoinResult result = evt as ContentToViewUserJoinResult;
            AddPlayer(result._data);
        }
        void ContentToViewUserMoneyUpdateResultFuc(IEvent evt)
        {
            ContentToViewUserMoneyUpdateResult result = evt as ContentToViewUserMoneyUpdateResult;
            UpDateMoney(result._userID, result._userMoney);
        }
        /// <summary>
        /// Fills the first free slot. If every slot is taken, the join is dropped without notice.
        /// </summary>
        void AddPlayer(PlayerInfoData _data)
        {
            int count = UserInfoList.Count;
            for (int i = 0; i < count; ++i)
            {
                if (!UserInfoList[i].IsHasPlayer)
                {
                    UserInfoList[i].ShowItem(_data);
                    break;
                }
            }
        }
        void RemovePlayer(int _userID)
        {
            int count = UserInfoList.Count;
            for (int i = 0; i < count; ++i)
            {
                // The IsHasPlayer check stops a match against a freed slot whose data still holds
                // an old userID, and only the first match is changed.
                if (UserInfoList[i].data.userID == _userID && UserInfoList[i].IsHasPlayer)
                {
                    UserInfoList[i].HideItem();
                    break;
                }
            }
        }

        void UpDateMoney(int userId, long money)
        {
            int count = UserInfoList.Count;
            for (int i = 0; i < count; ++i)
            {
                // Same matching rule as RemovePlayer, so a money update for a player who has left
                // does nothing.
                if (UserInfoList[i].data.userID == userId && UserInfoList[i].IsHasPlayer)
                {
                    UserInfoList[i].UpdateMoney(money);
                    break;
                }
            }
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            RemoveListener();
        }
    }
}
