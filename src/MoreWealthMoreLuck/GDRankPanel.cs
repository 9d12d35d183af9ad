/*
 * Shows a ranking list of pond winners. Opening the panel sends a rank-list request, and each
 * result event carries one winner record that is turned into a GDRankItemData and placed in the
 * next row. A row is either an existing child of the list content or a clone of the template row,
 * and the panel's sprite arrays supply its badge, frame and background by rank. Hiding the panel
 * deactivates every row and resets the counter, so the next opening refills the list from the top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MoreWealthMoreLuck
{
	/// <summary>
	/// One row of the ranking list. Awake binds its child widgets by fixed path names, so a prefab
	/// missing any of these children throws there.
	/// </summary>
	public class GDRankItem : MonoBehaviour
	{
        public GDRankItemData data;

	    private Image logo, logoFrame, bgFrame, imageIndex;
        private Text textIndex, money, name;

        public GDRankPanel panel;
	    public int rankIndex;

        void Awake()
	    {
	        BindGameObject();
	    }

	    void Start()
	    {
        }

        void BindGameObject()
	    {
	        logo = transform.FindChild("ImageLogo").GetComponent<Image>();
            logoFrame = transform.FindChild("ImageLogoFrame").GetComponent<Image>();
            bgFrame = transform.FindChild("ImageFrame").GetComponent<Image>();
            imageIndex = transform.FindChild("ImageIndex").GetComponent<Image>();

            textIndex = transform.FindChild("ImageIndex/TextIndex").GetComponent<Text>();
            money = transform.FindChild("TextMoney").GetComponent<Text>();
            name = transform.FindChild("TextName").GetComponent<Text>();
        }
        /// <summary>
        /// Clones the template, parents it under the list, resets local position and scale, and
        /// moves it to the last sibling so it follows the existing rows. It stores data and rank
        /// and activates the row but does not call InitData or set panel, so the caller must
        /// refresh the visuals.
        /// </summary>
        public static GDRankItem GetInstance(Transform parent, GameObject item,int index, GDRankItemData tmpData)
        {
            var ins = (GameObject)Instantiate(item);
            ins.transform.parent = parent;
            ins.transform.localPosition = Vector3.zero;
            ins.transform.localScale = Vector3.one;
            ins.transform.SetAsLastSibling();            
            var _info = ins.GetComponent<GDRankItem>();
            _info.data = tmpData;
            _info.rankIndex = index;
            ins.SetActive(true);
            return _info;
        }

	    /// <summary>
	    /// Writes to the item passed in, not necessarily this one; the panel passes the same
	    /// component. It only stores values, and InitData must follow to update the widgets.
	    /// </summary>
	    public void SetData(GDRankItem item, GDRankItemData temp,int index)
	    {
	        item.data = temp;
	        item.rankIndex = index;
	        item.gameObject.SetActive(true);
        }

        /// <summary>
        /// Requires data and panel to be set and the widgets bound in Awake.
        /// </summary>
        public void InitData()
        {
            logo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId(data.logoID);

            money.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            name.text = data.name;
            // The local player's own entry is tinted gold and other entries beige. Channels are
            // divided by 255 because Color takes values from 0 to 1.
            if (data.userID == GameLogicTable.Instance.myInfo.UserID)
            {
                money.color = new Color(255f / 255, 223f / 255, 48f / 255);
                name.color = new Color(255f / 255, 223f / 255, 48f / 255);
            }
            else
            {
                money.color = new Color(199f / 255, 175 / 255.0f, 140f / 255);
                name.color = new Color(199f / 255, 175 / 255.0f, 140f / 255);
            }
            // Ranks 1–3 use their own sprites at indices 0–2 and hide the number text. Every later
            // rank shares index 3 and shows its number, so each sprite array needs at least four
            // entries. For example, rank 2 uses index 1, while rank 7 uses index 3 with the text
            // "7". A rank below 1 would index -1 and throw, but SetRankItem always passes
            // itemCount + 1.
            if (rankIndex <= 3)
            {
                imageIndex.sprite = panel.indexBG[rankIndex - 1];
                imageIndex.SetNativeSize();
                logoFrame.sprite = panel.logoFrame[rankIndex - 1];
                bgFrame.sprite = panel.bgFrame[rankIndex - 1];
                textIndex.enabled = false;
            }
            else
            {
                imageIndex.sprite = panel.indexBG[3];
                imageIndex.SetNativeSize();
                logoFrame.sprite = panel.logoFrame[3];
                bgFrame.sprite = panel.bgFrame[3];
                textIndex.text = rankIndex.ToString();
                textIndex.enabled = true;
            }
        }
    }

    public class GDRankItemData
    {
        public string name;
        public long money;
        public int logoID;
        public int userID;
    }
	public class GDRankPanel : GDPanelBase 
	{

        private Button ButtonExit;
	    private GameObject RankTemp;
	    private Transform rankParent;
        /// <summary>
        /// Indexed by rank minus one for the top three, with index 3 for every other rank; read by
        /// GDRankItem.InitData.
        /// </summary>
        public Sprite[] logoFrame;
        public Sprite[] bgFrame;
        public Sprite[] indexBG;
        private Transform pointParent;
        private GameObject PointItem;
        private Image ImagePoint;
	    /// <summary>
	    /// Counts the rows filled since the last hide, and so gives the child index and, plus one,
	    /// the rank of the next record.
	    /// </summary>
	    public int itemCount;
	    protected override GameObject Root { get; set; }
        protected override Button ButtonLeft { get; set; }
        protected override Button ButtonRight { get; set; }

	    /// <summary>
	    /// Widgets must be bound before EventBind attaches the button listeners.
	    /// </summary>
	    void Awake()
	    {
	        GameObjectBind();
	        EventBind();
            AddListener();
        }

        protected override void EventBind()
        {
            base.EventBind();
            ButtonLeft.onClick.AddListener(LeftButtonClick);
            ButtonRight.onClick.AddListener(RightButtonClick);
            ButtonExit.onClick.AddListener(HidePanel);

        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonLeft.onClick.RemoveListener(LeftButtonClick);
            ButtonRight.onClick.RemoveListener(RightButtonClick);
            ButtonExit.onClick.RemoveListener(HidePanel);
        }

        protected override void Exit()
        {
            base.Exit();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            Root = transform.FindChild("Root").gameObject;
            ButtonRight = Bind<Button>(Root.transform.FindChild("ButtonRight"));
            ButtonLeft = Bind<Button>(Root.transform.FindChild("ButtonLeft"));
            ButtonExit = Bind<Button>(Root.transform.FindChild("ButtonExit"));
            rankParent = Bind<Transform>(Root.transform.FindChild("List/Mask/Content"));
            // The template row is itself a child of the content, so it is reused as the first
            // ranked row.
            RankTemp = rankParent.FindChild("Item").gameObject;

            ImagePoint = Bind<Image>(Root.transform.FindChild("List/Point/ImagePoint"));
            pointParent = Bind<Transform>(Root.transform.FindChild("List/Point/Grid"));
            PointItem = pointParent.FindChild("Item").gameObject;
        }

        /// <summary>
        /// Every row, the template included, is deactivated rather than destroyed, and the rows are
        /// reused on the next fill.
        /// </summary>
        protected override void HidePanel()
	    {
	        for (int i = 0; i < rankParent.childCount; i++)
	        {
	            rankParent.GetChild(i).gameObject.SetActive(false);
	        }
	        itemCount = 0;
            base.HidePanel();
        }

	    protected override void RightButtonClick()
	    {
	        base.RightButtonClick();
	    }

	    protected override void LeftButtonClick()
	    {
	        base.LeftButtonClick();
	    }

	    public override void ShowPanel()
	    {
	        base.ShowPanel();
	    }

	    /// <summary>
	    /// Reuses the next existing child while one is left and otherwise clones the template. For
	    /// example, with 3 children and itemCount at 3, a clone with rank 4 is appended as child 3,
	    /// and the count of children becomes 4.
	    /// </summary>
	    private void SetRankItem(CMD_S_Pond_Win_User list)
	    {
	        if (itemCount<rankParent.childCount)
	        {
	            var info = new GDRankItemData { name = Tools.HNNetToolKit.Instance.SbyteArrayToString(list.szName), money = list.winPondValue, logoID = list.iLogoID, userID = list.userId };
                rankParent.GetChild(itemCount).GetComponent<GDRankItem>().SetData(rankParent.GetChild(itemCount).GetComponent<GDRankItem>(),info, itemCount+1);
                rankParent.GetChild(itemCount).GetComponent<GDRankItem>().InitData();
            }
	        else
	        {
                var info = new GDRankItemData { name = Tools.HNNetToolKit.Instance.SbyteArrayToString(list.szName), money = list.winPondValue, logoID = list.iLogoID, userID = list.userId };
                var _item =  GDRankItem.GetInstance(rankParent, RankTemp, itemCount + 1,info);
                _item.InitData();
            }

	        itemCount++;
	    }

	    private void RequestRankList()
	    {
            // Results do not come back from this call; they arrive later as
            // Game_PondUserListResult events, one record each.
            CMD_S_Pond_Rank_List _data = new CMD_S_Pond_Rank_List { byStation = (byte)1 };
            GameLogicTable.Instance.SendData(ProtocolID.ASS_S_Win_User_Pond_List, _data);

	    }
        #region 事件处理

        private void AddListener()
        {
            AddEventListener(GameEventID.Secondary_RankPanel, OpenRankPanelResult);
            AddEventListener(GameEventID.Game_PondUserListResult, ShowPondUserListResult);
        }

        private void RemoveListener()
        {
            RemoveEventListener(GameEventID.Secondary_RankPanel, OpenRankPanelResult);
            RemoveEventListener(GameEventID.Game_PondUserListResult, ShowPondUserListResult);
        }
	    /// <summary>
	    /// The request goes out before the panel is shown, so rows fill in as the responses arrive.
	    /// </summary>
	    private void OpenRankPanelResult(EventHandleModel.IEvent evt)
	    {
            RequestRankList();
            ShowPanel();
        }
        private void ShowPondUserListResult(EventHandleModel.IEvent evt)
        {
            // Events of any other type are ignored.
            var resultEvent = evt as GamePondWinUserListResult;
            if (resultEvent == null) return;
            SetRankItem(resultEvent.data);
        }
        #endregion

        /// <summary>
        /// Unhooks the button listeners and the game event listeners that Awake added.
        /// </summary>
        private void OnDestroy()
        {
            EventRemove();
            RemoveListener();
        }

        void OnEnable()
        {
        }

    }
}
