/*
 * Shows the pond winner ranking. ShowPanel sends a rank-list request and reveals Root. Each
 * Game_PondUserListResult event that arrives afterwards carries one winner row, which SetRankItem
 * writes into the next slot under Parent. A slot is an existing child object when enough exist, or
 * a new RankItem cloned from Temp otherwise, and itemCount is the shared cursor. Closing the panel
 * hides every slot and resets the cursor, so the next opening overwrites rows from the first slot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FiveBlessing
{
    public class CaiJingPanel : ViewBase
    {
        Transform Parent;
        GameObject Temp;
        Button ButtonExit;
        protected override void Awake()
        {
            base.Awake();
        }

        GameObject Root;
        protected override void BindGameObject()
        {
            base.BindGameObject();
            Root = Bind<Transform>(transform.FindChild("Root")).gameObject;
            Parent = Bind<Transform>(Root.transform.FindChild("CaijinContent/Mask/Content"));
            Temp = Bind<Transform>(Parent.FindChild("Temp")).gameObject;
            ButtonExit = Bind<Button>(Root.transform.FindChild("ButtonExit"));
        }

        protected override void Init()
        {
            base.Init();
            // The server-event listener is added here and removed only in OnDestroy, so rank rows
            // are still handled while Root is hidden.
            AddListener();
        }

        protected override void EventBind()
        {
            base.EventBind();
            ButtonExit.onClick.AddListener(ButtonExitClickFuc);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonExit.onClick.RemoveListener(ButtonExitClickFuc);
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

        private void AddListener()
        {
            AddEventListener(GameEventID.Game_PondUserListResult, ShowPondUserListResult);
        }

        private void RemoveListener()
        {
            RemoveEventListener(GameEventID.Game_PondUserListResult, ShowPondUserListResult);
        }

        private void ButtonExitClickFuc()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();
            Root.gameObject.SetActive(false);
            // Temp is itself a child of Parent, so it is counted and hidden here along with the
            // rows.
            for (int i = 0; i < Parent.childCount; i++)
            {
                Parent.GetChild(i).gameObject.SetActive(false);
            }
            // Resetting the cursor makes the next list start again at slot 0 instead of appending
            // after the old rows.
            itemCount = 0;
        }

        private void ShowPondUserListResult(EventHandleModel.IEvent evt)
        {
            // Events of any other type are ignored.
            var e = evt as GamePondWinUserListResult;
            if (e == null)
            {
                return;
            }
            SetRankItem(e.data);
        }

        void RequestRankList()
        {
            CMD_S_Pond_Rank_List cmd = new CMD_S_Pond_Rank_List();
            cmd.byStation = 1;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_S_Win_User_Pond_List, cmd);
        }

        public void ShowPanel()
        {
            RequestRankList();
            Root.SetActive(true);
        }

        int itemCount = 0;
        void SetRankItem(CMD_S_Pond_Win_User list)
        {
            // Example: with 2 children under Parent and 3 rows arriving, rows 1 and 2 reuse
            // children 0 and 1 and row 3 creates a new item. The rank passed on is itemCount + 1,
            // so ranks start at 1.
            if (itemCount < Parent.childCount)
            {
                RankItemData data = new RankItemData();
                data.name = Tools.HNNetToolKit.Instance.SbyteArrayToString(list.szName);
                data.money = list.winPondValue;
                data.logoID = list.iLogoID;
                data.userID = list.userId;
                data.time = list.iTime;

                Parent.GetChild(itemCount).gameObject.SetActive(true);
                Parent.GetChild(itemCount).GetComponent<RankItem>().SetData(Parent.GetChild(itemCount).GetComponent<RankItem>(), data, itemCount + 1);
            }
            else
            {
                RankItemData data = new RankItemData();
                data.name = Tools.HNNetToolKit.Instance.SbyteArrayToString(list.szName);
                data.money = list.winPondValue;
                data.logoID = list.iLogoID;
                data.userID = list.userId;
                data.time = list.iTime;
                RankItem item = RankItem.GetInstance(Parent, Temp, itemCount + 1, data);
                item.InitData();
            }
            itemCount++;
        }
    }
}
