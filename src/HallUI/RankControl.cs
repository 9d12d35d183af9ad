/*
 * Shows a leaderboard panel. Enabling it sends a rank list request, and the reply event fills
 * pooled rows under a scroll content, sizes that content and fills a separate row for the local
 * player. Rows live in ItemObjects, starting from the template row already under Content, and are
 * reused by rank index across replies. Tapping a row requests that player's details, which come
 * back as an event and open a player info window. The panel scales in on enable and scales out
 * before it deactivates itself.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EventHandleModel;
using HallEvent;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class RankControl : MonoBehaviour
    {
        private Button ReturnButton;
        private Transform MyRankItem;
        private Transform Content;
        private RectTransform Money;
        private RectTransform buttons;
        private Button btnMoney;
        private Button btnProfit;

        private Image imageBlur;
        private Sprite blurBK;
        /// <summary>
        /// Pool of row components indexed by zero-based rank; entry 0 is the template row found in
        /// FindChild, and every extra row is a clone of it.
        /// </summary>
        private List<RankItem> ItemObjects = new List<RankItem>();

        public Sprite BlurBK
        {
            get { return blurBK; }
            // Relies on imageBlur, which FindChild assigns in Awake; setting this before Awake has
            // run dereferences a null field.
            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }

        void Awake()
        {
            FindChild();
            // The rank reply listener is added once here rather than in OnEnable, so it stays
            // registered while the panel is disabled; the other two listeners follow the enable
            // state.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.RankInfo_Event, HandlerRankInfoEvent, false);
            // Starts at zero scale so the tween in OnEnable grows the panel in.
            Money.localScale = Vector3.zero;
        }

        public void OnEnable()
        {

            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_GetUserInfoByNickName_Event, HandlerUserInfoEvent, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_GetPlayerInfo_Event, InitByPlayerInfo, false);
            StartRequest();
            // Grows the panel from its current scale to full size over half a second.
            Money.DOScale(Vector3.one, 0.5f);
            HallUIControl.Instance.OnPropWindow = true;
            btnMoney.onClick.AddListener(() => { ButtonChangeBk(btnMoney.gameObject); });
            btnProfit.onClick.AddListener(() => { ButtonChangeBk(btnProfit.gameObject); });
            // Tab highlight starts on the wealth tab; the Image on each button's parent acts as
            // the selected background, the same one ButtonChangeBk toggles.
            btnMoney.transform.parent.GetComponent<Image>().enabled = true;
            btnProfit.transform.parent.GetComponent<Image>().enabled = false;
        }

        public void OnDisable()
        {
            // When the EventCenter singleton is null, the listeners and the window flag are left
            // untouched.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_GetUserInfoByNickName_Event, HandlerUserInfoEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_GetPlayerInfo_Event, InitByPlayerInfo);
                HallUIControl.Instance.OnPropWindow = false;
            }
        }

        private void HandlerUserInfoEvent(IEvent evt)
        {
            GetUserInfoResultEvent data = evt as GetUserInfoResultEvent;
            UserInfoDetail.Instance.Open(data.data);
        }
        private void ShowUserInfo(object param)
        {
            // The row's param holds the player id as text, set in CreatRankItemObject, so it is
            // parsed back here; int.Parse throws if the text is not a number. The reply arrives as
            // Hall_GetPlayerInfo_Event and reaches InitByPlayerInfo only while the panel is
            // enabled.
            int param1 = int.Parse(param.ToString());
            HNSingleton<ClientPlat.PersonalCenter>.Instance.RequetPlayerInfoById(param1);
        }

        private void FindChild()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            buttons = transform.Find("Panel/Buttons") as RectTransform;
            btnMoney = buttons.Find("BtnCaifu/Text_Caifu").GetComponent<Button>();
            btnProfit = buttons.Find("BtnYingli/Text_Yingli").GetComponent<Button>();
            Money = transform.Find("Money").GetComponent<RectTransform>();
            ReturnButton = transform.Find("Panel/ReturnButton").GetComponent<Button>();
            MyRankItem = Money.Find("MyRankItem");
            Content = Money.Find("RankPanel/ScrollView/Viewport/Content");
            // The row already placed under Content becomes the template and pool entry 0.
            RankItem RankItemPrefab = Content.Find("RankItem").GetComponent<RankItem>();

            ItemObjects.Add(RankItemPrefab);

            ReturnButton.onClick.AddListener(QuitRankWindow);
            imageBlur.GetComponent<Button>().onClick.AddListener(QuitRankWindow);
        }

        private void StartRequest()
        {
            TextTipView.Instance.ShowTip("正在请求排行榜信息，请稍后...", true);
            ClientPlat.PlatFormSocket.Instance.RequestRankListInfo();
        }

        private void HandlerRankInfoEvent(IEvent evt)
        {
            // The loading tip is hidden before the success check, so it closes on failure as well.
            TextTipView.Instance.Hide();

            var data = evt as HNRankInfoEvent;
            if (!data.IsSuccess)
            {
                PopMessageView.Instance.ShowPopMessage("请求排行榜失败！", 3);
                return;
            }
            var v = Content.GetComponent<GridLayoutGroup>().cellSize;
            (Content as RectTransform).sizeDelta = new Vector2(v.x, (v.y + 10) * data.RankItems.Count);
            this.CreatRankItem(data.RankItems);
        }

        private void InitByPlayerInfo(IEvent evt)
        {
            GetPlayerInfoResultEvent data = evt as GetPlayerInfoResultEvent;
            PlayerInfoWindow.PlayerInfo playerInfo = new PlayerInfoWindow.PlayerInfo(data.data);

            PlayerInfoWindow playerInfoWindow = HallPrpWindowManager.Instance.ShowPlayerInfoWindow();
            playerInfoWindow.InitByPlayerInfo(playerInfo);
        }
        private void CreatRankItem(List<RankItemInfo> ItemsInfo)
        {
            bool IsExit = false;
            // The local player's row is found by comparing nicknames, not ids.
            string nickName = GameController.Instance.UserContent.Detail.NickName;
            // All rows are hidden first so rows beyond the new list count do not stay active
            // from earlier replies.
            foreach (RankItem oldItem in ItemObjects)
            {
                oldItem.gameObject.SetActive(false);
            }
            for (int i = 0; i < ItemsInfo.Count; i++)
            {
                RankItemInfo info = ItemsInfo[i];
                this.CreatRankItemObject(info);
                if (info.NickName.Equals(nickName))
                {
                    // RankId is zero-based, so it is shown plus one.
                    this.showMyRank(info.NickName, info.GoldNum.ToString(), (info.RankId + 1).ToString());
                    IsExit = true;
                }
            }

            if (!IsExit)
            {
                // When the local player is not in the reply, the row shows the rank 20+ and the
                // player's wallet plus bank money instead of a value from the list.
                string rank = "20+";
                long gold = GameController.Instance.UserContent.Detail.Money +
                                   GameController.Instance.UserContent.Detail.BankMoney;
                this.showMyRank(nickName, gold.ToString(), rank);
            }
        }

        private void showMyRank(string nickName, string gold, string rank)
        {
            MyRankItem.transform.Find("NickName").GetComponent<Text>().text = nickName;

            MyRankItem.transform.Find("GoldNum").GetComponent<Text>().text = gold;
            MyRankItem.transform.Find("RankId").GetComponent<Text>().text = rank;
            MyRankItem.transform.Find("Icon").GetComponent<Image>().sprite = PersonInfoWindow.Instance.GetIconSprite();
        }

        private void CreatRankItemObject(RankItemInfo info)
        {
            int index = info.RankId;

            RankItem item = null;

            // Rows are looked up by RankId. When the pool is too short, a clone of the template is
            // appended, and it lands at index RankId only when ids are reached in ascending order
            // from zero.
            if (index < ItemObjects.Count)
            {
                item = ItemObjects[index];
            }
            else
            {
                GameObject itemGs = Instantiate(ItemObjects[0].gameObject);
                item = itemGs.GetComponent<RankItem>();
                ItemObjects.Add(item);
            }

            item.showBtn.callback = ShowUserInfo;
            item.showBtn.param = info.playerId.ToString();
            item.gameObject.SetActive(true);
            // A clone is created without a parent, so each row is moved under Content before
            // UtilsTool.ResetTransform is applied to it.
            item.transform.SetParent(Content);
            UtilsTool.ResetTransform(item.transform);

            // The rank passed to Show is one-based.
            item.Show(info.NickName, info.GoldNum, info.RankId + 1, info.sign, info.iconId);
        }

        public void UpdateMoney()
        {
        }

        private void QuitRankWindow()
        {
            // Scales the panel to zero over half a second and deactivates it only when the tween
            // completes, which in turn runs OnDisable.
            Money.DOScale(Vector3.zero, 0.5f).OnComplete(Hide);
        }
        private void Hide()
        {
            gameObject.SetActive(false);
        }

        private void ButtonChangeBk(GameObject obj)
        {
            // Compares each child of buttons with the parent of the clicked object; only that
            // parent keeps its Image enabled, and children without an Image are skipped.
            foreach (Transform trans in buttons)
            {
                if (trans != obj.transform.parent)
                {
                    if (trans.GetComponent<Image>() != null)
                    {
                        trans.GetComponent<Image>().enabled = false;
                    }
                }
                else
                {
                    if (trans.GetComponent<Image>() != null)
                    {
                        trans.GetComponent<Image>().enabled = true;
                    }
                }
            }
        }
    }
}
