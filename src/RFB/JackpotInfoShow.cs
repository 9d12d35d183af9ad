/*
 * Shows the jackpot total and the latest reward record in the RFB game. Awake subscribes to
 * EventCenter events and then hides the panel, and OnDestroy removes the same listeners. Because
 * the subscriptions outlive deactivation, the total keeps updating while the panel is hidden, and
 * ShowInfo only has to turn it on. Each game-state handler casts its event and reads the jackpot
 * amount from a different depth of the payload. OpenPage swaps this panel for the detail page, and
 * ClosePage hides it and asks for the black background to be cleared.
 */
using Content;
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class JackpotInfoShow : MonoBehaviour
    {

        public Text jackpotTotalMoney;
        public Text firstWinMoney;
        public Text totalWinMoney;
        public Text winPeopleCount;
        public Image icon;
        public GameObject vip;
        public Text username;
        public Button openDetailBtn;
        public Button returnBtn;
        public GameObject page;
        public Text noMsgShow;

        /// <summary>
        /// Both buttons are optional, but the listener pairs here must match the removals in
        /// OnDestroy one for one, or a destroyed panel stays subscribed.
        /// </summary>
        void Awake()
        {
            if (null != openDetailBtn)
            {
                openDetailBtn.onClick.AddListener(OpenPage);
            }
            if (null != returnBtn)
            {
                returnBtn.onClick.AddListener(ClosePage);
            }
            EventCenter.Instance.AddEventListener(GameEvent.AddRewardRecord, AddRecord);

            EventCenter.Instance.AddEventListener(GameEvent.Bet, RefreshJackpotNum);//RFB下注
            EventCenter.Instance.AddEventListener(GameEvent.GS_Free, RefreshJackpotNumFree);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Bet, RefreshJackpotNumBet);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Card, RefreshJackpotNumCard);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Settle, RefreshJackpotNumSettle);
            EventCenter.Instance.AddEventListener(GameEvent.GS_Jackpot, RefreshJackpotNumJackpot);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The jackpot event carries the amount deepest, under
        /// settleData.baseCard.baseBet.baseData; the settle, card, bet and free handlers below each
        /// read it one level higher.
        /// </summary>
        private void RefreshJackpotNumJackpot(IEvent evt)
        {
            GS_JACKPOT tEvt = evt as GS_JACKPOT;
            if (null != jackpotTotalMoney)
            {
                jackpotTotalMoney.text = GetString.GetJackpotStr(tEvt.data.settleData.baseCard.baseBet.baseData.jackpotMoney);
            }
        }

        private void RefreshJackpotNumSettle(IEvent evt)
        {
            GS_SETTLE tEvt = evt as GS_SETTLE;
            if (null != jackpotTotalMoney)
            {
                jackpotTotalMoney.text = GetString.GetJackpotStr(tEvt.data.baseCard.baseBet.baseData.jackpotMoney);
            }
        }

        private void RefreshJackpotNumCard(IEvent evt)
        {
            GS_CARD tEvt = evt as GS_CARD;
            if (null != jackpotTotalMoney)
            {
                jackpotTotalMoney.text = GetString.GetJackpotStr(tEvt.data.baseBet.baseData.jackpotMoney);
            }
        }

        private void RefreshJackpotNumBet(IEvent evt)
        {
            GS_BET tEvt = evt as GS_BET;
            if (null != jackpotTotalMoney)
            {
                jackpotTotalMoney.text = GetString.GetJackpotStr(tEvt.data.baseData.jackpotMoney);
            }

        }
        private void RefreshJackpotNumFree(IEvent evt)
        {
            GS_FREE tEvt = evt as GS_FREE;
            if (null != jackpotTotalMoney)
            {
                jackpotTotalMoney.text = GetString.GetJackpotStr(tEvt.data.jackpotMoney);
            }
        }

        /// <summary>
        /// Unlike the game-state handlers, the bet event supplies rewardMoney as the figure shown
        /// in the total.
        /// </summary>
        private void RefreshJackpotNum(IEvent evt)
        {
            BET tEvt = evt as BET;
            if (null != jackpotTotalMoney)
            {
                jackpotTotalMoney.text = GetString.GetJackpotStr(tEvt.data.rewardMoney);
            }
        }

        /// <summary>
        /// EventCenter.Instance is checked because the listeners can only be removed while the
        /// event centre still exists.
        /// </summary>
        void OnDestroy()
        {
            if (null != EventCenter.Instance)
            {
                EventCenter.Instance.RemoveEventListener(GameEvent.AddRewardRecord, AddRecord);

                EventCenter.Instance.RemoveEventListener(GameEvent.Bet, RefreshJackpotNum);//RFB下注
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Free, RefreshJackpotNumFree);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Bet, RefreshJackpotNumBet);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Card, RefreshJackpotNumCard);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Settle, RefreshJackpotNumSettle);
                EventCenter.Instance.RemoveEventListener(GameEvent.GS_Jackpot, RefreshJackpotNumJackpot);
            }
        }

        /// <summary>
        /// Unlike the refresh handlers, none of the record fields are null-checked, so
        /// firstWinMoney, totalWinMoney, winPeopleCount, icon, vip and username must all be
        /// assigned. The icon path appends the icon number, so userIcon 3 loads
        /// "Sprites/Logo/Logo3", and the VIP marker shows for any userVip above 0.
        /// </summary>
        private void AddRecord(IEvent evt)
        {
            ADD_REWARD_RECORD tEvt = evt as ADD_REWARD_RECORD;
            TurnOnInfo();
            firstWinMoney.text = UtilsTool.GetMoneyStringByLongPic(tEvt.data.firtWinMoney);
            totalWinMoney.text = UtilsTool.GetMoneyStringByLongPic(tEvt.data.totalMoney);
            winPeopleCount.text = tEvt.data.winPeopleCount.ToString();
            icon.sprite = Utils.GetResourceByPath<Sprite>("Sprites/Logo/Logo" + tEvt.data.userIcon);
            vip.SetActive(tEvt.data.userVip > 0);
            username.text = HNNetToolKit.Instance.SbyteArrayToString(tEvt.data.userName);
        }

        /// <summary>
        /// Turns on the parent object of firstWinMoney, the group holding the record fields, and
        /// hides the placeholder shown when there is no record.
        /// </summary>
        private void TurnOnInfo()
        {
            if (null != firstWinMoney)
            {
                firstWinMoney.transform.parent.gameObject.SetActive(true);
            }
            if (null != noMsgShow)
            {
                noMsgShow.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The activeSelf check means SHOW_BLACK_BG(0) fires only when the panel was actually open.
        /// </summary>
        void ClosePage()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(0));
            }
        }

        /// <summary>
        /// Nothing happens without a page or when it is already open, so repeated clicks don't hide
        /// this panel twice.
        /// </summary>
        void OpenPage()
        {
            if (null != page && !page.activeSelf)
            {
                page.SetActive(true);
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Awake leaves the panel inactive, so this is how it becomes visible.
        /// </summary>
        public void ShowInfo()
        {
            gameObject.SetActive(true);
        }
    }
}
