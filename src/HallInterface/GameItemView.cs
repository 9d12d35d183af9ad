/*
 * Drives one game tile in the hall's scrolling game list. It shows the game's Spine icon and uses
 * the install and update state to decide whether the download controls appear. A click either
 * requests the game's room list, prompts for an update or leads to a download. A download runs
 * through an AssetMultiDown started in StartLoadWondGame, while the CheckLoadingProcess coroutine
 * polls it every frame for the progress text and finishes in LoadingOver, and EndLoadGame cancels
 * it. The shared GameListManager holds isDowning and downingItem, so tiles can see whether any
 * download is running and which tile owns it.
 */
using HallEvent;
using UnityEngine;
using CellInteraction;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Tools;
using System.IO;
using System.Text;
using RoomInterface;
using UnityEngine.EventSystems;
using AssetsManager;
using DG.Tweening;
using ClientPlat;
using EventHandleModel;
using System;
namespace HallInterface
{
    /// <summary>
    /// Implements the drag handlers so that a drag starting on the tile still scrolls the list, by
    /// forwarding each drag call to the manager's scroll panel.
    /// </summary>
    public class GameItemView : UIPageBase, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// Resolved from the HallView page in InitGameInfo; click, download and drag handlers all
        /// dereference it, so InitGameInfo must run with a non-null info first.
        /// </summary>
        GameListManager gameManager;
        public GameInfo GameInfo;
        Transform AnimeRoot;

        Transform DownItem;
        Transform DownButton;
        Transform DownProgress;
        Text TextProgressBar;
        Text TextDepressTip;

        /// <summary>
        /// Set when the user is prompted to update an installed game; while true, ShowInfo hides
        /// DownItem. EndLoadGame and LoadingOver clear it.
        /// </summary>
        private bool isForcedUpdating;

