/*
 * Shows the eight table seats and the local player's own panel. A seat is filled from the game
 * logic table's player data when someone sits and hidden when they leave. Money updates apply only
 * to active seats, so a seat must first be shown with ShowDeskPlayer. Win and loss pop-ups are
 * cloned from two font templates, shown after a coroutine delay, floated upward and destroyed. The
 * local player's panel is filled once in Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Content;
using DG.Tweening;
using UserInterface;

namespace RALNEVO
{
    public class DeskUserView : ViewBehaviour
    {
        /// <summary>
        /// Templates cloned for money pop-ups: f3 for gains, f4 for zero or losses.
        /// </summary>
        private Text f3GoldFont;
        private Text f4SliverFont;

        //----------------------------------
        private GameObject[] userInfo=new GameObject[8];
        /// <summary>
        /// Seat indices 0 to 3 map to Left/Player1 to Player4 and 4 to 7 to Right/Player1 to
        /// Player4; all seat arrays share this index.
        /// </summary>
        private Image[] userIcon= new Image[8];
        private Image[] userVip = new Image[8];
        private Text[] userMoney = new Text[8];
        private Transform[] userChangeMoney = new Transform[8];

        private Image myIcon;
        private Image myVip;
        private Text myMoney;
        protected override void BindObjects()
        {
            base.BindObjects();

            for (int i = 0; i < 4; i++)
            {
                string pathL = string.Format("Left/Player{0}/userInfo",i+1); //Left/Player1/userInfo
                userInfo[i] = RichBehaver.SearchChild<Transform>(transform, pathL).gameObject;

                
            }
            for (int i = 4; i < 8; i++)
            {
                // i-3 maps indices 4 to 7 onto Player1 to Player4 on the right side.
                string pathR = string.Format("Right/Player{0}/userInfo",i-3); //Right/Player1/userInfo
                userInfo[i] = RichBehaver.SearchChild<Transform>(transform, pathR).gameObject;                 
            }
            for (int i = 0; i < userIcon.Length; i++)//初始化桌子上玩家显示
            {
                // Lookups are relative to each seat root, so all eight seats need icon, vip, money
                // and changeMoney children.
                userIcon[i] = RichBehaver.SearchChild<Image>(userInfo[i].transform, "icon");
                userVip[i] = RichBehaver.SearchChild<Image>(userInfo[i].transform, "vip");
                userMoney[i] = RichBehaver.SearchChild<Text>(userInfo[i].transform, "money");
                userChangeMoney[i] = RichBehaver.SearchChild<Transform>(userInfo[i].transform, "changeMoney");
            }
            //初始化自己信息显示
            myIcon = RichBehaver.SearchChild<Image>(transform, "Buttom/UserPanel/Player0/mask/icon");
            myVip = RichBehaver.SearchChild<Image>(transform, "Buttom/UserPanel/Player0/vip");
            myMoney = RichBehaver.SearchChild<Text>(transform, "Buttom/UserPanel/Player0/money");

            f3GoldFont = RichBehaver.SearchChild<Text>(transform, "Fonts/f3");
            f4SliverFont = RichBehaver.SearchChild<Text>(transform, "Fonts/f4");
        }
        protected override void BindEvents()
        {
            base.BindEvents();
        }
        protected override void RemoveEvents()
        {
            base.RemoveEvents();
        }
        /// <summary>
        /// 显示桌上新玩家
        /// </summary>
        /// <param name="data">传入玩家信息</param>
        public void ShowDeskPlayer(deskUserInfo data)
        {
            // The seat is filled only if the table knows this userID; otherwise nothing changes.
            // data.index is not checked here and must be 0 to 7.
            RoomInterface.RoomPlayer curplayer = RALNEVO_GameLogicTable.Instance.GetUserByUserID(data.userID);
            if (curplayer == null)
            {
                return;
            }
            userInfo[data.index].SetActive(true);
            // The avatar is loaded by LogoID; LogoID 3 loads Sprites/Logo/Logo3.
            userIcon[data.index].sprite = Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", curplayer.LogoID));
            // Badge visibility comes from the VIP permission check on
            // GameController.Instance.UserContent, not from data.
            userVip[data.index].gameObject.SetActive(GameController.Instance.UserContent.RequestPremission(VipPermission.kSpecialShowName));
            userMoney[data.index].text = UtilsTool.GetMoneyStringByLong(data.currentMoney);
        }
        /// <summary>
        /// 玩家下桌
        /// </summary>
        /// <param name="index"></param>
        public void RemoveDeskPlayer(int index)
        {
            if (index>7||index<0)
            {
                Debug.LogError("传入移除用户的index数据有误"+index);
                return;
            }
            if (userInfo[index] != null)
            {
                userInfo[index].SetActive(false);
            }
        }
        /// <summary>
        /// 修改玩家金钱显示
        /// </summary>
        /// <param name="data"></param>
        public void RefreshDeskPlayerMoney(deskUserInfo data)
        {
            // Money text is updated only for an occupied, active seat.
            if (!userInfo[data.index].activeSelf)
            {
                return;
            }

            userMoney[data.index].text =UtilsTool.GetMoneyStringByLong(data.currentMoney);
        }
        /// <summary>
        /// 修改指定玩家金额
        /// </summary>
        /// <param name="index"></param>
        /// <param name="data"></param>
        public void RefreshSingleDeskPlayerMoney(int index, long data)
        {
            if (index < 0 || index > 7)
            {
                Debug.LogError("修改单个桌子用户金币index超边界："+index);
                return;
            }
            if (userInfo[index].activeSelf)
            {
                userMoney[index].text = UtilsTool.GetMoneyStringByLong(data);
            }
        }
        /// <summary>
        /// 刷新自己的余额
        /// </summary>
        /// <param name="data"></param>
        public void RefreshMyMoney(long data)
        {
            myMoney.text = UtilsTool.GetMoneyStringByLong(data);
        }
        /// <summary>
        /// 显示玩家座位上的金额变化动画
        /// </summary>
        /// <param name="data">座位号与金额变化情况</param>
        public void ShowDeskPlayerMoneyChangeCG(deskUserInfo data)
        {
            if (!userInfo[data.index].activeSelf)
            {
                return;
            }
            // The pop-up is parented under this seat's changeMoney anchor.
            StartCoroutine(ShowMoneyChangeCG(userChangeMoney[data.index], data.changeMoney));
        }

        /// <summary>
        /// Waits seven seconds before showing; the parameter named transform is the seat's anchor,
        /// not this view's transform.
        /// </summary>
        IEnumerator ShowMoneyChangeCG(Transform transform, long v)
        {
            yield return new WaitForSeconds(7f);
            GameObject GO = null;
            string money = string.Empty;
            // Positive changes use the gold template with an explicit plus sign; zero and negative
            // changes use the silver template with the sign-aware formatter.
            if (v > 0)
            {
                GO = GameObject.Instantiate(f3GoldFont.gameObject);
                money = "+" + UtilsTool.GetMoneyStringByLong(v);
            }
            else
            {
                GO = GameObject.Instantiate(f4SliverFont.gameObject);
                money = UtilsTool.GetMoneyStringByLongWithSymbol(v);
            }
            GO.transform.SetParent(transform);
            GO.transform.localPosition = Vector3.zero;
            GO.transform.localScale = Vector3.one;
            RectTransform recttrans = GO.GetComponent<RectTransform>();
            // Zero offsets and size delta make the clone's rect match its anchors inside the
            // changeMoney parent.
            recttrans.offsetMax = Vector2.zero;
            recttrans.offsetMin = Vector2.zero;
            recttrans.sizeDelta = Vector2.zero;
            // SetActive(true) makes the clone visible even when the template object is inactive.
            GO.SetActive(true);
            GO.GetComponent<Text>().text = money;
            // Rises to local y 60 over 0.6 seconds, then is destroyed.
            GO.transform.DOLocalMoveY(60, 0.6f).OnComplete(() =>//动画完成后，销毁TIP
            {
                Destroy(GO);
            });
        }
        //展示自己的信息
        private void ShowMyInfo()
        {
            // Reads the local player from the table; if none is found it logs an error and leaves
            // the panel unchanged.
            RoomInterface.RoomPlayer curplayer = RALNEVO_GameLogicTable.Instance.GetMySelfRoomPlayerInfo();
            if (curplayer == null)
            {
                Debug.LogError("自己的信息为空，还搞毛啊！");
                return;
            }
            myIcon.sprite = Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", curplayer.LogoID));
            myVip.gameObject.SetActive(GameController.Instance.UserContent.RequestPremission(VipPermission.kSpecialShowName));
            myMoney.text = UtilsTool.GetMoneyStringByLong(curplayer.Money);
        }
        /// <summary>
        /// Runs once when the component starts; later balance changes come through RefreshMyMoney.
        /// </summary>
        void Start()
        {
            ShowMyInfo();
        }
    }
}
