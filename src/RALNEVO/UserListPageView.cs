/*
 * Drives the room's user panel, which has two tabs: players without seats, and the banker list.
 * BindObjects finds the panel pieces and two row templates. Rows are cloned from a template or
 * taken from a pool of earlier rows under the same parent. Player rows are named by user ID so
 * DeletePlayer can find them, while extra banker rows are named "other" so InitZhuangList can
 * reclaim them. The banker template row itself shows the current banker. Button and toggle
 * handlers switch pages, close the panel, and queue sound or request events through Dispatcher.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
namespace RALNEVO
{
    /// <summary>
    /// 玩家界面显示界面
    /// </summary>
    public class UserListPageView : ViewBehaviour
    {

        #region 变量
        
        private Transform userPanel;
        
        private Button bgBtn;
        private Button returnBtn;//关闭玩家列表界面按钮


        private Toggle noSeatPlayerBtn;
        private Toggle zhuangListBtn;

        private Transform playerPage;
        private Transform zhuangPage;

        private Text playerCounts;
        private GameObject playerDemo;
        /// <summary>
        /// Pool of player rows available for reuse. Create takes rows from its front before cloning
        /// the template.
        /// </summary>
        private List<GameObject> playerList = new List<GameObject>();

        private Text zhuangRequireMoney;

        private Button shangZhuangBtn;//上庄按钮
        private Text myMoney;//玩家当前金币
        private GameObject zhuangDemo;
        /// <summary>
        /// Pool of recycled banker rows, refilled by InitZhuangList and drawn from by
        /// CreateZhuangItem.
        /// </summary>
        private List<GameObject> zhuangList = new List<GameObject>();

        #endregion
        #region 隔离器猥琐区域

        protected override void BindObjects()
        {
            base.BindObjects();
            userPanel = RichBehaver.SearchChild<Transform>(transform, "UserPanel");
            bgBtn = RichBehaver.SearchChild<Button>(transform, "BG");
            returnBtn = RichBehaver.SearchChild<Button>(userPanel, "bg/ReturnBtn");

            playerPage = RichBehaver.SearchChild<Transform>(userPanel, "playerPage");
            zhuangPage = RichBehaver.SearchChild<Transform>(userPanel, "zhuangPage");

            noSeatPlayerBtn = RichBehaver.SearchChild<Toggle>(userPanel, "Buttons/PlayerList");
            zhuangListBtn = RichBehaver.SearchChild<Toggle>(userPanel, "Buttons/ZhuangList");

            playerCounts = RichBehaver.SearchChild<Text>(playerPage, "Nums/Text");
            playerDemo = RichBehaver.SearchChild<Transform>(playerPage, "Scroll View/Viewport/Content/demo").gameObject;
            zhuangDemo = RichBehaver.SearchChild<Transform>(zhuangPage, "Scroll View/Viewport/Content/Demo").gameObject;

            zhuangRequireMoney = RichBehaver.SearchChild<Text>(zhuangPage, "tips/Text");
            shangZhuangBtn = RichBehaver.SearchChild<Button>(zhuangPage, "Bottom/Zhuang");
            myMoney = RichBehaver.SearchChild<Text>(zhuangPage, "money");
        }

        protected override void BindEvents()
        {
            base.BindEvents();
            // Clicking the background closes the panel silently, while the return button also
            // queues the Button sound.
            bgBtn.onClick.AddListener(CloseThisPage2);
            returnBtn.onClick.AddListener(CloseThisPage);
            noSeatPlayerBtn.onValueChanged.AddListener(ShowNoSeatPage);
            zhuangListBtn.onValueChanged.AddListener(ShowZhuangPage);
            shangZhuangBtn.onClick.AddListener(SendShangZhuangInfo);
        }

        private void CloseThisPage2()
        {
            bgBtn.gameObject.SetActive(false);
            userPanel.gameObject.SetActive(false);
        }

        
        #endregion
        /// <summary>
        /// 发送上庄请求
        /// </summary>
        private void SendShangZhuangInfo()
        {//上庄按钮
            int logicNo = RALNEVO_GameLogicTable.Instance.MySeatNo;
            // The own seat number is the event argument. Listeners receive it on a later frame
            // through the Dispatcher queue.
            Dispatcher.Instance.TriggerEvent(ViewEvent.ShangZhuangBtnClick, logicNo);     //发送上庄申请
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        /// <summary>
        /// 显示上庄的界面
        /// </summary>
        /// <param name="isOn"></param>
        private void ShowZhuangPage(bool isOn)
        {
            // The banker toggle being on means the player page is off, hence the negation. Only
            // the handler that receives true queues a sound, so a tab switch that changes both
            // toggles plays it once.
            SwitchPage(!isOn);
            if (isOn)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
            }
        }

        /// <summary>
        /// 显示没有座位的玩家列表
        /// </summary>
        /// <param name="isOn"></param>
        private void ShowNoSeatPage(bool isOn)
        {
            SwitchPage(isOn);
            if (isOn)
            {
                Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
            }
        }
        /// <summary>
        /// 利于切换页面显示
        /// </summary>
        /// <param name="ShowNoSeat"></param>
        private void SwitchPage(bool ShowNoSeat)
        {
            playerPage.gameObject.SetActive(ShowNoSeat);
            zhuangPage.gameObject.SetActive(!ShowNoSeat);
        }
        private void CloseThisPage()
        {
            bgBtn.gameObject.SetActive(false);
            userPanel.gameObject.SetActive(false);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }
        #region 玩家列表界面
        public void InitPlayerPage(RoomInterface.RoomPlayer[] data)
        {
            // The pool is rebuilt from every child under the template's parent except the template
            // itself, before the new rows take from it.
            playerList.Clear();
            foreach (Transform item in playerDemo.transform.parent)
            {
                playerList.Add(item.gameObject);
            }
            playerList.Remove(playerDemo);
            //先将列表全部清空
            foreach (var item in playerList)
            {
                item.SetActive(false);
            }
            //再根据数据源创建
            StartCoroutine(CreatePlayerDemo(data));
        }

        public void AddPlayer(RoomInterface.RoomPlayer data)
        {
            // The row comes from the pool when one is available. Nothing here checks whether this
            // user already has a row.
            GameObject go = Create(data);
            SetPlayerInfo(go, data);
        }

        public void DeletePlayer(long userID)
        {
            // Rows are found by name, which Create sets to the user ID. The row is also removed
            // from the pool, in case it was hidden there, and is then destroyed rather than
            // pooled.
            var toBeDestroy = RichBehaver.SearchChild<Transform>(playerDemo.transform.parent, userID.ToString());
            if (toBeDestroy!=null)
            {
               playerList.Remove(toBeDestroy.gameObject);
               Destroy(toBeDestroy.gameObject);
            }
           
        }

        public void SetPlayerCount(int count)
        {
            playerCounts.text = "当前桌子玩家共有：" + count + "人";
        }

        #endregion
        #region 庄家列表
        public void InitZhuangPage(byte[] ZhuangSeatNo)
        {
            InitZhuangList();//先将之前创建的列表全部回收
            // Example: {3, 7, 255, 4} builds rows for seats 3 and 7, numbered 1 and 2, and the 255
            // stops the loop, so seat 4 is never shown. A seat with no player is skipped but keeps
            // its index, so the shown numbers can have gaps.
            for (int i = 0; i < ZhuangSeatNo.Length; i++)
            {
                if (ZhuangSeatNo[i] == 255)//处理在创建的列表为255的时候不去改动列表
                {
                    return;
                }
                RoomInterface.RoomPlayer temp = RALNEVO_GameLogicTable.Instance.GetUserByDeskStation(ZhuangSeatNo[i]);
                if (temp == null)
                    continue;
                GameObject go = CreateZhuangItem(temp);
                SetOtherZhuang(go, temp, i);
            }
        }

        private void InitZhuangList()
        {
            // Only children named "other" are reclaimed. The template keeps its own name and stays
            // visible as the current banker row.
            zhuangList.Clear();
            foreach (Transform item in zhuangDemo.transform.parent)
            {
                if (item.name == "other")//忽略掉DEMO*********不回收demo
                {
                    zhuangList.Add(item.gameObject);
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置庄家信息
        /// </summary>
        /// <param name="logicNo"></param>
        public void SetZhuangInfo(byte logicNo)
        {
            // Seat 251 is left to SetZhuangRobotInfo, which fills the same template row from given
            // values.
            if (logicNo == 251)
                return;
            RoomInterface.RoomPlayer playerData = RALNEVO_GameLogicTable.Instance.GetUserByDeskStation(logicNo);
            if (playerData == null)
            {
                Debug.LogError("查询不到庄主信息，请检查座位号：" + logicNo);
                return;
            }
            // The template row itself is the banker row. With no index, SetItemInfo marks it as
            // banker, so the banker icon shows instead of a number.
            GameObject go = zhuangDemo;
            SetItemInfo(go, playerData);
        }
        public void SetZhuangRobotInfo(string name, long money, int iconIndex)
        {
            // Index -1 with both flags true shows the banker icon and the VIP marks for the robot.
            SetItemInfoBase(zhuangDemo, name, money, iconIndex, -1, true, true);
        }
        public void RefreshRobotMoney(long money)
        {
            // Only the money text on the template row changes.
            Text moneyText = RichBehaver.SearchChild<Text>(zhuangDemo.transform, "moneytext");
            moneyText.text = UtilsTool.GetMoneyStringByLong(money);
        }
        public void DeleteZhuang(long userID)
        {
            // FindChild matches a direct child whose name is the user ID.
            Transform go = zhuangDemo.transform.parent.FindChild(userID.ToString());
            if (go != null)
            {
                 Destroy(go.gameObject);
            }
        }

        public void ShowPage(UserPageType type)
        {
            switch (type)
            {
                case UserPageType.userPage:
                    OpenPage(true);
                    break;
                case UserPageType.zhuangPage:
                    OpenPage(false);
                    break;
                default:
                    // Any other page type falls back to the player page.
                    OpenPage(true);
                    break;
            }
        }

        private void OpenPage(bool showUser)
        {
            bgBtn.gameObject.SetActive(true);
            userPanel.gameObject.SetActive(true);
            playerPage.gameObject.SetActive(showUser);
            zhuangPage.gameObject.SetActive(!showUser);
            // Assigning isOn raises onValueChanged when the value changes. The toggle handlers
            // therefore run too and may queue a Button sound.
            noSeatPlayerBtn.isOn = showUser;
            zhuangListBtn.isOn = !showUser;
        }
        #endregion
        #region 创建庄家/玩家列表信息
        private void SetOtherZhuang(GameObject go, RoomInterface.RoomPlayer data, int index)
        {
            SetItemInfo(go, data, index);
        }

        private void SetItemInfo(GameObject go, RoomInterface.RoomPlayer data, int index = -1)
        {
            // VIP marks follow the permission query on the GameController user content, which
            // gives the same result for every row.
            bool isVip = GameController.Instance.UserContent.RequestPremission(UserInterface.VipPermission.kSpecialShowName);
            // An index of -1, the default, marks the banker row; any other index is a position in
            // the banker queue.
            bool isZhuang = index == -1 ? true : false;
            SetItemInfoBase(go, data.NickName, data.Money, (int)data.LogoID, index, isVip, isZhuang);
        }
        private void SetItemInfoBase(GameObject go, string Rname, long money, int iconIndex, int index,bool isVip,bool iszhuang)
        {
            Image zhuangico = RichBehaver.SearchChild<Image>(go.transform, "zhuangIcon");
            Text zhuanghao = RichBehaver.SearchChild<Text>(go.transform, "zhuangNum");
            Image logo = RichBehaver.SearchChild<Image>(go.transform, "mask/icon");
            GameObject vipborder = RichBehaver.SearchChild<Transform>(go.transform, "vipkuang").gameObject;
            GameObject vipicon = RichBehaver.SearchChild<Transform>(go.transform, "vip").gameObject;
            Text playerName = RichBehaver.SearchChild<Text>(go.transform, "Name");
            Text playerMoney = RichBehaver.SearchChild<Text>(go.transform, "moneytext");
            logo.sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", iconIndex));
            zhuanghao.gameObject.SetActive(!iszhuang);
            zhuangico.gameObject.SetActive(iszhuang);
            // Shown numbers start at 1, so index 0 displays "1". For the banker row the number
            // becomes "0" but stays hidden.
            zhuanghao.text = (index + 1).ToString();
            vipicon.SetActive(isVip);
            vipborder.SetActive(isVip);
            playerName.text = Rname;
            playerMoney.text = UtilsTool.GetMoneyStringByLong(money);
            go.SetActive(true);
        }
        private GameObject CreateZhuangItem(RoomInterface.RoomPlayer data)
        {
            GameObject go;
            if (zhuangList.Count > 0)//先看回收的资源是否为空
            {
                go = zhuangList[0];
                zhuangList.RemoveAt(0);
            }
            else
            {
                go = Instantiate(zhuangDemo);
            }
            // Renaming the row to "other" lets the next InitZhuangList reclaim it.
            go.name = "other";
            go.transform.SetParent(zhuangDemo.transform.parent);
            // SetParent keeps world scale by default, so local scale is reset to one afterwards to
            // match the template.
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            return go;
        }
        private IEnumerator CreatePlayerDemo(RoomInterface.RoomPlayer[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                GameObject go = Create(data[i]);
                SetPlayerInfo(go, data[i]);
            }
            // A coroutine runs synchronously up to its first yield, so all rows are built in the
            // frame that InitPlayerPage is called.
            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Player rows use a different child layout (name, money) from banker rows, and their VIP
        /// marks come from the player's own VipMemberValue.
        /// </summary>
        private void SetPlayerInfo(GameObject go, RoomInterface.RoomPlayer roomPlayer)
        {
            Image logo = RichBehaver.SearchChild<Image>(go.transform, "mask/icon");
            GameObject vip = RichBehaver.SearchChild<Transform>(go.transform, "vip").gameObject;
            GameObject vipborder = RichBehaver.SearchChild<Transform>(go.transform, "vipkuang").gameObject;
            Text name = RichBehaver.SearchChild<Text>(go.transform, "name");
            Text money = RichBehaver.SearchChild<Text>(go.transform, "money");
            logo.sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", roomPlayer.LogoID));
            vip.SetActive(roomPlayer.VipMemberValue != 0);
            vipborder.SetActive(roomPlayer.VipMemberValue != 0);
            name.text = roomPlayer.NickName;
            money.text = UtilsTool.GetMoneyStringByLong(roomPlayer.Money);
        }
        private GameObject Create(RoomInterface.RoomPlayer roomPlayer)
        {
            GameObject go;
            if (playerList.Count > 0)
            {
                go = playerList[0];
                playerList.RemoveAt(0);
            }
            else
            {
                go = Instantiate(playerDemo);
            }
            go.transform.SetParent(playerDemo.transform.parent);
            go.transform.localScale = Vector3.one;
            // The user-ID name is what DeletePlayer searches for.
            go.name = roomPlayer.UserID.ToString();
            go.SetActive(true);
            return go;
        }
        #endregion

        public void ShowZhuangRequireMoney(long money)
        {
            zhuangRequireMoney.text = string.Format("注意：上庄最少需要{0}金币哦", UtilsTool.GetMoneyStringByLong(money));
        }
        private void OnDestroy()
        {
            playerList.Clear();
            zhuangList.Clear();
            playerList = null;
            zhuangList = null;
        }
    }
}
