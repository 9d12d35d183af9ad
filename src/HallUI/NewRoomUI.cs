/*
 * Drives the room screen, which has a paged horizontal list of installed games and a grid of rooms
 * for the game selected in HallUIControl. Enabling the screen takes the background sprite handed
 * over by NewGameUI, rebuilds the game pages, jumps to the selected game and rebuilds the room
 * grid. Scrolling to another page sets the new selected game, requests its room list from the
 * platform socket and waits about five seconds; the finished-event handler then rebuilds the grid.
 * Both lists are rebuilt by cloning or spawning items under the parent of a template, which is
 * kept as the first child.
 */
using ClientPlat;
using Common;
using EventHandleModel;
using HallEvent;
using ShareData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    /// <summary>
    /// 房间界面
    /// </summary>
    public class NewRoomUI : MonoBehaviour
    {
        /// <summary>
        /// 单例
        /// </summary>
        public static NewRoomUI Instance;
        /// <summary>
        /// 游戏列表
        /// </summary>
        private List<GameInfo> gameInfos;
        /// <summary>
        /// 房间列表
        /// </summary>
        private List<IRoomInfo> roomInfos;
        /// <summary>
        ///  游戏背景
        /// </summary>
        private Image bkSprite;
        /// <summary>
        /// /游戏滚动脚本
        /// </summary>
        public UIGameScrollRect gameScroll;
        /// <summary>
        ///  游戏模板
        /// </summary>
        private Transform GameItemParent;
        /// <summary>
        /// 房间模板
        /// </summary>
        private Transform RoomItemParent;
        /// <summary>
        /// 房间滚动脚本
        /// </summary>
        private ScrollRect roomScroll;
        /// <summary>
        /// 游戏管理
        /// </summary>
        private NewGameUI GameUIManager;
        /// <summary>
        /// 接收到房间信息
        /// </summary>
        private bool receivedRoomList;
        /// <summary>
        /// 重写awake方法,初始化
        /// </summary>
        void Awake()
        {
            // Children are cached by path. Each template transform sits in a Gird object under its
            // scroll view's content.
            Instance = this;
            roomInfos = new List<IRoomInfo>();
            bkSprite = transform.Find("Bks/BackSprite").GetComponent<Image>();
            gameScroll = transform.Find("GameScroll").GetComponent<UIGameScrollRect>();
            roomScroll = transform.Find("RoomScroll").GetComponent<ScrollRect>();
            GameItemParent = gameScroll.content.Find("Gird/Template");
            RoomItemParent = roomScroll.content.Find("Gird/Template");
            GameUIManager = NewGameUI.Instance;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        void Start()
        {
            // This only evaluates RoomSocket.Instance; the string is discarded.
            RoomSocket.Instance.ToString();
            if (bkSprite.sprite != null)
            {
                UGUITools.ResetRectTransform(bkSprite.GetComponent<RectTransform>() );
            }
        }
        /// <summary>
        /// 里面初始化 游戏列表  和 房间信息
        /// </summary>
        void OnEnable()
        {
            //模糊背景
            bkSprite.sprite = GameUIManager.bkForRoom;
            // The background sprite is taken once: bkForRoom is cleared so that the next enable
            // shows only what NewGameUI stores there again.
            GameUIManager.bkForRoom = null;
            //绑定游戏列表
            GameBind();
            //游戏滚动刷新
            gameScroll.callBack += ScrollCallBack;
            //跳转到某个游戏页面
            JumpToSelectPage();
            //初始化房间信息
            InitRoomInfo();
        }

        void OnDisable()
        {
            // Removing the handler here pairs with the += in OnEnable, so repeated enables do not
            // add the callback twice.
            gameScroll.callBack -= ScrollCallBack;
        }
        /// <summary>
        ///  游戏绑定
        /// </summary>
        private void GameBind()
        {
            // Only installed games are kept, in GameInfoList order, so page indices match
            // gameInfos indices.
            gameInfos = new List<GameInfo>();
            for (int i = 0; i < GameUIManager.GameInfoList.Count; i++)
            {
                if (HNSingleton<GameListAdapter>.Instance.IsInstalledGame( (int)GameUIManager.GameInfoList[i].GameStruct.NameID))
                {
                    gameInfos.Add(GameUIManager.GameInfoList[i]);
                }
                
            }
            // The loop counts down to index 1 and keeps child 0, the template. Each clone is
            // hidden first because Destroy takes effect only later in the frame, and the clone
            // would stay visible until then.
            for (int i = GameItemParent.parent.childCount - 1; i > 0; i--)
            {
                GameItemParent.parent.GetChild(i).gameObject.SetActive(false);
                Destroy(GameItemParent.parent.GetChild(i).gameObject);
            }
            gameScroll.pageChangeValue = 75;
            gameScroll.pageStep = 500;
            // The content width is one 525-wide first page plus 500 for each further page,
            // matching pageStep. For three games it is 525 + 500 * 2 = 1525.
            gameScroll.content.sizeDelta = new Vector2(525+500 * (gameInfos.Count - 1), 0);
            gameScroll.TotalPages = gameInfos.Count;

            for (int i = 0; i < gameInfos.Count; i++)
            {
                GameInfo g = gameInfos[i];
                uint id = g.GameStruct.NameID;
                string gameItemName = "GameItem" + id;

                // Each game's icon resource is chosen by NameID, for example GameItem12 for NameID
                // 12. The spawned icon is centred inside a fresh clone of the template.
                GameObject icon = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/GameIconItem/" + gameItemName );
                GameObject go = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(icon.transform).gameObject;

                GameObject itemT = GameObject.Instantiate(GameItemParent.gameObject) as GameObject;
                itemT.transform.SetParent(GameItemParent.parent);
                itemT.transform.localPosition = Vector3.zero;
                itemT.transform.localScale = Vector3.one;
                itemT.gameObject.SetActive(true);

                go.transform.SetParent(itemT.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                go.transform.Find("Image/Bk_disable").gameObject.SetActive(false);
                UtilsTool.SetLayer(go.transform, LayerMask.NameToLayer("HallGameList"));
            }


        }
        /// <summary>
        /// 获取游戏列表索引位置
        /// </summary>
        /// <returns></returns>
        private int GetGameIndex()
        {
            uint nameId = HallUIControl.Instance.selectedGame.GameStruct.NameID;
            // FindIndex gives -1 when the selected game is not among the installed games, and that
            // value is passed to Jump unchanged.
            int index = gameInfos.FindIndex( ( GameInfo game)=> {
                if (game.GameStruct.NameID == nameId)
                    return true;
                else
                    return false;
            });
            return index;
        }
        /// <summary>
        /// /跳转到某个游戏页面
        /// </summary>
        public void JumpToSelectPage()
        {
            gameScroll.Jump(GetGameIndex());
        }
        /// <summary>
        /// 初始化房间信息
        /// </summary>
        public void InitRoomInfo()
        {
            // Rooms come from the RoomInfoModule data for the selected NameID, so the grid shows
            // whatever that module currently holds.
            roomInfos = HNSingleton<RoomInfoModule>.Instance.FindAllRoomsByNameID( HallUIControl.Instance.selectedGame.GameStruct.NameID);
            for (int i = RoomItemParent.parent.childCount - 1; i > 0; i--)
            {
                RoomItemParent.parent.GetChild(i).gameObject.SetActive(false);
                Destroy(RoomItemParent.parent.GetChild(i).gameObject);
            }
            int lastScreenType = 0;
            // Room numbers restart at 1 whenever UScreenType differs from the previous room's, so
            // a number counts only within a run of equal types. Types 2, 2, 3, 2 are numbered 1,
            // 2, 1 and 1.
            int roomindex = 1;
            if (roomInfos.Count > 0)
            {
                lastScreenType = (roomInfos[0] as RoomInfo).UScreenType;
            } 

            for (int i = 0; i < roomInfos.Count; i++)
            {
                RoomInfo info = (roomInfos[i] as RoomInfo);
                GameObject obj;

                // The desk prefab is picked per room by UScreenType. A NewRoomUIItem component is
                // added to the spawned object if it lacks one, before the item is initialised.
                GameObject roomTplName = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("Room_Desk_" + info.UScreenType, "hall/roombase");
                obj = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn( roomTplName.transform).gameObject;
                NewRoomUIItem ui = obj.GetComponent<NewRoomUIItem>();
                if (ui == null)
                {
                    ui = obj.AddComponent<NewRoomUIItem>();
                }

                if (i==0)
                {
                    roomindex = 1;
                }
                else if (lastScreenType == info.UScreenType)
                {
                    roomindex++;
                }
                else                               
                {
                    lastScreenType = info.UScreenType;
                    roomindex = 1;
                }

                ui.InitByRoomInfo(info,roomindex);
                ui.isShow = true;
                obj.transform.SetParent(RoomItemParent.parent);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.SetActive(true);
            }
            // Switching the grid off and on after all rooms are added makes the grid and each room
            // item run OnDisable and OnEnable again.
            RoomItemParent.parent.gameObject.SetActive(false);
            RoomItemParent.parent.gameObject.SetActive(true);
        }
        /// <summary>
        /// 游戏滚动
        /// </summary>
        /// <param name="index"></param>
        private void ScrollCallBack(int index)
        {
            // Indices past the end are ignored, and re-selecting the current game sends no
            // request.
            if (gameInfos == null || index >= gameInfos.Count)
            {
                return;
            }
            GameInfo info = gameInfos[index];
            if (HallUIControl.Instance.selectedGame == info)
            {
                return;
            }
            HallUIControl.Instance.selectedGame = info;
            // The listener is added before the request is sent. RequestRoomListOvere removes it
            // again, so it serves one request.
            HNBehaviourSingleton <EventCenter >.Instance.AddEventListener (HallEvent.HNHallEventID.Hall_RequestRoomListFinished_Event ,this.RequestRoomListOvere, false);
            PlatFormSocket.Instance.RequestRoomListInfo( info.GameStruct.KindID,info.GameStruct.NameID);
            receivedRoomList = false;
            StartCoroutine(RoomListInfoReceive());
        }
        /// <summary>
        /// 房间列表信息接收
        /// </summary>
        /// <returns></returns>
        IEnumerator RoomListInfoReceive()
        {
            // The coroutine waits one frame, then polls once per frame while adding
            // Time.deltaTime, so the limit is about five seconds of frame time. The connection
            // error is shown only when no reply has arrived by then.
            yield return null;
            TextTipView.Instance.ShowTip ("正在为您更新房间信息", true);
            float time = 0;
            while (!receivedRoomList&& time<=5f)
            {
                yield return new WaitForEndOfFrame();
                time += Time.deltaTime;
            }
            if (!receivedRoomList)
            {
                TextTipView.Instance.Hide();
                PopMessageView.Instance.ShowPopMessage("连接服务器失败！");
            }
            else
            {
                TextTipView.Instance.Hide();
            }
        }
        /// <summary>
        /// 请求房间列表成功
        /// </summary>
        /// <param name="evt"></param>
        private void RequestRoomListOvere(IEvent evt)
        {
            receivedRoomList = true;
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_RequestRoomListFinished_Event, this.RequestRoomListOvere);
            uint gameId = HallUIControl.Instance.selectedGame.GameStruct.NameID;
            // The room grid is rebuilt from the module data now that the list has arrived.
            InitRoomInfo();
        }
        /// <summary>
        /// 返回大厅
        /// </summary>
        public void ReturnHall()
        {
            // Deactivating first runs OnDisable, which unsubscribes the scroll callback. The game
            // screen is then shown, and the room data and the room connection are dropped.
            gameObject.SetActive(false);
            HallUIControl.Instance.ShowNewGameUI();
            //房间信息清空
            HNSingleton<RoomInfoModule>.Instance.Clear();
            //关闭房间连接
            RoomSocket.Instance.CloseRoom();

        }
    }

}
