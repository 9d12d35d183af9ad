/*
 * Shows a ranking list panel whose rows are filled one result at a time. Awake binds the child
 * objects, wires the exit button and subscribes to two event-center events. The open event sends a
 * rank request and shows the panel, and each result event fills the next row, either reusing an
 * existing child of the content object or creating one from the template. Hiding deactivates every
 * row and resets the counter, so the next round of results starts again at the first row.
 */
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace VelveVia
{
    /// <summary>
    /// 排行榜界面
    /// </summary>
    public class VelveViaRankPanel : VelveViaPanelBase
    {
        //关闭按钮
        Button ButtonExit;
        /// <summary>
        /// Template row, taken from the child named "Item" under the list content; it is also child
        /// 0, so the first result reuses it.
        /// </summary>
        GameObject RankTemp;
        // 排行榜
        Transform rankParent;

        Transform pointParent;

        GameObject PointItem;
        Image ImagePoint;

        /// <summary>
        /// Number of rows filled since the last hide; it is both the child index of the next row to
        /// fill and, plus one, the rank shown on it.
        /// </summary>
        public int itemCount;

        #region 重写
        protected override GameObject Root
        {
            get;
            set;
        }

        /// <summary>
        /// 生命周期-Awake()
        /// </summary>
        void Awake()
        {
            //获取变量
            GameObjectBind();
            //绑定
            EventBind();
            //事件监听
            AddListener();
        }

        protected override void EventBind()
        {
            base.EventBind();
            ButtonExit.onClick.AddListener(HidePanel);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonExit.onClick.RemoveListener(HidePanel);
        }

        protected override void Exit()
        {
            base.Exit();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            // Root has to be found first because every later lookup is made relative to it.
            Root = transform.FindChild("Root").gameObject;
            ButtonExit = Bind<Button>(Root.transform.FindChild("ButtonExit"));
            rankParent = Bind<Transform>(Root.transform.FindChild("RankList/Mask/Content"));
            RankTemp = rankParent.FindChild("Item").gameObject;
        }

        protected override void HidePanel()
        {
            // Rows are only deactivated, not destroyed, so SetRankItem can reuse them by index on
            // the next opening.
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
       /// 设置排行榜
       /// </summary>
        private void SetRankItem(CMD_S_PondRankList list)
        {
            // Reuse an existing child while one exists at this index, otherwise add a new one.
            // Example: with 3 children, the fourth result (itemCount 3) takes the else branch and
            // is created with rank 4.
            if (itemCount < rankParent.childCount)
            {
                //赋值
                VelveViaRankItemData data = new VelveViaRankItemData();
                data.name = HNNetToolKit.Instance.SbyteArrayToString(list.szName);
                data.money = list.Money;
                data.logoID = list.bLogoID;
                data.userID = list.UserId;
                rankParent.GetChild(itemCount).GetComponent<VelveViaRankItem>().SetData(rankParent.GetChild(itemCount).GetComponent<VelveViaRankItem>(), data, itemCount + 1);
                rankParent.GetChild(itemCount).GetComponent<VelveViaRankItem>().InitData();
            }
            else
            {
                //赋值
                VelveViaRankItemData data = new VelveViaRankItemData();
                data.name = HNNetToolKit.Instance.SbyteArrayToString(list.szName);
                data.money = list.Money;
                data.logoID = list.bLogoID;
                data.userID = list.UserId;
                VelveViaRankItem rankItem = VelveViaRankItem.GetInstance(rankParent, RankTemp, itemCount+1, data);
                rankItem.InitData();
            }
            // Counted in both branches, so rows and ranks stay in step with the order in which
            // results arrive.
            itemCount++;
        }

        //请求奖池排行
        void RequestRankList()
        {
            // The same message type is sent as the request and comes back as each single result
            // entry.
            CMD_S_PondRankList data;
            data = new CMD_S_PondRankList();
            data.UserId = 1;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_PondRankList, data);
        }
        #endregion

        #region 事件监听实现
        private void AddListener()
        {
            // Each result event carries one entry, so the list is built up by repeated calls to
            // ShowPondUserListResult.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Secondary_RankPanel, OpenRankPanelResult);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_PondRankListResult, ShowPondUserListResult);
        }

        void RemoveListener()
        {
            // The event center may already be gone while the scene tears down, so removal is
            // skipped then.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Secondary_RankPanel, OpenRankPanelResult);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_PondRankListResult, ShowPondUserListResult);
        }
        #endregion

        #region 处理事件实现
        //打开排行榜
        void OpenRankPanelResult(IEvent evt)
        {
            RequestRankList();
            ShowPanel();
        }

        //显示奖池排行列表
        void ShowPondUserListResult(IEvent evt)
        {
            // Events of any other type are ignored.
            GamePondRankListResult data = evt as GamePondRankListResult;
            if (data == null)
            {
                return;
            }
            SetRankItem(data.data);
        }


        void OnDestroy()
        {
            // Both the button listener and the event-center listeners are removed so no handler
            // outlives the panel.
            EventRemove();
            RemoveListener();
        }
        #endregion

        void OnEnable()
        {
           
        }

    }
}