        /// <summary>
        /// Created in Start and replaced with a fresh instance by EndLoadGame after DestroySelf, so
        /// StartLoadWondGame and EndLoadGame rely on Start having run.
        /// </summary>
        AssetMultiDown multiDown;
        AssetMultiLoading multiLoading;
        /// <summary>
        /// DownButton, DownProgress and both texts are looked up under DownItem, so that child
        /// hierarchy must exist in the prefab. The stop button inside DownProgress calls
        /// OnBtnClick, which offers to cancel while a download runs.
        /// </summary>
        protected override void GameObjectBind()
        {
            DownItem = Bind<Transform>("DownItem");
            DownButton = Bind<Transform>(DownItem.Find("ButtonDown"));
            DownProgress = Bind<Transform>(DownItem.Find("DownProgress"));
            TextProgressBar = Bind<Text>(DownProgress.Find("ProgressBar"));
            TextDepressTip = Bind<Text>(DownProgress.Find("DepressTip"));
            AnimeRoot = Bind<Transform>("Anime");
            RichBehaver.BindButtonClick(DownProgress, "ButtonStop", OnBtnClick);
        }
        public void InitGameInfo(GameInfo info)
        {
            // A null info leaves both GameInfo and gameManager unset.
            if (info == null)
            {
                return;
            }
            GameInfo = info;
            gameManager = GameController.Instance.GetPage<HallView>().gameListManager;
            var go = HNSingleton<ResourceCacheManager>.Instance.GetGameIconByName("SpineAnime/Spine" + GameInfo.gameId);
            // With no cached prefab for "SpineAnime/Spine" plus the game id, it returns before
            // ShowInfo, so the download controls keep their prefab state.
            if (go == null) {
                return;
            }

            var goTemp = GameObject.Instantiate(go);
            // The icon starts frozen; AnimeFreeze unfreezes it after a random delay.
            goTemp.GetComponent<Spine.Unity.SkeletonGraphic>().freeze = true;
            goTemp.transform.SetParent(AnimeRoot);
            goTemp.transform.localScale = Vector3.one;
            goTemp.transform.localPosition = Vector3.zero;
            ShowInfo();
        }
        /// <summary>
        /// Waits 0 to 29 frames, because the integer Random.Range excludes its upper bound, then
        /// unfreezes the first SkeletonGraphic under AnimeRoot, so that tiles do not start
        /// animating on the same frame. OnEnable starts it every time the tile is enabled.
        /// </summary>
        IEnumerator AnimeFreeze()
        {
            int frameCount = UnityEngine.Random.Range(0, 30);
            while (frameCount > 0)
            {
                frameCount--;
                yield return new WaitForEndOfFrame();
            }
            if (AnimeRoot.GetComponentInChildren<Spine.Unity.SkeletonGraphic>() != null)
            {
                AnimeRoot.GetComponentInChildren<Spine.Unity.SkeletonGraphic>().freeze = false;
            }
        }
        /// <summary>
        /// Blocks repeated entry in OnBtnClick. It is set true only before the room request and
        /// cleared by a cancelled prompt, the room list finishing, the user entering this game's
        /// room, a return to the hall, EndLoadGame and LoadingOver.
        /// </summary>
        bool Entering = false;
        bool IsEntering
        {
            set
            {
                Entering = value;
            }
            get
            {

                return Entering;
            }
        }
        void Start()
        {
            multiDown = new AssetMultiDown();
            multiLoading = new AssetMultiLoading();
        }
        /// <summary>
        /// 进入游戏
        /// </summary>
        public void OnBtnClick()
        {
            // A tap that lands while the list is still scrolling is ignored, so a drag is not read
            // as a click.
            if (gameManager.gameScrollPanel.isMoving)  //防止点击与拖拽冲突
            { return; }
            // While any tile downloads, a click offers to cancel; the confirm callback stops the
            // tile recorded in downingItem, or this tile if none is recorded.
            if (gameManager.isDowning)
            {
                MessageBox.Show("正在下载游戏中,是否要停止下载?", null, () =>
                {
                    (gameManager.downingItem ?? this).EndLoadGame();
                });
                return;
            }
            if (IsEntering == false)
            {
                int gameId = GameInfo.gameId;
                if (HNSingleton<GameListAdapter>.Instance.IsInstalledGame(gameId) == true)
                {
                    // An installed game with an update gets a prompt, where confirming starts the
                    // download and cancelling clears IsEntering. isForcedUpdating is set before
                    // ShowInfo, so DownItem stays hidden while the dialog is open.
                    if (HNSingleton<GameListAdapter>.Instance.isUpdateGameAvailable(gameId))
                    {
                        if (!gameManager.isDowning)
                        {
                            isForcedUpdating = true;
                            StringBuilder sb = new StringBuilder();
                            // A mobile-network notice is put in front of the question when the
                            // device is not on Wi-Fi.
                            if (!AssetDown.isWifi())
                            {
                                sb.Append("当前是移动网络");
                            }
                            sb.Append("有版本要更新，确定要更新到最新版本吗？");
                            MessageBox.Show(sb.ToString(), () =>
                            {
                                IsEntering = false;
                            }, StartLoadWondGame);
                            ShowInfo();
                        } else {
                            PopMessageView.Instance.ShowPopMessage("正在为您拼命下载游戏。请稍后。。。", 5.0f);
                        }
                    }
                    else
                    {
                        // IsEntering is set before the request, so further clicks only log an
                        // error instead of sending a second room request.
                        IsEntering = true;
                        StartEnterGameRoom();
                    }
                }
                else
                {
                    // Games that are not installed are downloaded through the ButtonStart button,
                    // which calls ButtonDownload, not through a tile click.
                    PopMessageView.Instance.ShowPopMessage("请先下载游戏", 2.0f);
                    return;
                }
            }
            else {
                Debug.LogError("IsEntering=true");
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            StartCoroutine(AnimeFreeze());
        }
        /// <summary>
        /// Records the selected game on the shared manager, then asks it to request room info for
        /// this game id; the room-list-finished event later clears IsEntering.
        /// </summary>
        void StartEnterGameRoom()
        {
            gameManager.selectGameInfo = GameInfo;
            gameManager.GameRoomInfoRequest(GameInfo.gameId);
        }
        /// <summary>
        /// DownItem is hidden when the game is installed with no update pending, or during a forced
        /// update. Otherwise it is shown with the download button visible and the progress hidden;
        /// for example, installed with an update and not forced gives a visible download button.
        /// </summary>
        public void ShowInfo()
        {
            if ((HNSingleton<GameListAdapter>.Instance.IsInstalledGame(GameInfo.gameId) == true &&
                HNSingleton<GameListAdapter>.Instance.isUpdateGameAvailable(GameInfo.gameId) == false) ||
                isForcedUpdating)
            {
                DownItem.gameObject.SetActive(false);
            }
            else
            {
                DownItem.gameObject.SetActive(true);
                DownButton.gameObject.SetActive(true);
                DownProgress.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 下载
        /// </summary>
        void ButtonDownload()
        {
            int gameId = GameInfo.gameId;
            // Only games that are not installed and that IsFinishedGame accepts can be downloaded;
            // every other game gets a waiting tip and IsEntering is cleared.
            if (!HNSingleton<GameListAdapter>.Instance.IsInstalledGame(gameId) && HNSingleton<GameManager>.Instance.IsFinishedGame(gameId))
            {

                if (!gameManager.isDowning)
                {
                    ShowInfo();
                    StringBuilder sb = new StringBuilder();
                    if (!AssetDown.isWifi())
                    {
                        sb.Append("当前是移动网络");
                    }
                    sb.Append(string.Format("确定要下载{0}游戏吗?", this.GameInfo.gameName));
                    MessageBox.Show(sb.ToString(), () =>
                    {
                        IsEntering = false;
                    }, StartLoadWondGame);
                }
                else
                {
                    // If another tile owns the running download, a tip is shown; if this tile owns
                    // it, the user is asked to confirm stopping it through EndLoadGame.
                    if (gameManager.isDowning == true && gameManager.downingItem != this) {
                        PopMessageView.Instance.ShowPopMessage("正在下载其他游戏", 1.0f);
                        return;
                    }
                    MessageBox.Show("确认要停止下载吗?", EndLoadGame);
                }
            }
            else
            {
                string tips = "敬请期待......";
                PopMessageView.Instance.ShowPopMessage(tips, 5.0f);
                IsEntering = false;
            }
        }
        //重新下载
        void BtnReDownClick()
        {
            // Refuses while any download is running; otherwise asks for confirmation before
            // ReDownItem.
            if (gameManager.isDowning == true) {
                PopMessageView.Instance.ShowPopMessage("正在下载其他游戏", 1.0f);
                return;
            }
            MessageBox.Show(string.Format("是否重新下载{0}?", GameInfo.gameName), null, () =>
            {
                ReDownItem();
            });
        }
        /// <summary>
        /// Deletes the local file of the game's bundle at index 0, at the path AssetManager
        /// reports, then restarts the full download so that bundle is fetched again.
        /// </summary>
        void ReDownItem()
        {
            int gameId = GameInfo.gameId;
            string assetName = AssetBundleStr.GetGameResourceBundle(gameId, 0);
            string path = AssetManager.Instance.GetAssetPath(assetName, true);
            if(File.Exists(path))
            {
                File.Delete(path);
            }
            StartLoadWondGame();
        }
        /// <summary>
        /// Starts the multi-download with LoadingOver as its completion callback and marks this
        /// tile as the manager's active download. It then subscribes to asset-complete events so
        /// failures are caught, and starts the per-frame progress coroutine.
        /// </summary>
        void StartLoadWondGame()
        {
            int gameId = GameInfo.gameId;
            List<string> assetNames = new List<string>();
            List<string> loadAssetNames = AssetBundleStr.GetGameResourceBundles(gameId);
            assetNames.AddRange(loadAssetNames);

            multiDown.BeginMultiDown(assetNames, LoadingOver);
            gameManager.isDowning = true;
            gameManager.downingItem = this;
            EventCenter.Instance.AddEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HallAssetLoadedEvent);
            StartCoroutine(CheckLoadingProcess());
        }
        /// <summary>
        /// Destroys the running download and replaces it, so a later StartLoadWondGame begins on a
        /// new object. It then clears the busy, entering and forced-update flags, refreshes the
        /// view and unsubscribes from asset-complete events.
        /// </summary>
        public void EndLoadGame()
        {
            multiDown.DestroySelf();
            multiDown = new AssetMultiDown();

            gameManager.isDowning = false;
            IsEntering = false;
            DownButton.gameObject.SetActive(true);

            isForcedUpdating = false;
            ShowInfo();
            EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HallAssetLoadedEvent);
        }
        // 注：每帧检查进度
        IEnumerator CheckLoadingProcess()
        {
            // With no GameInfo the coroutine ends at once, without calling LoadingOver.
            if (GameInfo != null)
            {
                DownItem.gameObject.SetActive(true);
                DownButton.gameObject.SetActive(false);
                DownProgress.gameObject.SetActive(true);
                TextProgressBar.gameObject.SetActive(true);

                StartCoroutine(CheckDownSpeed());

                // Polls every frame until CheckDownIsOver; progress runs from 0 to 1 and is
                // truncated to a percentage, so 0.456 shows as 45%.
                while (multiDown.CheckDownIsOver() == false)
                {
                    float progress = multiDown.GetDownProcess();
                    TextProgressBar.text = (int)(progress * 100) + "%";

                    // Once the download reports 1.0 and decompression is running, the percentage
                    // text is hidden and the decompression tip is shown in its place.
                    if (multiDown.IsDeCompress() && progress == 1.0f)
                    { // 解压进度
                        TextProgressBar.text = (int)(progress * 100) + "%";
                        multiDown.GetDownSpeed();
                        TextDepressTip.gameObject.SetActive(true);
                        TextProgressBar.gameObject.SetActive(false);
                        TextDepressTip.text = "正在解压";
                    }
                    else
                    {
                        TextDepressTip.gameObject.SetActive(false);
                    }
                    yield return new WaitForEndOfFrame();
                }
                LoadingOver();
            }
        }
        /// <summary>
        /// Waits in one-second steps until the download reports it is over, and does nothing else.
        /// </summary>
        IEnumerator CheckDownSpeed()
        {
            while (multiDown.CheckDownIsOver() == false)
            {
                yield return new WaitForSeconds(1);
            }
        }
        /// <summary>
        /// A click on the whole tile plays the UI select sound before OnBtnClick.
        /// </summary>
        void OnClick(GameObject go)
        {
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            OnBtnClick();
        }
        /// <summary>
        /// Subscribed only while this tile's download runs. For a failed completion of a bundle in
        /// this tile's task, it stops every coroutine on this behaviour, including the progress
        /// poll, runs LoadingOver and shows the event's error tip. Successful completions are
        /// ignored.
        /// </summary>
        void HallAssetLoadedEvent(IEvent evt)
        {
            HNDownAssetComplete huaAssetEvent = evt as HNDownAssetComplete;
            int gameId = GameInfo.gameId;
            if (multiDown == null)
            {
                return;
            }
            if (multiDown.InTask(huaAssetEvent.AssetBundleName) && huaAssetEvent.isSuccess == false)
            {
                StopAllCoroutines();
                LoadingOver();
                MessageBox.Show(huaAssetEvent.ErrorTip, null, null, true);
            }
        }
        /// <summary>
        /// Clears IsEntering only when the entered room belongs to this tile's game.
        /// </summary>
        void GameSitEvent(IEvent evt)
        {
            NotifyUserEnterRoomEvent sitEvent = evt as NotifyUserEnterRoomEvent;
            if (sitEvent.GameNameID == GameInfo.gameId)
            {
                IsEntering = false;
            }
        }
        // 加载成
        void LoadingOver()
        {
            DownItem.gameObject.SetActive(false);
            isForcedUpdating = false;
            IsEntering = false;
            gameManager.isDowning = false;

            ShowInfo();
            HNSingleton<ResourceCacheManager>.Instance.UnLoadGameResource(GameInfo.gameId);
            EventCenter.Instance.RemoveEventListener(HNHallEventID.Hall_SeverAssetDownComplete_Event, HallAssetLoadedEvent);
        }

        private void HanderGetRoomInfoListOver(IEvent evt) {
            IsEntering = false;
        }
        /// <summary>
        /// Wires the whole-tile click and the ButtonStart download button, and subscribes to four
        /// hall events through AddListenEvent.
        /// </summary>
        protected override void EventBind()
        {
            EventTriggerListener Triger = EventTriggerListener.Get(gameObject);
            Triger.onClick = OnClick;
            DownButton.Find("ButtonStart").GetComponent<Button>().onClick.AddListener(ButtonDownload);
            
            AddListenEvent(HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerAssetDownEvent);
            AddListenEvent(HNHallEventID.Hall_RunStateChange_Event, HandlerRunStateChange);
            AddListenEvent(HNHallEventID.NotifyUserEnterRoom, GameSitEvent);
            AddListenEvent(HNHallEventID.Hall_RequestRoomListFinished_Event, HanderGetRoomInfoListOver);
        }
        /// <summary>
        /// Removes three of the four hall listeners; the run-state listener is removed in OnDestroy
        /// instead.
        /// </summary>
        protected override void EventRemove()
        {
            base.EventRemove();
            if (EventCenter.Instance != null)
            {
                RemoveListenEvent(HNHallEventID.Hall_SeverAssetDownComplete_Event, HandlerAssetDownEvent);
                RemoveListenEvent(HNHallEventID.NotifyUserEnterRoom, GameSitEvent);
                RemoveListenEvent(HNHallEventID.Hall_RequestRoomListFinished_Event, HanderGetRoomInfoListOver);
            }
            EventTriggerListener Triger = EventTriggerListener.Get(gameObject);
            if (Triger != null)
            {
                Triger.onClick = null;
            }
            DownButton.Find("ButtonStart").GetComponent<Button>().onClick.RemoveAllListeners();
        }
        /// <summary>
        /// Any tile refreshes its controls whenever a bundle of type GameItem completes; events of
        /// other types are skipped by the null check.
        /// </summary>
        void HandlerAssetDownEvent(IEvent evt)
        {
            HNDownAssetComplete assetEvent = evt as HNDownAssetComplete;
            if (assetEvent != null)
            {
                string assetname = assetEvent.AssetBundleName;
                AssetType type = AssetBundleStr.GetAssetType(assetname);
                if (type == AssetType.GameItem)
                {
                    ShowInfo();
                }
            }
        }

        void HandlerRunStateChange(IEvent evt)
        {
            // Inactive tiles ignore run-state changes, so their IsEntering flag is not reset.
            if (!gameObject.activeSelf) return;
            RunStateChangeEvent stateEvent = evt as RunStateChangeEvent;

            // Returning to the hall clears IsEntering, so the tile can be clicked again.
            if (stateEvent.currentState == BLMGameRunState.InHall)
            {
                IsEntering = false;
            }
        }

        /// <summary>
        /// The drag is handed to the scroll panel, so the list moves and its isMoving flag can
        /// block the click.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            gameManager.gameScrollPanel.OnDrag(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            gameManager.gameScrollPanel.OnBeginDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            gameManager.gameScrollPanel.OnEndDrag(eventData);
        }
        /// <summary>
        /// Removes the run-state listener left in place by EventRemove, but only while the
        /// EventCenter instance still exists.
        /// </summary>
        private void OnDestroy()
        {
            if (EventHandleModel.EventCenter.Instance != null)
            {
				RemoveListenEvent(HNHallEventID.Hall_RunStateChange_Event, HandlerRunStateChange);
			}
        }
    }
}
