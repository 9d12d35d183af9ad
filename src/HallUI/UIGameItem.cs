/*
 * Drives one game button in the hall's game list, which the UIGame manager moves and scales
 * between positions. The icon is grey while the game is not installed or a forced update is
 * running, and highlighted otherwise; the Tween child appears on the middle item when that game is
 * installed. Clicking an item off the middle asks the manager to move it there. Clicking the
 * middle item either prompts for an update or download, which runs through AssetMultiDown with a
 * progress bar, or enters the game's room, requesting the room list first if no room is known.
 * IsEntering and the manager's shared CanMove and isDowning flags gate these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientPlat;
using AssetsManager;
using Tools;
using ShareData;
using EventHandleModel;
using System.Text;
using DG.Tweening;

namespace HallUI
{
    /// <summary>
    /// 用于控制每一个主界面游戏按钮的游戏对象
    /// </summary>
    public class UIGameItem : MonoBehaviour
    {
        public GameInfo GameInfo = null;
        /// <summary>
        /// Compared with UIGameManager.MiddleIndex to tell whether this item sits in the middle
        /// slot.
        /// </summary>
        [HideInInspector]
        public int Index = -1;//游戏ID标记
        /// <summary>
        /// Used for the install check, the hover effect, the room and loading-icon bundles and
        /// unloading, while the click path reads GameInfo.GameStruct.NameID; both must name the
        /// same game.
        /// </summary>
        [HideInInspector]
        public int nameId = -1;

        //移动速度
        float MovePosSpeed = 0;
        /// <summary>
        /// Set for each move in MoveMuch so that position and scale both reach the target in the
        /// given time.
        /// </summary>
        float MoveScaleSpeed = 0;
        MoveGameInfo TargetMoveInfo;

        //Transform
        Transform MyTranform;

        float MoveLeftTime = 0;
        [HideInInspector]
        public UIGame UIGameManager;

        //进度条
        Slider DownloadProcess = null;

        //提示label
        private Text tips;
        private Text processText;
        //是否进入
        bool IsEntering = false;
        //正在移动
        public bool isMoving = false;
        private bool IsHover = false;
        //强制更新中
        bool isForcedUpdating = false;

        /// <summary>
        /// Makes FindChild run only once, so repeated enables do not add another progress slider.
        /// </summary>
        bool alreayfindchild = false;
        Transform Tween;

        [SerializeField]
        Transform GameIcon;

        /// <summary>
        /// Created in Start and released in OnDestroy; ShowRoomList and StartLoadWondGame rely on
        /// them, so they only work after Start has run.
        /// </summary>
        AssetsManager.AssetMultiDown multiDown = null;
        AssetsManager.AssetMultiLoading multiLoading = null;
        /// <summary>
        /// Set by the room-list event handler and polled by EnterGameRoom.
        /// </summary>
        bool RequestRoomListInfoOver = false;
        private void Start()
        {
            EventTriggerListener listener = EventTriggerListener.Get(gameObject);
            // Assigning instead of adding replaces any click handler already on the listener.
            listener.onClick = OnClick;

            multiDown = new AssetsManager.AssetMultiDown();
            multiLoading = new AssetsManager.AssetMultiLoading();
        }

        public void OnEnable()
        {
            FindChild();
          
                // ShowInfo runs 0.01 seconds later through Invoke rather than inside OnEnable; it
                // reads UIGameManager.MiddleIndex and the installed state, so UIGameManager and
                // nameId must be set by then.
                Invoke("ShowInfo", 0.01f);
            //事件监听
            AddListen();
        }
        public void OnDisable()
        {
            // Deactivation stops this component's coroutines, so MoveMuch would never reach its
            // own reset of isMoving.
            isMoving = false;
            //事件监听
            RemoveListen();
        }
        /// <summary>
        /// 被销毁的时候释放下载器和加载器
        /// </summary>
        public void OnDestroy()
        {
            // Each helper is destroyed once and its field set to null, so HallAssetLoadedEvent
            // returns early afterwards.
            if (multiDown != null)
            {
                multiDown.DestroySelf();
                multiDown = null;
            }

            if(multiLoading != null)
            {
                multiLoading.DestroySelf();
                multiLoading = null;
            }
        }
        public void FindChild()
        {
            if (alreayfindchild)
            {
                return;
            }
            MyTranform = transform;
           
            Tween = transform.Find("Tween");
            GameIcon = transform.Find("GameIcon");
            //添加进度条组件
            GameObject go = ResourceCacheManager.Instance.GetGameObject("downSlider", "hall/gameiconbase");
            GameObject Slider = GameObject.Instantiate(go) as GameObject;
            Slider.transform.SetParent(transform);
            Slider.transform.localPosition = Vector3.zero;
            Slider.transform.localScale = Vector3.one;
            DownloadProcess = Slider.GetComponent<Slider>();

            processText = Slider.transform.Find("Handle Slide Area/Handle/process").GetComponent<Text>();
            DownloadProcess.gameObject.SetActive(false);

            alreayfindchild = true;
            // The hover effect starts hidden; OnItemHover shows it only for the middle item when
            // that game is installed.
            Tween.gameObject.SetActive(false);
            tips = Slider.transform.Find("Tips").GetComponent<Text>();
        }

        public void ShowInfo()
        {
            // The grey branch leaves the progress bar alone, so the bar stays visible during a
            // download while the icon is grey.
            if (GameListAdapter.Instance.IsInstalledGame(nameId) == false || isForcedUpdating == true)
            {
                SetGay();
            }
            else
            {
                DownloadProcess.gameObject.SetActive(false);

                SetHighLight();

                if (Index == UIGameManager.MiddleIndex)
                {
                    OnItemHover(true);
                }
            }
        }
        /// <summary>
        /// SetHighLight writes 0 and SetGay writes 1 to the _IsGrey float on the material of every
        /// image directly under GameIcon.
        /// </summary>
        void SetHighLight()
        {
            foreach(Transform child in GameIcon)
            {
                Image img = child.GetComponent<Image>();
                img.material.SetFloat("_IsGrey", 0);
            }
        }
        void SetGay()
        {
            foreach (Transform child in GameIcon)
            {
                Image img = child.GetComponent<Image>();
                img.material.SetFloat("_IsGrey", 1);
            }
        }
        /// <summary>
        /// Shows the Tween child only when isMiddle is true and the game is installed; every other
        /// case hides it.
        /// </summary>
        public void OnItemHover(bool isMiddle)
        {
            if (isMiddle)
            {
                if (GameListAdapter.Instance.IsInstalledGame(nameId) == false)
                {
                    Tween.gameObject.SetActive(false);
                    return;
                    
                }
                else
                {
                    Tween.gameObject.SetActive(true);
                }
            }
            else
            {
                Tween.gameObject.SetActive(false);
            }

        }
        public void OnBtnClick()
        {
            // Only a click on the middle item acts on the game; a click on any other item moves
            // that item to the middle instead.
            if (Index == UIGameManager.MiddleIndex)
            {
                //移动过程中，不响应选中点击
                if (UIGameManager.IsMoving == true)
                {
                    return;
                }
                //没有进入游戏中
                if (IsEntering == false)
                {
                    //进入游戏逻辑
                    //点击的按钮是在中间
                    int nameid = (int)GameInfo.GameStruct.NameID;
                    INameInfo curInfo = GameInfo.GameStruct;

                    // The sort index is handed to the manager before any branch, including those
                    // that end in a prompt or a message.
                    UIGameManager.SetGameShowIndex(GameInfo.SortIndex);

                    if (GameListAdapter.Instance.IsInstalledGame(nameid) == true)
                    {
                        //判断是否需要更新
                        if (GameListAdapter.Instance.isUpdateGameAvailable(nameid) == true)
                        {
                            if (UIGameManager.isDowning == false)
                            {
                                // Setting isForcedUpdating before ShowInfo turns the icon grey
                                // while the prompt is open; LoadingOver clears the flag again.
                                isForcedUpdating = true;
                                StringBuilder sb = new StringBuilder();
                                if (AssetDown.isWifi() == false)
                                {
                                    sb.Append("当前是移动网络");
                                }
                                sb.Append("有版本要更新，确定要更新到最新版本吗？");
                                // The confirm button starts the download and cancel frees
                                // movement. The download prompt below takes its callbacks in the
                                // same order.
                                MessageBox.Show(sb.ToString(), () => { IsEntering = false; UIGameManager.CanMove = true; }, StartLoadWondGame);
                                // Movement stays locked until the prompt's cancel action or
                                // LoadingOver sets CanMove back to true.
                                UIGameManager.CanMove = false;
                                ShowInfo();
                            }
                            else
                            {
                                PopMessageView.Instance.ShowPopMessage("正在为您拼命下载游戏。请稍后。。。", 5);
                            }
                        }
                        else
                        {
                            // IsEntering blocks further clicks on this item until entering ends in
                            // EnterRoom, a timeout or a load error.
                            IsEntering = true;
                            StartEnterGameRoom(curInfo);
                        }

                    }
                    else if (GameManager.Instance.IsFinishedGame(nameid) == true)
                    {
                        if (UIGameManager.isDowning == false)
                        {
                            ShowInfo();
                            StringBuilder sb = new StringBuilder();
                            if (AssetDown.isWifi() == false)
                            {
                                sb.Append("当前是移动网络");
                            }
                            sb.Append(string.Format("确定要下载{0}游戏吗?", curInfo.GameName));
                            // Callback order matches the update prompt: the first action
                            // cancels, the second (confirm) downloads.
                            MessageBox.Show(sb.ToString(), () => { IsEntering = false; UIGameManager.CanMove = true; }, StartLoadWondGame);
                            UIGameManager.CanMove = false;
                        }
                        else
                        {
                            PopMessageView.Instance.ShowPopMessage("正在为您拼命下载游戏。请稍后。。。", 5);
                        }
                    }
                    else
                    {
                        string info = "敬请期待......";
                        PopMessageView.Instance.ShowPopMessage(info, 5);
                        IsEntering = false;
                    }
                }
                else
                {
                    Debug.LogError("IsEntering=true");
                }
            }
            else
            {
                // The manager moves this item to the middle and the hover effect is shown at once;
                // MoveMuch sets it again when the move ends.
                UIGameManager.MoveToMiddle(this);
                //增加动画
                OnItemHover(true);
            }
        }
        /// <summary>
        /// With a cached room the item enters at once; otherwise it registers for the room-list
        /// event before sending the request, then waits in EnterGameRoom.
        /// </summary>
        private void StartEnterGameRoom(INameInfo info)
        {
            //先判断是否拥有房间信息
            IRoomInfo room = RoomInfoModule.Instance.FindRoomByNameID(info.NameID);
            if (room == null)
            {
                //事件监听
                HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_RequestRoomListFinished_Event, HallRequestRoomListOverEvent);
                ///请求房间
                PlatFormSocket.Instance.RequestRoomListInfo(info.KindID, info.NameID);
                HNLogger.Log("进入房间:" + info.NameID);
                StartCoroutine(EnterGameRoom());
            }
            else
            {
                EnterRoom();
            }
        }
        /// <summary>
        /// Waits frame by frame for the room-list event, for up to 5 seconds of frame time; at 50
        /// frames per second that is about 250 frames. On success nothing happens here, because the
        /// event handler has already called EnterRoom; only a timeout resets IsEntering and reports
        /// the failure.
        /// </summary>
        IEnumerator EnterGameRoom()
        {
            TextTipView.Instance.ShowTip("正在请求房间信息。请稍后。。。", 10);
            float timeout = 0;
            while(RequestRoomListInfoOver != true && timeout < 5)
            {
                yield return new WaitForEndOfFrame();
                timeout += Time.deltaTime;
            }

            if (RequestRoomListInfoOver == false)
            {
                IsEntering = false;
                PopMessageView.Instance.ShowPopMessage("连接服务器失败！");
                yield break;
            }
        }

        /// <summary>
        /// Stores the room found for this game in HallUIControl.CurrunRoom and starts loading its
        /// room bundle, then resets IsEntering and drops the room-list listener.
        /// </summary>
        private void EnterRoom()
        {
            //隐藏房间信息等待
            TextTipView.Instance.Hide();

            uint namid = GameInfo.GameStruct.NameID;
            IRoomInfo curRoom = RoomInfoModule.Instance.FindRoomByNameID(namid);
            // This early return still resets IsEntering and removes the listener.
            if (curRoom == null)
            {
                Debug.LogError("没有找到房间信息:" + nameId);
                IsEntering = false;
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_RequestRoomListFinished_Event, HallRequestRoomListOverEvent);
                return;
            }
            HallUIControl.Instance.CurrunRoom = curRoom;
            ShowRoomList();
            IsEntering = false; ;
            //销毁房间列表UI的监听事件
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_RequestRoomListFinished_Event, HallRequestRoomListOverEvent);

        }
        /// <summary>
        /// 点击游戏弹出房间列表
        /// </summary>
        public void ShowRoomList()
        {
            // Loads the single room bundle for nameId after calling Init on the loader; success
            // goes to HallUIControl.ShowRoomList and failure to LoadRoomAssetError.
            string roomAssetBundle = AssetBundleStr.GetRoomBundle(nameId);
            List<string> roomBundles = new List<string>();
            roomBundles.Add(roomAssetBundle);
            multiLoading.Init();
            multiLoading.LoadAsset(roomBundles, HallUIControl.Instance.ShowRoomList, null, LoadRoomAssetError);
        }
        /// <summary>
        /// 快速进入房间加载房间资源出现异常
        /// </summary>
        /// <param name="roomAsset"></param>
        private void LoadRoomAssetError(string roomAsset)
        {
            // Refreshing the icon and clearing IsEntering let the user click the item again to
            // retry.
            ShowInfo();
            IsEntering = false;
            PopMessageView.Instance.ShowPopMessage(string.Format("加载资源{0}出现异常，点击游戏继续下载!", roomAsset));
        }

        /// <summary>
        /// 用来加载游戏全部需要资源列表
        /// </summary>
        void StartLoadWondGame()
        {
            // Bundles are queued in a fixed order: the loading icon, then room, then desk, then
            // the game's resource bundles.
            int namid = (int)GameInfo.GameStruct.NameID;
            List<string> dll = new List<string>();
            List<string> resBundles = AssetBundleStr.GetGameResourceBundles(namid);
            string gameIconBundle = AssetBundleStr.GetGameLoadingIconBundle(nameId);
            string roomAssetBundle = AssetBundleStr.GetRoomBundle(namid);
            string deskAssetBundle = AssetBundleStr.GetDeskBundle(namid);
            dll.Add(gameIconBundle);
            dll.Add(roomAssetBundle);
            dll.Add(deskAssetBundle);
            dll.AddRange(resBundles);
            multiDown.BeginMultiDown(dll, LoadingOver);  //回调很重要吧，要是不调用，永远都不会销毁我的啊
            // isDowning and CanMove sit on the shared manager, so other items refuse new downloads
            // and the list cannot move until LoadingOver.
            UIGameManager.isDowning = true;
            UIGameManager.CanMove = false;
            //进度条
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_SeverAssetDownComplete_Event, HallAssetLoadedEvent);
            StartCoroutine(CheckLoadingProcess());
        }
        /// <summary>
        /// Polls the downloader every frame and shows progress as a whole percentage; 0.375 shows
        /// 37% because the cast truncates. The unpacking tip appears only while the downloader
        /// reports decompression at progress 1. Once the downloader reports completion, LoadingOver
        /// resets the state.
        /// </summary>
        IEnumerator CheckLoadingProcess()
        {
            if (GameInfo != null)
            {
                uint NameID = GameInfo.GameStruct.NameID;
                DownloadProcess.gameObject.SetActive(true);
                while (multiDown.CheckDownIsOver() == false)
                {
                    float progress = multiDown.GetDownProcess();
                    DownloadProcess.value = progress;
                    processText.text = ((int)(progress * 100) + "%").ToString();
                    if (multiDown.IsDeCompress() && progress == 1)
                    {
                        tips.gameObject.SetActive(true);
                        tips.text = "下载完成,正在解压...";
                    }
                    else
                    {
                        tips.gameObject.SetActive(false);
                    }

                    yield return new WaitForEndOfFrame();
                }
                LoadingOver();
            }
        }

        /// <summary>
        /// Clears the forced-update and entering flags, releases the shared download and movement
        /// locks, hides the progress bar and refreshes the icon before unloading this game's cached
        /// resources by nameId.
        /// </summary>
        void LoadingOver()
        {
            isForcedUpdating = false;
            IsEntering = false;
            UIGameManager.isDowning = false;
            UIGameManager.CanMove = true;
            DownloadProcess.gameObject.SetActive(false);
            ShowInfo();

            //把这个游戏直接卸载了
            ResourceCacheManager.Instance.UnLoadGameResource(nameId);
        }
        /// <summary>
        /// 监听资源下载事件
        /// </summary>
        /// <param name="evt"></param>
        private void HallAssetLoadedEvent(IEvent evt)
        {
            HallEvent.HNDownAssetComplete evts = evt as HallEvent.HNDownAssetComplete;
            uint NameID = GameInfo.GameStruct.NameID;
            // Once OnDestroy has released the downloader, late events are ignored.
            if (multiDown == null)
            {
                return;
            }
            // A failed bundle from this task stops every coroutine on this component, including
            // the progress loop; LoadingOver then releases the locks and the error text is shown.
            if (multiDown.InTask(evts.AssetBundleName) && evts.isSuccess == false)
            {
                StopAllCoroutines();
                
                LoadingOver();

                MessageBox.Show(evts.ErrorTip);
            }
        }
        /// <summary>
        /// 监听请求房间列表消息
        /// </summary>
        /// <param name="evt"></param>
        private void HallRequestRoomListOverEvent(IEvent evt)
        {
            // EnterRoom runs before the flag is set, so EnterGameRoom sees the flag on its next
            // frame and ends without the timeout message.
            EnterRoom();
            RequestRoomListInfoOver = true;

        }

        #region 特效移动
        /// <summary>
        /// Speeds are distance divided by time, so position and scale arrive together: 300 units
        /// over 0.3 seconds moves at 1000 units per second. When time runs out, the item snaps
        /// exactly to the target and updates its hover effect for its new slot. With a moveTime of
        /// 0 or less, the loop never runs and the item stays put. MyTranform is set in FindChild,
        /// so OnEnable must have run first.
        /// </summary>
        public IEnumerator MoveMuch(MoveGameInfo targetMoveInfo, float moveTime)
        {
            isMoving = true;
            TargetMoveInfo = targetMoveInfo;
            MoveLeftTime = moveTime;
            MovePosSpeed = (TargetMoveInfo.Position - MyTranform.localPosition).magnitude / moveTime;
            MoveScaleSpeed = (TargetMoveInfo.Scale - MyTranform.localScale).magnitude / moveTime;

            while (TargetMoveInfo != null && MoveLeftTime > 0)
            {
                MoveLeftTime -= Time.deltaTime;
                MyTranform.localPosition = Vector3.MoveTowards(MyTranform.localPosition, TargetMoveInfo.Position, MovePosSpeed * Time.deltaTime);
                MyTranform.localScale = Vector3.MoveTowards(MyTranform.localScale, TargetMoveInfo.Scale, MoveScaleSpeed * Time.deltaTime);

                if (MoveLeftTime <= 0)
                {
                    MyTranform.localPosition = TargetMoveInfo.Position;
                    MyTranform.localScale = TargetMoveInfo.Scale;

                    if (Index == UIGameManager.MiddleIndex)
                    {
                        OnItemHover(true);
                    }
                    else
                    {
                        OnItemHover(false);
                    }
                    break;
                }

                yield return new WaitForEndOfFrame();
            }
            isMoving = false;
        }

        /// <summary>
        /// The coroutine runs on this component, so deactivating the item stops the move.
        /// </summary>
        public void StartMove(MoveGameInfo targetMoveInfo, float moveTime)
        {
            StartCoroutine(MoveMuch(targetMoveInfo, moveTime));
        }
        #endregion

        #region Event
        /// <summary>
        /// Plays the UI select sound on every click, before any state check.
        /// </summary>
        private void OnClick(GameObject go)
        {
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            OnBtnClick();
        }

        /// <summary>
        /// Any completed GameItem bundle refreshes this item through ShowInfo, whichever game the
        /// bundle belongs to.
        /// </summary>
        void AddListen()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerAssetDownEvent);
        }

        void RemoveListen()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerAssetDownEvent);
            }
        }

        void HandlerAssetDownEvent(IEvent evt)
        {
            HallEvent.HNDownAssetComplete evts = evt as HallEvent.HNDownAssetComplete;
            // Events of other types fail the cast and are ignored.
            if ( evts != null)
            {
                string assetName = evts.AssetBundleName;
                AssetsManager.AssetType type = AssetBundleStr.GetAssetType(assetName);
                if (type == AssetsManager.AssetType.GameItem)
                {
                    ShowInfo();
                }
            }
        }
        #endregion
    }
}
