/*
 * Shows the current room's desks as a horizontally paged strip of desk tiles, slides between pages
 * with DOTween, and keeps the seats on the visible tiles in step with sit and leave events.
 * ShowInfo picks a layout from the room's seats-per-desk, counts the pages and builds the first
 * page. ShowDeskList then fills newDeskItems with pooled tiles from CreatItemGrid and moves the
 * previous page into DicDeskItem. The arrow buttons and touch swipes tween both lists and then
 * pool the outgoing tiles in OnTweenComplete. _isPlaying blocks any new page turn until every
 * tween of the current one has finished.
 */
using DG.Tweening;
using ShareData;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HallUI
{
    /// <summary>
    /// 大厅桌子界面处理。
    /// </summary>
    public class UIDesk : MonoBehaviour
    {
        #region UI

        private Transform Parent_DeskItem1;
        private Transform Parent_DeskItem6;
        private Transform Parent_DeskItem8;
        private Button UIBtn_Left;
        private Button UIBtn_Right;
        private Button UIBtn_QuitSit;
        private Button UIBtn_QuitGame;

        #endregion UI

        /// <summary>
        /// Tiles of the page being slid out. ShowDeskList fills this list from newDeskItems, and
        /// OnTweenComplete returns its tiles to the pool and empties it.
        /// </summary>
        [SerializeField]
        private List<UIDeskItem> DicDeskItem = new List<UIDeskItem>();

        /// <summary>
        /// Tiles of the page now shown. FindDeskItem searches only this list, so sit and leave
        /// events reach only visible desks.
        /// </summary>
        [SerializeField]
        private List<UIDeskItem> newDeskItems = new List<UIDeskItem>();

        private Transform ItemParent;
        private GameObject DeskItemPrefab;
        /// <summary>
        /// DeskCount is the number of tiles to page through, DeskNumInScreen is tiles per page, and
        /// HorizontalSpace is the x gap between neighbouring tiles. _maxPage and _nowPage count
        /// pages from 1.
        /// </summary>
        private int DeskCount;
        private int DeskNumInScreen = 1;
        private int HorizontalSpace = 170;
        private int _maxPage;
        private int _nowPage = 1;

        /// <summary>
        /// 当前屏幕上最大桌子号
        /// </summary>
        private int CurrentScreenMaxDeskIndex = 0;

        /// <summary>
        /// Page-turn bookkeeping: delayCount counts the tweens started for one turn, and index
        /// counts the tweens that have completed.
        /// </summary>
        private bool _isPlaying;
        private int delayCount;
        private int index;

        /// <summary>
        /// Child lookup runs in Awake so the Button references exist before Start attaches the
        /// listeners.
        /// </summary>
        private void Awake()
        {
            FindChild();
        }

        private void Start()
        {
            UIBtn_Left.onClick.AddListener(OnBtnLeft);
            UIBtn_Right.onClick.AddListener(OnBtnRight);
            UIBtn_QuitSit.onClick.AddListener(OnQuitSit);
            UIBtn_QuitGame.onClick.AddListener(OnQuitGame);
        }

        private void FindChild()
        {
            // Expects children named mask/ItemParent1, mask/ItemParent6 and Button/left, right,
            // QuitSitButton, QuitGameButton under this object.
            Transform tf = this.transform.Find("mask");

            Parent_DeskItem1 = tf.Find($"ItemParent1");
            Parent_DeskItem6 = tf.Find($"ItemParent6");
            // The 8-seat layout uses the same container as the 6/4/3-seat layout.
            Parent_DeskItem8 = Parent_DeskItem6;
            tf = this.transform.Find($"Button");
            UIBtn_Left = tf.Find($"left").GetComponent<Button>();
            UIBtn_Right = tf.Find($"right").GetComponent<Button>();
            UIBtn_QuitSit = tf.Find($"QuitSitButton").GetComponent<Button>();
            UIBtn_QuitGame = tf.Find($"QuitGameButton").GetComponent<Button>();
            UIBtn_QuitGame.gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            AddEventListener();
        }

        /// <summary>
        /// Returns to page 1, clears the busy flag and removes all tiles, so that the next ShowInfo
        /// after re-enabling starts from a clean strip.
        /// </summary>
        private void OnDisable()
        {
            this._nowPage = 1;
            this._isPlaying = false;
            DestroyDeskObjs();
            this.RemoveEventListener();
        }

        /// <summary>
        /// Rebuilds the strip from scratch. It clears old tiles, picks the container, page size and
        /// spacing from the seats-per-desk value, loads the desk prefab, computes _maxPage, shows
        /// the first page and plays the entry animation.
        /// </summary>
        public void ShowInfo()
        {
            DestroyDeskObjs();
            int uDeskPeople = GetDeskPeopleCount();
            // Default tile count; only the 1 and 180 layouts replace it below.
            DeskCount = DeskInfoModule.Instance.DeskCount;
            if (uDeskPeople == (int)GameDefine.DeskUserType.Type_180 || uDeskPeople == (int)GameDefine.DeskUserType.Type_1)
            {
                ItemParent = Parent_DeskItem1;
                DeskNumInScreen = 8;
                // When the room reports a single desk, the people count becomes the tile count,
                // one tile per seat. Action_UserSit and HandlerUserUpEvent match this in the 180
                // layout by treating the logic seat as the desk number.
                DeskCount = GetDeskCount();
                if (DeskCount == 1)
                {
                    DeskCount = uDeskPeople;
                }

                // A short list fits on one page. For example, 5 tiles give DeskNumInScreen 5
                // instead of 8.
                if (this.DeskCount <= DeskNumInScreen)
                {
                    DeskNumInScreen = this.DeskCount;
                }
                HorizontalSpace = 170;
            }
            else if (uDeskPeople == (int)GameDefine.DeskUserType.Type_6 || uDeskPeople == (int)GameDefine.DeskUserType.Type_4 || uDeskPeople == (int)GameDefine.DeskUserType.Type_3)
            {
                this.ItemParent = this.Parent_DeskItem6;
                DeskNumInScreen = 2;
                // Wide spacing gives two large tiles per page, and 3-seat desks get 800 instead of
                // 700.
                HorizontalSpace = 700;

                if (uDeskPeople == (int)GameDefine.DeskUserType.Type_3)
                {
                    HorizontalSpace = 800;
                }
            }
            else if (uDeskPeople == (int)GameDefine.DeskUserType.Type_8)
            {
                this.ItemParent = this.Parent_DeskItem8;
                DeskNumInScreen = 1;
            }
            // The prefab is named Desk_{NameID} and comes from the desk bundle for that NameID. A
            // null result is only logged below, and building still goes on.
            this.DeskItemPrefab = ResourceCacheManager.Instance.GetGameObject(string.Format("Desk_{0}", GetNameId()), AssetBundleStr.GetDeskBundle(GetNameId()));
            // ItemParent is set only by the layout branches above; while it is still null, nothing
            // is built.
            if (ItemParent == null)
            {
                Debug.LogError("房间人数不正确！ uDeskPeople:" + uDeskPeople);
                return;
            }
            if (DeskItemPrefab == null)
            {
                Debug.LogError("this.DeskItemPrefab == null,deskPeopleCount:" + uDeskPeople);
            }
            // Overwritten by ShowDeskList. The page count is DeskCount / DeskNumInScreen rounded
            // up: 20 tiles at 8 per page give 2 with remainder 4, so _maxPage is 3.
            CurrentScreenMaxDeskIndex = DeskNumInScreen - 1;
            int remainder = DeskCount / DeskNumInScreen;
            if (DeskCount % DeskNumInScreen == 0)
            {
                this._maxPage = remainder;
            }
            else
            {
                this._maxPage = (remainder + 1);
            }
            ShowDeskList();
            ShowDeskDisplayTween();
        }

        /// <summary>
        /// 显示桌子出现的动画，（移动）
        /// </summary>
        private void ShowDeskDisplayTween()
        {
            // Runs only for the 1/180 container. The strip starts 270 units lower at scale 1.2,
            // then rises back to its original y and scale over one second.
            if (ItemParent == Parent_DeskItem1)
            {
                Vector3 oldScale = ItemParent.localScale;
                ItemParent.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                Vector3 oldLocala = ItemParent.transform.localPosition;
                ItemParent.transform.localPosition = oldLocala + new Vector3(0, -270, 0);
                Tweener tween = ItemParent.transform.DOLocalMoveY(oldLocala.y, 1, false);
                ItemParent.transform.DOScale(oldScale, 1);
            }
        }

        /// <summary>
        /// 显示：桌子列表
        /// </summary>
        /// <param name="StartDeskIndex">起始桌子号</param>
        /// <param name="isRight">是右边显示（点击右箭头按钮）</param>
        private void ShowDeskList(int StartDeskIndex = 0, bool isRight = true)
        {
            // Shifts the current page into DicDeskItem as the outgoing page, so newDeskItems can
            // hold the page built here. GetItemPosition depends on this order.
            DicDeskItem.Clear();
            DicDeskItem.AddRange(newDeskItems);
            newDeskItems.Clear();
            int i = 0;
            if (isRight)
            {
                // With 20 tiles and 8 per page, a start of 16 gives endIndex 24, which is clamped
                // to 20. Tiles 16 to 19 are built.
                int endIndex = DeskNumInScreen + StartDeskIndex;
                if (endIndex >= DeskCount)
                {
                    endIndex = DeskCount;
                }
                string logMessage = $"StartDeskIndex:{StartDeskIndex},isRight:{isRight},endIndex:{endIndex},DeskCount:{DeskCount}";
                HNLogger.Log(logMessage, this.GetType().Name, "ShowDeskList");
                for (i = StartDeskIndex; i < endIndex; i++)
                {
                    UIDeskItem deskObj = CreatItemGrid(i, isRight);
                    if (deskObj != null)
                    {
                        newDeskItems.Add(deskObj);
                    }
                    else
                    {
                        break;
                    }
                }
                // Marks one past the last tile built. Pages starting at 0 move this value to 8,
                // then 16, then 20, and the next right turn starts at it.
                CurrentScreenMaxDeskIndex = i;
            }
            else
            {
                // Builds the page ending just before StartDeskIndex. For example, StartDeskIndex
                // 16 builds tiles 8 to 15, and a start below 0 is raised to 0.
                i = StartDeskIndex - DeskNumInScreen;
                if (i < 0)
                {
                    i = 0;
                }
                for (; i < StartDeskIndex; i++)
                {
                    UIDeskItem deskObj = CreatItemGrid(i, isRight);
                    if (deskObj != null)
                    {
                        newDeskItems.Add(deskObj);
                    }
                    else
                    {
                        break;
                    }
                }
                // After a left turn the value is again one past the last tile shown, which keeps
                // the two directions symmetric.
                CurrentScreenMaxDeskIndex = StartDeskIndex;
            }
            if (Common.GameConfig.DebugModule)
            {
                string logMessage = $" this.CurrentScreenMaxDeskIndex {CurrentScreenMaxDeskIndex},isRight:{isRight} ";
                HNLogger.Log(logMessage, this.GetType().Name, "ShowDeskList");
            }
        }

        /// <summary>
        /// 为桌子创建UIDeskItem
        /// </summary>
        /// <param name="deskIndex">桌子号</param>
        private UIDeskItem CreatItemGrid(int deskIndex, bool isRight)
        {
            // Any index outside 0 to DeskCount-1 returns null, which stops the building loop in
            // ShowDeskList.
            if (deskIndex >= DeskCount || deskIndex < 0)
            {
                string logMessage = $"数据不合法，返回null；DeskNo:{deskIndex},DeskCount:{DeskCount}";
                HNLogger.Log(logMessage, this.GetType().Name, "CreatItemGrid");
                return null;
            }
            // Tiles come from the shared pool and are parented without keeping world position. A
            // recycled tile gets its position, scale and name reset here.
            GameObject deskGameObject = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(DeskItemPrefab.transform).gameObject;
            deskGameObject.transform.SetParent(ItemParent, false);
            deskGameObject.transform.localPosition = Vector3.zero;
            deskGameObject.transform.localScale = Vector3.one;
            // Zero-pads single digits, so tile 7 is named "item 07" and tile 12 is named "item
            // 12".
            deskGameObject.name = "item " + (deskIndex < 10 ? "0" + deskIndex : deskIndex.ToString());
            // Places the tile one HorizontalSpace beyond the previous tile, just off the visible
            // page, so the page tween can slide it in.
            deskGameObject.transform.localPosition = GetItemPosition(isRight);
            deskGameObject.SetActive(true);

            UIDeskItem deskItem = deskGameObject.GetComponent<UIDeskItem>();
            deskItem.DeskNo = deskIndex;
            // Init clears every seat before the stored occupants are replayed below, so a recycled
            // tile shows no seats from its previous desk.
            deskItem.Init();
            deskItem.ShowInfo();
            // Replays the players already seated at this desk from DeskInfoLogic. This is how a
            // tile built during paging shows seats filled while it was off screen.
            ClientPlat.DeskInfo deskInfo = ClientPlat.DeskInfoLogic.Instance.GetDeskData(deskIndex);
            Dictionary<int, RoomInterface.RoomPlayer> existList = deskInfo.ExistPlayers;
            foreach (int key in existList.Keys)
            {
                RoomInterface.RoomPlayer player = existList[key];
                deskItem.Action_UserSit((int)player.UserID, player.DeskNo, player.LogicSeat, player.IsBoy);
                // Finding the local user on a newly built tile launches the game, just as a live
                // sit event does.
                if (player.UserID == GameController.Instance.UserContent.Detail.UserID)
                {
                    TextTipView.Instance.ShowTip("正在为您启动游戏，请稍后...", 10f);
                    StartGame();
                }
            }
            if (Common.GameConfig.DebugModule)
            {
                string logMessage = $"Creat new Desk :[deskNo:{deskIndex},isRight:{isRight},position:{deskItem.transform.localPosition}] ";
                HNLogger.Log(logMessage, this.GetType().Name, "CreatItemGrid");
            }
            return deskItem;
        }

        /// <summary>
        /// Uses the last tile of the incoming page as the reference. If the incoming page is empty,
        /// it uses the outgoing page's last tile (right) or first tile (left), and with no tiles at
        /// all it returns the origin.
        /// </summary>
        private Vector3 GetItemPosition(bool isRight)
        {
            GameObject itemGameObject = null;
            if (newDeskItems.Count == 0)
            {
                if (DicDeskItem.Count != 0)
                {
                    if (isRight)
                    {
                        itemGameObject = DicDeskItem[DicDeskItem.Count - 1].gameObject;
                    }
                    else
                    {
                        itemGameObject = DicDeskItem[0].gameObject;
                    }
                }
            }
            else
            {
                itemGameObject = newDeskItems[newDeskItems.Count - 1].gameObject;
            }

            if (itemGameObject == null)
            {
                return Vector3.zero;
            }

            if (isRight)
            {
                return itemGameObject.transform.localPosition + new Vector3(HorizontalSpace, 0, 0);
            }
            return itemGameObject.transform.localPosition - new Vector3(HorizontalSpace, 0, 0);
        }

        /// <summary>
        /// X of slot n on a settled page; new-page tiles tween to these slots, so slot 0 sits at x
        /// 0.
        /// </summary>
        private int GetHorizontalPoisition(int index)
        {
            return HorizontalSpace * index;
        }

        /// <summary>
        /// 获取水平方向移动距离
        /// </summary>
        private int GetHorizontalDistance()
        {
            // Old tiles move three slots farther than a full page. For example, 8 per page at 170
            // gives 170 × 11 = 1870 units.
            return GetHorizontalPoisition(DeskNumInScreen + 3);
        }

        #region ButtonOnClick

        private void OnQuitSit()
        {
            HNLogger.Log("快速坐下", this.GetType().Name, "OnQuitSit");
            // Asks the room server to seat the user anywhere, passing 255 as given.
            ClientPlat.RoomSocket.Instance.RequestQuickSit(255);
        }

        private void OnQuitGame()
        {
            HNLogger.Log("加入排队机，快速开始游戏", this.GetType().Name, "OnQuitGame");

            TextTipView.Instance.ShowTip("正在配桌，请稍后...", 10f);
            // Sends a queue request; the tip stays up for at most 10 seconds.
            ClientPlat.RoomSocket.Instance.RequestQueueSit();

        }

        #region 按钮移动

        private void OnBtnLeft()
        {
            HNLogger.Log($"点击左边", this.GetType().Name, "OnBtnLeft");
            if (_isPlaying)
            {
                return;
            }
            // The page-bound check runs after the early busy check.
            if (_nowPage == 1)
            {
                _isPlaying = false;
                PopMessageView.Instance.ShowPopMessage("已经是第一页了，没有上一页");
                return;
            }
            if (_isPlaying)
            {
                return;
            }
            // Turning left moves everything rightwards by the full distance.
            int moveDistance = GetHorizontalDistance();
            _nowPage--;
            _isPlaying = true;
            // CurrentScreenMaxDeskIndex minus the desks currently shown is the first desk currently
            // shown, so the previous page is built ending just before it.
            ShowDeskList(CurrentScreenMaxDeskIndex - newDeskItems.Count, false);
            // Restarts the stagger: each tween waits 0.02 s times its order, so with 16 tweens the
            // last one starts 0.3 s after the first.
            delayCount = 0;

            //移动原有桌子
            for (int i = DicDeskItem.Count - 1; i >= 0; i--)
            {
                GameObject item = DicDeskItem[i].gameObject;
                float position = item.transform.localPosition.x;
                // Every tween reports to OnTweenComplete, which waits until it has heard from all
                // delayCount tweens before pooling the outgoing page.
                Tweener tween = item.transform.DOLocalMoveX(position + moveDistance, 0.5f, false);
                float delay = delayCount * 0.02f;
                tween.SetDelay(delay);
                tween.SetEase(Ease.InOutCubic);
                tween.OnComplete(OnTweenComplete);
                delayCount++;
            }
            //移动新桌子
            for (int i = newDeskItems.Count - 1; i >= 0; i--)
            {
                GameObject item = newDeskItems[i].gameObject;
                // The incoming tiles land in slots 0 to n-1 by list order, whatever x they were
                // spawned at.
                float position = GetHorizontalPoisition(i);
                Tweener tween = item.transform.DOLocalMoveX(position, 0.5f, false);
                float delay = delayCount * 0.02f;
                tween.SetDelay(delay);
                tween.SetEase(Ease.InOutCubic);
                tween.OnComplete(OnTweenComplete);
                delayCount++;
            }
        }

        private void OnBtnRight()
        {
            HNLogger.Log($"点击右边", this.GetType().Name, "OnBtnRight");
            if (_isPlaying)
            {
                return;
            }
            // _maxPage comes from ShowInfo, so a strip that fits on one page never turns.
            if (_nowPage == this._maxPage)
            {
                _isPlaying = false;
                PopMessageView.Instance.ShowPopMessage("已经是最后一页了，没有下一页");
                return;
            }
            if (_isPlaying)
            {
                return;
            }
            int moveDistance = GetHorizontalDistance();

            _nowPage++;
            _isPlaying = true;

            // CurrentScreenMaxDeskIndex is already one past the last tile shown, so it is the
            // first tile of the next page.
            ShowDeskList(CurrentScreenMaxDeskIndex, true);
            delayCount = 0;

            //移动原有桌子
            for (int i = 0; i < DicDeskItem.Count; i++)
            {
                GameObject item = DicDeskItem[i].gameObject;
                // Old tiles slide left by a full page plus three slots, leaving the view.
                float position = item.transform.localPosition.x - moveDistance;
                string logMessage = $"DicDeskItem:{item.name} movet to {position}";
                HNLogger.Log(logMessage);
                Tweener tween = item.transform.DOLocalMoveX(position, 0.5f, false);
                float delay = delayCount * 0.02f;
                tween.SetDelay(delay);
                tween.SetEase(Ease.InOutCubic);
                tween.OnComplete(OnTweenComplete);
                delayCount++;
            }
            //移动新桌子
            for (int i = 0; i < newDeskItems.Count; i++)
            {
                GameObject item = newDeskItems[i].gameObject;
                float position = GetHorizontalPoisition(i);
                string logMessage = $"newDeskItems:{item.name} movet to {position}";
                HNLogger.Log(logMessage);
                Tweener tween = item.transform.DOLocalMoveX(position, 0.5f, false);
                float delay = delayCount * 0.02f;
                tween.SetDelay(delay);
                tween.SetEase(Ease.InOutCubic);
                tween.OnComplete(OnTweenComplete);
                delayCount++;
            }
        }

        /// <summary>
        /// Counts finished tweens. Once the count reaches the number started, it pools or destroys
        /// the outgoing tiles, clears DicDeskItem, resets the counter and clears _isPlaying so
        /// another page turn is allowed.
        /// </summary>
        private void OnTweenComplete()
        {
            index++;
            if (Common.GameConfig.DebugModule)
            {
                string logMessage = $"complete tween index:{index},delyCount:{delayCount},this.CurrentScreenMaxDeskIndex:{CurrentScreenMaxDeskIndex},this.DeskCount:{DeskCount}";
                HNLogger.Log(logMessage, this.GetType().Name, "OnTweenComplete");
            }
            if (index >= delayCount)
            {
                for (int i = 0; i < DicDeskItem.Count; i++)
                {
                    GameObject item = DicDeskItem[i].gameObject;
                    if (item != null)
                    {
                        HNLogger.Log("回收 ：" + item.name, this.GetType().Name, "OnTweenComplete");
                        HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Despawn(item.transform);
                    }
                    else
                    {
                        // A tile whose GameObject is gone cannot go back to the pool, so its
                        // component is destroyed.
                        GameObject.Destroy(DicDeskItem[i]);
                    }
                }
                this.DicDeskItem.Clear();
                index = 0;
                _isPlaying = false;
                if (Common.GameConfig.DebugModule)
                {
                    HNLogger.Log("complete tween  all  and Destroy gameobject" + index, this.GetType().Name, "OnTweenComplete");
                }
            }
        }

        #endregion 按钮移动

        #endregion ButtonOnClick

        #region 供外部调用的方法

        /// <summary>
        /// 获取桌子的人数（桌子游戏玩儿家的人数）
        /// </summary>
        public int GetDeskPeopleCount()
        {
            // All three getters read the room that HallUIControl currently holds and cast its
            // unsigned fields to int.
            return (int)HallUIControl.Instance.CurrunRoom.DeskUserCount;
        }

        public int GetDeskCount()
        {
            return (int)HallUIControl.Instance.CurrunRoom.DeskCount;
        }

        public int GetNameId()
        {
            return (int)HallUIControl.Instance.CurrunRoom.NameID;
        }

        /// <summary>
        /// 回收销毁桌子对象
        /// </summary>
        public void DestroyDeskObjs()
        {
            // Copies both lists first so that every tile is handled while the lists are cleared
            // afterwards. These tiles are destroyed, not returned to the pool.
            List<UIDeskItem> list = new List<UIDeskItem>();
            list.AddRange(newDeskItems);
            list.AddRange(DicDeskItem);
            for (int i = 0; i < list.Count; i++)
            {
                GameObject item = list[i].gameObject;
                if (item != null && item.transform != null)
                {
                    DestroyObject(item);
                }
            }
            DicDeskItem.Clear();
            newDeskItems.Clear();
            // Lets Unity free assets that no destroyed tile uses any more.
            Resources.UnloadUnusedAssets();
        }

        public void Action_UserSit(RoomInterface.RoomPlayer userInfo)
        {
            int uUserID = (int)userInfo.UserID;
            int iDeskNO = userInfo.DeskNo;
            int uDeskPeople = GetDeskPeopleCount();
            // In the 180 layout a tile is one seat. The local user's tile comes from
            // UIQuitGameControl.TempSeat, and any other player's tile is their logic seat.
            if (uDeskPeople == (int)GameDefine.DeskUserType.Type_180)
            {
                if (uUserID == GameController.Instance.UserContent.Detail.UserID)
                {
                    iDeskNO = UIQuitGameControl.Instance.TempSeat;
                }
                else
                {
                    iDeskNO = userInfo.LogicSeat;
                }
            }

            // Returns null when the desk is not on the visible page. The seat is then shown later
            // by CreatItemGrid from DeskInfoLogic.
            UIDeskItem deskItem = FindDeskItem(iDeskNO);
            if (deskItem != null)
            {
                deskItem.Action_UserSit(uUserID, iDeskNO, userInfo.LogicSeat, userInfo.IsBoy);
            }
            // The local user launches the game even when their desk is off screen.
            if (uUserID == GameController.Instance.UserContent.Detail.UserID)
            {
                TextTipView.Instance.ShowTip("正在为您启动游戏，请稍后...", 10f);
                StartGame();
            }
        }

        /// <summary>
        /// Does nothing when the desk is not on the visible page.
        /// </summary>
        public void Action_UserLeave(int userID, int deskNO, int deskStation)
        {
            Debug.Log($"   Action_UserLeave  deskNO:" + deskNO + "   deskStation:" + deskStation);
            UIDeskItem deskItem = FindDeskItem(deskNO);
            if (deskItem == null)
            {
                return;
            }
            deskItem.Action_UserLeave(userID, deskStation);
        }

        #endregion 供外部调用的方法

        #region 私有方法

        /// <summary>
        /// Searches only the incoming or current page, never DicDeskItem.
        /// </summary>
        private UIDeskItem FindDeskItem(int deskNo)
        {
            UIDeskItem retObj = newDeskItems.Find(i =>
            {
                if (i.DeskNo == deskNo)
                {
                    return true;
                }
                return false;
            });
            return retObj;
        }

        #endregion 私有方法

        #region 事件处理

        /// <summary>
        /// 事件处理
        /// </summary>
        private void AddEventListener()
        {
            //加入游戏
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            //加入游戏出错了
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSitError_Event, HandlerUserSitErrorEvent);
            //离开房间
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
        }

        private void RemoveEventListener()
        {
            // Guards against the event centre singleton being gone when this component is disabled
            // during teardown.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);

                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);

                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSitError_Event, HandlerUserSitErrorEvent);
            }
        }

        /// <summary>
        /// 处理：消息排队坐下，成功的消息
        /// </summary>
        private void HandlerQueueSitEvent(EventHandleModel.IEvent evt)
        {
        }

        /// <summary>
        /// 处理：坐下
        /// </summary>
        private void HandlerUserSitEvent(EventHandleModel.IEvent evt)
        {
        }

        /// <summary>
        /// 处理：用户坐下错误
        /// </summary>
        private void HandlerUserSitErrorEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserSitErrorEvent userSitEvent = evt as HallEvent.HNRoomUserSitErrorEvent;
            string tip = userSitEvent.Tip;
            // Shows the server's tip only when it has text, so an error with an empty tip shows
            // nothing.
            if (!string.IsNullOrEmpty(tip))
            {
                PopMessageView.Instance.ShowPopMessage(tip);
            }
        }

        private void HandlerUserUpEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserUpEvent userUpEvent = evt as HallEvent.HNRoomUserUpEvent;
            int uUserID = userUpEvent.UserID;
            int iDeskNO = userUpEvent.DeskNo;
            int iDeskStation = userUpEvent.LogicSeat;
            int uDeskPeople = GetDeskPeopleCount();
            // Applies the same 180 mapping as Action_UserSit: the logic seat picks the tile, and
            // the seat on that tile is 0.
            if (uDeskPeople == (int)GameDefine.DeskUserType.Type_180)
            {
                iDeskNO = iDeskStation;
                iDeskStation = 0;
            }
            Action_UserLeave(uUserID, iDeskNO, iDeskStation);
        }

        private void HandlerRoomDisconnectEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNHallConnectEvent connectEvt = evt as HallEvent.HNHallConnectEvent;
            if (connectEvt.Type != Common.HNSocketType.SocketType_Room)
            {
                return;
            }
            if (!connectEvt.ConnectState && gameObject.activeSelf)
            {
                MessageBox.Show("房间服务器断线，是否重连？", delegate
                {
                    HallUIControl.Instance.ShowNewGameUI();
                }, delegate
                {
                    ClientPlat.RoomSocket.Instance.ConnectSever();
                }, false);
            }
        }

        #endregion 事件处理

        #region 左右滑动

        // 更新【必须要继承MonoBehaviour】
        private void Update()
        {
            // Swipes are ignored while a prop window is open.
            if (HallUIControl.Instance.OnPropWindow)
            {
                return;
            }
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // A horizontal move of more than one pixel in a frame turns the page. A move
                    // to the right goes back a page and a move to the left goes forward. Repeated
                    // Moved frames are blocked by _isPlaying while the tween runs.
                    Vector2 point = Input.GetTouch(0).deltaPosition;
                    if (point.x > 1.0f)
                    {
                        OnBtnLeft();
                    }
                    else if (point.x < -1.0f)
                    {
                        OnBtnRight();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Both sit paths end here, and UIQuitGameControl does the launch.
        /// </summary>
        private void StartGame()
        {
            UIQuitGameControl.Instance.LaunchGame();
        }

    }
}
