/*
 * Builds and animates the hall's game list and room list pages. On enable it takes the game list
 * from RoomContent and, at the end of the frame, sorts it and fills gameScrollPanel with one
 * GamePrefab copy for each game the local version reports as available. Choosing a game sets
 * selectGameInfo and requests its rooms. The room-list-finished event fills the room grid, plays
 * the room tweens and moves the controller to InRoom. ReturnClick plays the game tweens, pages
 * back to the selected game and clears the selection, and each room button checks the player's
 * money before asking to enter.
 */
using AssetsManager;
using CellInteraction;
using Common;
using Content;
using DG.Tweening;
using HallEvent;
using EventHandleModel;
using RoomInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallInterface
{
    public class GameListManager : UIPageBase
    {
        public ScrollPanel gameScrollPanel;
        ScrollRect roomScrollPanel;
        private List<GameInfo> gameInfoList;
        private RoomContent _Content;
        private GameObject GamePrefab;
        private GameObject roomTemplate;
        public GameInfo selectGameInfo;
        public RoomInfo selectRoomInfo;
        public bool isDowning;
        public GameItemView downingItem;

        #region 数据处理

        /// <summary>
        /// Built lazily on the first read of RecommendGame; the field is assigned only there, so a
        /// later change to the game list does not rebuild it.
        /// </summary>
        private List<GameInfo> recommendGame;
        public List<GameInfo> RecommendGame
        {
            get
            {
                if (recommendGame == null)
                {
                    recommendGame = GetRecommendGameInfo();
                }
                return recommendGame;
            }
        }
        
        #endregion

        /// <summary>
        /// Cleared on every enable; while it is true, room buttons show a popup and do nothing
        /// else.
        /// </summary>
        public bool isChangingRoom; //表示客户端是否正在切换房间
        protected override void GameObjectBind()
        {
            gameScrollPanel = Bind<ScrollPanel>("GameListRoot/Scroll View");
            roomScrollPanel = Bind<ScrollRect>("RoomListRoot/Scroll View");
            _tgameList = this.Bind<Transform>("GameListRoot");
            _troomList = this.Bind<Transform>("RoomListRoot");
            // These three roots are looked up under the parent rather than this object, so the
            // page relies on its siblings' layout.
            _trecommendRoot = this.transform.parent.Find("Left/RecommendRoot");
            _tgameTypeRoot = this.transform.parent.Find("Left/GameTypeRoot");
            _tbottomBannerRoot = this.transform.parent.Find("Bottom/BottomBannerRoot"); ;
            // The room template's parent is the grid that HanderGetRoomInfoListOver fills and
            // reuses.
            roomTemplate = Bind<Transform>(roomScrollPanel.content.Find("Grid/RoomItem")).gameObject;
            _Content = GameController.Instance.GetContent<RoomInterface.RoomContent>();
            _pPagingPoint = this.Bind<PagingPoint>("GameListRoot/Scroll View/PointRoot");
        }

        protected override void OnEnable()
        {
            try
            {
                base.OnEnable();
                isChangingRoom = false;
                gameInfoList = _Content.gameInfoList;
                ResetView();
            }
            catch (Exception ex)
            {
                // Exceptions while enabling are logged rather than rethrown, so a failed refresh
                // leaves the page enabled.
                Debug.LogException(ex);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // When the page is hidden with no selection and the game is not quitting, the
            // selection is restored from the game of the current connection, if there is one.
            if (selectGameInfo == null && !GameController.IsQuitGame)
            {
                if (GameController.Instance.RoomContent.ConnectDetail != null)
                {
                    selectGameInfo = gameInfoList.Find(p => p.gameId == GameController.Instance.RoomContent.ConnectDetail.nameId);
                }
            }
        }

        protected override void EventBind()
        {
            base.EventBind();
            // Every listener added here is removed in EventRemove with the same arguments.
            AddListenEvent(HNHallEventID.Hall_RequestRoomListFinished_Event, HanderGetRoomInfoListOver, false);
            AddListenEvent(HNHallEventID.Hall_RunStateChange_Event, RunStateChange, false);
            AddListenEvent(HNHallEventID.Hall_RequestGameListFinished_Event, HanderReSetGameInfoList, false);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            RemoveListenEvent(HNHallEventID.Hall_RequestRoomListFinished_Event, HanderGetRoomInfoListOver, false);
            RemoveListenEvent(HNHallEventID.Hall_RequestGameListFinished_Event, HanderReSetGameInfoList, false);
            RemoveListenEvent(HNHallEventID.Hall_RunStateChange_Event, RunStateChange, false);
        }

        Vector3 cellSize = new Vector2(404, 360);

        /// <summary>
        /// 重新登录刷新
        /// </summary>
        void ResetView()
        {
            // The rebuild runs in a coroutine so that it can wait until the end of the frame
            // first.
            StartCoroutine(DelayResetView());
        }

        IEnumerator DelayResetView()
        {
            yield return new WaitForEndOfFrame();
            // The prefab is fetched at the start of each rebuild and released at its end, so each
            // rebuild asks the cache again.
            if (GamePrefab == null)
            {
                GamePrefab = HNSingleton<ResourceCacheManager>.Instance.GetGameIconByName("GamePrefab");
            }
            this.gameScrollPanel.Clear();
            this.gameScrollPanel.SetSize(cellSize);

            #region  排序处理
            // Orders by ascending showIndex, then by descending gameId: with equal showIndex, game
            // 5 comes before game 3.
            gameInfoList.Sort((info1, info2) =>
            {
                if (info1.showIndex < info2.showIndex)
                {
                    return -1;
                }
                else if (info1.showIndex > info2.showIndex)
                {
                    return 1;
                }
                if (info1.gameId < info2.gameId)
                {
                    return 1;
                }
                else if (info1.gameId > info2.gameId)
                {
                    return -1;
                }
                return 0;
            });
            #endregion

            foreach (var row in gameInfoList)
            {
                // Unavailable games get no item, so positions in the panel differ from positions
                // in gameInfoList; ReturnClick makes up for this.
                if (!this.Avaiable(row.gameId))
                {
                    continue;
                }
                GameObject item = GameObject.Instantiate(GamePrefab);
                item.name = row.gameId.ToString();
                item.GetComponent<GameItemView>().InitGameInfo(row);
                this.gameScrollPanel.AddPanelItem(item);
            }
            GamePrefab = null;
            yield break;
        }

        public void GameRoomInfoRequest(int gameInfoId)
        {
            _Content.RequestRoomInfoList(gameInfoId);
            TimeOut();
        }

        public bool Avaiable(int nameID)
        {
            return AssetManager.Instance.LocalVersion.Avaiable(nameID);
        }

        private void HanderReSetGameInfoList(IEvent evt)
        {
            ResetView();
        }

        private void RunStateChange(IEvent evt)
        {
            RunStateChangeEvent e = evt as RunStateChangeEvent;
            // Reaching the room state with no game selected sends the controller back to InHall.
            if (e.currentState == BLMGameRunState.InRoom)
            {
                if (selectGameInfo == null)
                {
                    GameController.Instance.ChangeState(BLMGameRunState.InHall);
                }
            }
        }

        void HanderGetRoomInfoListOver(IEvent evt)
        {
            HNHallRequestRoomListFinishedEvent e = evt as HNHallRequestRoomListFinishedEvent;
            // When the event reports bHasList, the grid is left as it is and the state does not
            // change.
            if (e.bHasList)
            {
                return;
            }
            this.isConneting = false; //请求完成

            var content = _Content;
            // selectGameInfo must already be set, by SelectGameChange or OnDisable, before this
            // event arrives.
            List<RoomInfo> rooms = content.GetRoomsInfo(selectGameInfo.gameId);
            var panel = roomTemplate.transform.parent;
            // The count includes the template, so the template is reused as one of the entries.
            // Existing children are reused and copies made only for extra rooms: 3 children and 5
            // rooms create 2 copies, while 5 children and 3 rooms hide the last 2 in the loop
            // below.
            int itemCount = panel.childCount;
            int index = 0;

            for (; index < rooms.Count; index++)
            {
                GameObject go;
                if (index < itemCount)
                {
                    go = panel.GetChild(index).gameObject;
                }
                else
                {
                    go = GameObject.Instantiate(roomTemplate);
                    go.transform.SetParent(panel);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                }
                go.gameObject.SetActive(true);
                go.transform.Find("Text").GetComponent<Text>().text = rooms[index].roomId.ToString();
                go.transform.Find("Image").GetComponent<Image>().sprite = GetSpriteById(rooms[index].RoomLevelType);
                go.transform.Find("TextRequire").GetComponent<Text>().text = GetEnterString(rooms[index]);
                go.transform.Find("TextBet").GetComponent<Text>().text = GetPointString(rooms[index]);
                Button btn = RichBehaver.SearchChild<Button>(go.transform, "Image");
                if (btn != null)
                {
                    // Reused buttons still hold the previous room's listener, so it is removed
                    // before the new room is bound.
                    btn.onClick.RemoveAllListeners();
                    // A per-iteration copy, so each listener captures its own room rather than the
                    // shared loop index.
                    RoomInfo tempRoom = rooms[index];
                    btn.onClick.AddListener(() =>
                     {
                         if (this.isChangingRoom)
                         {
                             ShowPop("当前正在切换游戏，请稍后再试");
                             return;
                         }
                         else
                         {
                             isChangingRoom = false;
                             // Money below the minimum, or above a nonzero maximum, blocks entry,
                             // and a maximum of 0 means no upper limit: with a minimum of 1000, a
                             // maximum of 0 and 500 money, entry is refused.
                             if (tempRoom.LessPointRequire > GameController.Instance.UserContent.Detail.Money)
                             {
                                 ShowPop("您的当前金钱不满足房间进入条件");
                                 return;
                             }
                             if (tempRoom.MaxPointRequire < GameController.Instance.UserContent.Detail.Money && tempRoom.MaxPointRequire != 0)
                             {
                                 ShowPop("您的当前金钱不满足房间进入条件");
                                 return;
                             }
                             RoomOnClick(tempRoom.roomId);
                         }
                     });
                }
            }
            for (; index < itemCount; index++)
            {
                Transform t = panel.GetChild(index);
                if (t != null)
                {
                    t.gameObject.SetActive(false);
                }
            }

            TweenAnimeShowRoomList();
            // The state changes only after the grid is filled and the room tweens are started.
            GameController.Instance.ChangeState(BLMGameRunState.InRoom);
        }

        public void RoomOnClick(int value)
        {
            // A waiting tip is shown before RoomContent sends the enter request for the chosen
            // room id.
            TextTipView.Instance.ShowTip("请求服务器信息...", 10);
            _Content.RequetEnterRoom(value);
        }

        public void SelectGameChange(int gameId)
        {
            this.selectGameInfo = this.gameInfoList.Find(p => p.gameId == gameId);
        }

        private Sprite GetSpriteById(int spriteId)
        {
            string pitchOn = string.Empty;
            // Maps room levels 1 to 4 to a sprite path; any other value falls back to the level 1
            // sprite.
            switch (spriteId)
            {
                case 1:
                    pitchOn = "Sprites/Select_chuji";
                    break;
                case 2:
                    pitchOn = "Sprites/Select_zhongji";
                    break;
                case 3:
                    pitchOn = "Sprites/Select_gaoji";
                    break;
                case 4:
                    pitchOn = "Sprites/Select_dashi";
                    break;
                default:
                    pitchOn = "Sprites/Select_chuji";
                    break;
            }
            return Utils.GetResourceByPath<Sprite>(pitchOn);
        }

        public void ReturnClick()
        {
            TweenAnimeShowGameList();
            if (selectGameInfo != null)
            {
                // Counts the available games before the selected one to find its position among
                // the panel items, at six per page. If the game is 9th in gameInfoList and one
                // unavailable game comes before it, currenIndex is 7 and the page is 1.
                int index = gameInfoList.FindIndex(p => p.gameId == selectGameInfo.gameId);
                int currenIndex = 0;
                for (int i = 0; i < index; i++)
                {
                    if (Avaiable(gameInfoList.ToArray()[i].gameId))
                    {
                        currenIndex++;
                    }
                }
                this._pPagingPoint.Change(currenIndex / 6);
                ReturnHideGames(currenIndex / 6);
            }
            // Clearing the selection here is what OnDisable and RunStateChange test for.
            this.selectGameInfo = null;
        }

        public void ReturnHideGames(int index)
        {
            // Child 0 is never touched and all later children are hidden. Then children index*6+1
            // to index*6+6 are shown, up to the child count, so page 1 shows children 7 to 12.
            Transform template = gameScrollPanel.GetComponent<ScrollRect>().content.FindChild("ItemTemplate");
            int itemCount = template.parent.childCount;
            for (int i = 1; i < itemCount; i++)
            {
                template.parent.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 1; i <= 6; i++)
            {
                if (index * 6 + i < itemCount)
                {
                    template.parent.GetChild(index * 6 + i).gameObject.SetActive(true);
                }
            }
            gameScrollPanel.RePosition(index);
        }

        #region 动画处理

        private Transform _tgameList;
        private Transform _troomList;
        private Transform _trecommendRoot;
        private Transform _tgameTypeRoot;
        private Transform _tbottomBannerRoot;
        private PagingPoint _pPagingPoint;

        private void TweenAnimeShowGameList()
        {
            DoAnime(_tgameList, "game");
            DoAnime(_troomList, "game");
            DoAnime(_trecommendRoot, "game");
            DoAnime(_tgameTypeRoot, "game");
            DoAnime(_tbottomBannerRoot, "game");
        }

        private void TweenAnimeShowRoomList()
        {
            // The room tweens play only while the game list object is active.
            if (_tgameList.gameObject.activeSelf)
            {
                DoAnime(_tgameList, "room");
                DoAnime(_troomList, "room");
                DoAnime(_trecommendRoot, "room");
                DoAnime(_tgameTypeRoot, "room");
                DoAnime(_tbottomBannerRoot, "room");
            }
        }

        public void RoomSelectGameEvent()
        {
            // Puts the room list at local x = 1600 before restarting its room tween.
            _troomList.transform.localPosition = new Vector2(1600, 0);
            DoAnime(_troomList, "room");
        }

        private void DoAnime(Transform trans, string value)
        {
            // The object is activated first. Only DOTweenAnimation components whose id equals
            // value stay enabled, and those are restarted by that id: a transform with game and
            // room tweens, given room, disables the game one and restarts the room one.
            trans.gameObject.SetActive(true);
            var components = trans.GetComponents<DOTweenAnimation>();
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i].id == value)
                {
                    components[i].enabled = true;
                }
                else
                {
                    components[i].enabled = false;
                }
            }
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i].enabled)
                {
                    components[i].DORestartById(value);
                }
            }
        }
        public void SetRoomStartAnime()
        {
        }
        #endregion

        #region 数据获取
        public List<GameInfo> GetRecommendGameInfo()
        {
            List<GameInfo> temp = new List<GameInfo>();
            foreach (var item in gameInfoList)
            {
                // Only games with a nonzero hotIndex that the local version marks available are
                // recommended, ordered by ascending hotIndex.
                if (item.hotIndex != 0)
                {
                    if (Avaiable(item.gameId))
                    {
                        temp.Add(item);
                    }
                }
            }
            temp.Sort((info1, info2) =>
            {
                if (info1.hotIndex > info2.hotIndex)
                {
                    return 1;
                }
                else if (info1.hotIndex < info2.hotIndex)
                {
                    return -1;
                }
                return 0;
            });
            return temp;
        }

        public List<GameInfo> GetSelectTypeGameInfo()
        {
            List<GameInfo> temp = new List<GameInfo>();
            try
            {
                // Keeps games of the selected game's kind that are available and have their
                // resource bundle on disk, ordered by ascending showIndex. Any exception, such as
                // one from having no selected game, is logged and the list built so far is
                // returned.
                int kindId = selectGameInfo.gameKindId;
                foreach (var value in gameInfoList)
                {
                    string gameKey = AssetBundleStr.GetGameResourceBundle(value.gameId, 0);
                    if (value.gameKindId == kindId && Avaiable(value.gameId) && AssetManager.Instance.CheckLocalAssetExits(gameKey))
                    {
                        temp.Add(value);
                    }

                }
                temp.Sort((info1, info2) =>
                {
                    if (info1.showIndex > info2.showIndex)
                    {
                        return 1;
                    }
                    else if (info1.showIndex < info2.showIndex)
                    {
                        return -1;
                    }
                    return 0;
                });
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return temp;
        }

        private string GetEnterString(RoomInfo info)
        {
            StringBuilder sb = new StringBuilder();
            // Both limits at 0 means no restriction. A 0 minimum shows only the maximum with the
            // below suffix, and a 0 maximum shows only the minimum with the above suffix.
            // Otherwise the range is shown, so 1000 and 50000 give 1千-5万.
            if (info.LessPointRequire == 0 && info.MaxPointRequire == 0)
            {
                return "无限制";
            }
            sb.Append("入场:");
            if (info.LessPointRequire == 0)
            {
                sb.Append(FormatPointInt(info.MaxPointRequire) + "以下");
                return sb.ToString();
            }
            if (info.MaxPointRequire == 0)
            {
                sb.Append(FormatPointInt(info.LessPointRequire) + "以上");
                return sb.ToString();
            }
            sb.Append(FormatPointInt(info.LessPointRequire));
            sb.Append("-");
            sb.Append(FormatPointInt(info.MaxPointRequire));
            return sb.ToString();
        }

        private string GetPointString(RoomInfo info)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("下注:");
            // A minimum of 0 is shown as 1, because that is how FormatPointInt formats 0.
            sb.Append(FormatPointInt(info.MinPoint));
            sb.Append("-");
            sb.Append(FormatPointInt(info.MaxPoint));
            return sb.ToString();
        }

        #endregion

        #region Common

        private string FormatPointInt(int value)
        {
            string cour = string.Empty;
            // 0 becomes 1, and values below 1000 are shown as they are. Values below 10000 are
            // shown in thousands with 千, and larger ones in ten-thousands with 万, with one decimal
            // place unless the division is exact: 2500 gives 2.5千, 30000 gives 3万 and 15000 gives
            // 1.5万.
            if (value == 0)
            {
                cour = "1";
            }
            else if (value < 1000)
            {
                cour = value.ToString();
            }
            else if (value < 10000)
            {
                if (value % 1000 == 0)
                {
                    cour = (value / 1000).ToString() + "千";
                }
                else
                {
                    cour = String.Format("{0:0.0}", value / 1000f) + "千";
                }
            }
            else
            {
                if (value % 10000 == 0)
                {
                    cour = (value / 10000).ToString() + "万";
                }
                else
                {
                    cour = String.Format("{0:0.0}", value / 10000f) + "万";
                }
            }
            return cour;
        }
        #endregion
    }
}
