/*
 * Drives the player list popup. Awake caches UI references, wires the buttons and the
 * UserListChang listener, and points BJL_GamePool at the row template. When the list changes or
 * the player tab opens, the current BJL_Gameconfig.Instance.PlayerList is written into pooled
 * rows, one per player, and leftover rows are hidden. Closing hides the panel, the backdrop button
 * and every pooled row. OnDestroy stops coroutines, clears the pool and removes the event
 * listener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RoomInterface;
using Tools;
using EventHandleModel;

namespace Baccarat_New
{
    public class BJL_PlayerPageView : RichBehaver,IView
    {
        private GameObject userPanel;
        private Toggle playerListBtn, bankerListBtn;
        private GameObject userListPage, bankerListPage;
        private Text totalPlayer;
        private GameObject playerDemo;

        private ScrollRect rect;

        private BJL_PlayerPageContent content;

        private Button ReturnBtn, BlackBgBtn;

        float UpPos, DownPos;

        private List<RoomPlayer> userInfoList = new List<RoomPlayer>();

        /// <summary>
        /// 闲家页面数据
        /// </summary>
        List<RoomPlayer> PlayerListData = new List<RoomPlayer>();


        /// <summary>
        /// Order matters here because BindEvents and SetGamePool use fields that BindObjects sets.
        /// </summary>
        void Awake()
        {
            BindObjects();
            BindEvents();
            SetGamePool();
        }

        /// <summary>
        /// 初始化列表对象池数据
        /// </summary>
        private void SetGamePool()
        {
            // The template row sits under the scroll content, so clones share its parent. The
            // template itself is never added to the pool list.
            BJL_GamePool.Instance.Demo = playerDemo;
            BJL_GamePool.Instance.Parent = playerDemo.transform.parent;
        }

        public void BindObjects()
        {
            userPanel = SearchChild<Transform>(this.transform, "UserPanel").gameObject;
            playerListBtn = SearchChild<Toggle>(userPanel.transform, "Buttons/PlayerList");
            bankerListBtn = SearchChild<Toggle>(userPanel.transform, "Buttons/ZhuangList");
            userListPage = SearchChild<Transform>(userPanel.transform, "playerPage").gameObject;
            bankerListPage = SearchChild<Transform>(userPanel.transform, "zhuangPage").gameObject;
            totalPlayer = SearchChild<Text>(userListPage.transform, "Nums/Text");
            playerDemo = SearchChild<Transform>(userListPage.transform, "Scroll View/Viewport/Content/demo").gameObject;
            rect = SearchChild<ScrollRect>(userListPage.transform, "Scroll View");
            // A missing BJL_PlayerPageContent is only logged, and nothing else here reads content.
            content = this.transform.GetComponent<BJL_PlayerPageContent>();
            if (content == null)
            {
                Debug.LogError(string.Format("在节点{0}上找不到脚本{1}", gameObject.name, typeof(BJL_PlayerPageContent).Name));
            }

            UpPos = SearchChild<Transform>(userListPage.transform, "Scroll View/Viewport/UpPos").position.y;
            DownPos = SearchChild<Transform>(userListPage.transform, "Scroll View/Viewport/DownPos").position.y;
            ReturnBtn = SearchChild<Button>(this.transform, "UserPanel/bg/ReturnBtn");
            BlackBgBtn = SearchChild<Button>(this.transform, "blackBG");


        }

        public void BindEvents()
        {
            ReturnBtn.onClick.AddListener(CloseThisPage);
            BlackBgBtn.onClick.AddListener(CloseThisPage);
            playerListBtn.onValueChanged.AddListener(ShowPages);
            // RemoveEvents removes only the toggle listener. This EventCenter listener is removed
            // in OnDestroy.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(BJL_EventID.UserListChang, RefreshUserListPage);
        }

        /// <summary>
        /// 闲家列表改变刷新UI
        /// </summary>
        /// <param name="evt"></param>
        public void RefreshUserListPage(IEvent evt)
        {
            // Keeps a reference to the config's list rather than a copy, so ShowThisPage later
            // shows whatever that list holds at that moment.
            PlayerListData = BJL_Gameconfig.Instance.PlayerList;
            CreateUserGameObject(PlayerListData);

        }

        void CloseThisPage()
        {
            if (userPanel.activeSelf)
            {
                userPanel.SetActive(false);
                // Each row is set inactive itself, so it stays hidden until SetContext reactivates
                // it.
                foreach (GameObject play in BJL_GamePool.Instance.Data)
                {
                    if (play!=null)
                    {
                        play.SetActive(false);
                    }
                }                
            }
            BlackBgBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// 控制用户列表的显示个数
        /// </summary>
        void ControlItemsShow(Vector2 go)
        {
        }

        /// <summary>
        /// Index 0 shows and refills the player tab, and index 1 shows the banker tab. Any other
        /// value opens the panel and backdrop without changing tabs. Setting playerListBtn.isOn to
        /// a different value raises its onValueChanged, which runs ShowPages.
        /// </summary>
        public void ShowThisPage(int index)
        {
            BlackBgBtn.gameObject.SetActive(true);
            userPanel.gameObject.SetActive(true);
            if (index == 0)
            {
                playerListBtn.isOn = true;
                bankerListBtn.isOn = false;

                CreateUserGameObject(PlayerListData);

                userListPage.SetActive(true);
                bankerListPage.SetActive(false);
            }
            else if (index == 1)
            {
                playerListBtn.isOn = false;
                bankerListBtn.isOn = true;
                userListPage.SetActive(false);
                bankerListPage.SetActive(true);
            }
        }

        /// <summary>
        /// Only the player toggle is wired here, so isOn true shows the player page and false shows
        /// the banker page.
        /// </summary>
        void ShowPages(bool isOn)
        {
            userListPage.SetActive(isOn);
            bankerListPage.SetActive(!isOn);

        }

        public void RemoveEvents()
        {
            playerListBtn.onValueChanged.RemoveListener(ShowPages);
        }



        void CreateUserGameObject(List<RoomPlayer> data)
        {
            StartCoroutine(CreateUserGameObjectAsync(data));
        }

        IEnumerator CreateUserGameObjectAsync(List<RoomPlayer> data)
        {
            // All the work runs in this frame before the single yield, so the rows are filled
            // synchronously.
            totalPlayer.text = string.Format("当前无座玩家共有{0}人", data.Count);

            for (int i = 0; i < data.Count; i++)
            {
                CreatSingleUserGameObject(data[i], i);
            }

            // Extra rows are hidden, not destroyed, so they can be reused. For example, with 3
            // players and 5 pooled rows, rows 3 and 4 are hidden.
            if (data.Count < BJL_GamePool.Instance.Data.Count)
            {
                for (int i = data.Count; i < BJL_GamePool.Instance.Data.Count; i++)
                {
                    GameObject pooled = BJL_GamePool.Instance.Data[i];
                    if (pooled != null)
                    {
                        pooled.SetActive(false);
                    }
                }
            }

            yield return null;
        }

        void CreatSingleUserGameObject(RoomPlayer data, int index)
        {
            BJL_GamePool.Instance.SetContext(data, index);
        }


        void OnDestroy()
        {
            // Clear also resets the pool singleton, so a page created later starts with a new pool
            // and calls its own SetGamePool.
            StopAllCoroutines();
            if (BJL_GamePool.Instance!=null)
            {
                BJL_GamePool.Instance.Clear();
            }
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(BJL_EventID.UserListChang, RefreshUserListPage);
            }
        }
    }
}
