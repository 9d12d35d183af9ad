/*
 * Runs a horizontal carousel of up to five game icons in the hall. Awake reads slot positions,
 * scales and depths from the "ItemPositions/pos_N" children into Src_MoveInfos. It also builds
 * GameInfoList from the games that are available and whose icon bundle exists locally. ShowInfo
 * runs on each enable: it picks a contiguous window of games around the saved gameShowIndex,
 * spawns pooled items into the slots, then slides the saved game to the middle. The buttons and
 * mouse drags shift items by slot, despawning those pushed out and spawning new ones that wrap
 * around the list, and ResetDepth redraws the middle item on top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using Tools;

namespace HallUI
{
    /// <summary>
    /// SortIndex is the entry's position in GameInfoList, so the move methods can use it directly
    /// as a list index when wrapping.
    /// </summary>
    public class GameInfo
    {
        public int SortIndex;
        public ShareData.INameInfo GameStruct;
    }
    /// <summary>
    /// Describes one carousel slot; Clone is a memberwise copy, and since Vector3 and int are value
    /// types, each copy can be changed without touching the original.
    /// </summary>
    public class MoveGameInfo : ICloneable
    {
        public Vector3 Position;
        public Vector3 Scale;
        public int Depth;
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
    public class UIGame : MonoBehaviour
    {
        public MoveGameInfo[] Src_MoveInfos;
        public MoveGameInfo[] New_MoveInfos;
        /// <summary>
        /// Slot markers read by FindChild, one per child of ItemPositions, so that object must have
        /// at most five children named pos_0 upward.
        /// </summary>
        GameObject[] Objs_OldPos = new GameObject[5];
        Transform Parent_GameItem;
        [NonSerialized]
        public float FastMoveTime = 0.1f;
        [NonSerialized]
        public float SlowMoveTime = 0.25f;


        public List<GameInfo> GameInfoList = new List<GameInfo>();
        [NonSerialized]
        public int MiddleIndex;
        [NonSerialized]
        public int gameShowIndex;
        public static UIGame Instance;


        public UIGameItem[] UIGameItem_GameList;
        private float MoveInternal = 2;//移动的时间间隔
        private float MoveTimeLeft;
        private float MoveTimeHalfLeft;
        /// <summary>
        /// When false, the move methods and IsCanMove do nothing, freezing the carousel.
        /// </summary>
        public bool CanMove = true;

        void Awake()
        {
            Instance = this;
            FindChild();
            LoadGameInfoList();
            Src_MoveInfos = new MoveGameInfo[Objs_OldPos.Length];
            for (var i = 0; i < Objs_OldPos.Length; i++)
            {
                MoveGameInfo moveInfo = new MoveGameInfo();
                moveInfo.Position = Objs_OldPos[i].transform.localPosition;
                moveInfo.Scale = Objs_OldPos[i].transform.localScale;
                // The depth comes from the text after the last underscore, so "pos_3" gives 3; if
                // parsing fails, TryParse leaves Depth at 0.
                try
                {
                    string name = Objs_OldPos[i].gameObject.name;
                    string str = string.Empty;
                    str = name.Substring(name.LastIndexOf("_") + 1);
                    int.TryParse(str, out moveInfo.Depth);
                }
                catch
                {
                }
                Src_MoveInfos[i] = moveInfo;
            }
            // The buttons map to the opposite move: the left button calls MoveRight.
            UIBtn_Left.onClick.AddListener(OnBtnMoveLeft);
            UIBtn_Right.onClick.AddListener(OnBtnMoveRight);
        }
        Button UIBtn_Left;
        Button UIBtn_Right;
        void FindChild()
        {
            Parent_GameItem = transform.Find("GameItem");
            UIBtn_Left = transform.Find("Left/LeftMoveButton").GetComponent<Button>();
            UIBtn_Right = transform.Find("Right/RightMoveButton").GetComponent<Button>();
            Transform OldPosition = transform.Find("ItemPositions");
            int count = OldPosition.childCount;
            for (int i = 0; i < count; i++)
            {
                string name_old = "pos_" + i;
                Transform posTransform = OldPosition.Find(name_old);
                Objs_OldPos[i] = posTransform.gameObject;
            }
        }
        public void OnEnable()
        {
            ShowInfo();
        }

        /// <summary>
        /// Only stores the index; the carousel re-centres on it the next time ShowInfo runs.
        /// </summary>
        public void SetGameShowIndex(int index)
        {
            gameShowIndex = index;
            PlayerPrefs.SetInt("gameShowIndex", index);
        }


        /// <summary>
        /// 加载数据
        /// </summary>
        void LoadGameInfoList()
        {
            // sortIndex advances only for accepted games, so SortIndex stays contiguous from 0
            // even when games are skipped.
            int sortIndex = 0;
            GameInfoList.Clear();
            for (int i = 0; i < ShareData.GameInfoModule.Instance.GameNameCount; i++)
            {
                var item = ShareData.GameInfoModule.Instance.GetGameNameByPostion(i);
                int nameID = (int)item.NameID;
                string gameIconBundle = AssetBundleStr.GetGameIconBundle(nameID);
                if (AssetsManager.GameManager.Instance.Avaiable((int)item.NameID) && AssetsManager.AssetManager.Instance.CheckLocalAssetExits(gameIconBundle))
                {
                    GameInfo gameInfo = new GameInfo();
                    gameInfo.SortIndex = sortIndex++;
                    gameInfo.GameStruct = item;
                    GameInfoList.Add(gameInfo);
                }
                else
                {
                    HNLogger.Log("gameid " + item.NameID + " is unvalide");
                }
            }
        }
        public void ShowInfo()
        {
            HNLogger.Log(string.Format("Game Info List Count :{0}", GameInfoList.Count), "UIGame", "ShowInfo");
            // The carousel shows at most five games; an empty list yields no items, and ResetDepth
            // returns early.
            int count = Math.Min(GameInfoList.Count, 5);
            gameShowIndex = PlayerPrefs.GetInt("gameShowIndex");
            #region 计算初始化信息中心点、位置信息、缓存位置信息等操作
            int beginIndex = 0;
            // One game uses source slot 2 alone; two to four use slots from 1 with the middle at
            // 1; five use slots 0 to 4 with the middle at 2.
            if (count == 1)
            {
                beginIndex = 2;
                MiddleIndex = 0;
            }
            else if (2 <= count && count <= 4)
            {
                beginIndex = 1;
                MiddleIndex = 1;
            }
            else if (count == 5)
            {
                //中间位置信息
                beginIndex = 0;
                MiddleIndex = 2;
            }
            // Chooses the window min..max of count games starting at gameShowIndex, pulled back
            // when it would run past the end. With 7 games, index 5 and count 5: max is 6, and min
            // becomes 5 minus (4 minus 1), so 2, giving window 2 to 6.
            int max = Math.Min(GameInfoList.Count - 1, gameShowIndex + (count - 1));
            int min = gameShowIndex;
            if (max - gameShowIndex < count - 1)
            {
                // If a saved index is now beyond the list, say 3 games and index 5, min falls to 0
                // and no item will match gameShowIndex for centring.
                min = Math.Max(0, gameShowIndex - ((count - 1) - (max - gameShowIndex)));
            }
            // Clones keep later per-slot changes from altering the shared source slots.
            New_MoveInfos = new MoveGameInfo[count];
            for (int i = 0; i < count; i++)
            {
                New_MoveInfos[i] = (MoveGameInfo)Src_MoveInfos[beginIndex].Clone();
                beginIndex++;
            }
            #endregion
            UIGameItem_GameList = new UIGameItem[New_MoveInfos.Length];
            int moveNum = 0;
            #region 创建信息位置上的item
            // moveNum gives each game in the window the next slot, so GameInfoList[min] lands in
            // slot 0.
            for (int i = min; i <= max; i++)
            {
                GameInfo gameInfo = GameInfoList[i];

                UIGameItem item = CreateGameItem(gameInfo, moveNum);
                moveNum++;
                if (item == null || item.gameObject == null)
                {
                    Debug.LogError("Creat UIGameItem fail ,cant Reset Depth:" + gameInfo.GameStruct.GameName);
                    continue;
                }
            }
            // SortIndex values are unique, so at most one item is centred; MoveToMiddle animates
            // the whole row to get there.
            foreach (UIGameItem item in UIGameItem_GameList)
            {
                if (item != null && item.GameInfo.SortIndex == gameShowIndex)
                {
                    MoveToMiddle(item);
                }
            }
            ResetDepth();
            #endregion
        }

        /// <summary>
        /// Indexes the full five-slot source table with MiddleIndex, not the window's own
        /// New_MoveInfos.
        /// </summary>
        public MoveGameInfo GetMiddleMoveInfo()
        {
            return Src_MoveInfos[MiddleIndex];
        }

        /// <summary>
        /// Spawns the prefab "GameItem" plus NameID from the game's icon bundle and places it at
        /// slot index. It writes into UIGameItem_GameList without despawning the previous occupant,
        /// so callers must despawn that one first. It returns null if the prefab is missing or
        /// anything throws.
        /// </summary>
        private UIGameItem CreateGameItem(GameInfo gameInfo, int index)
        {
            try
            {
                MoveGameInfo currentInfo = New_MoveInfos[index];
                uint nameid = gameInfo.GameStruct.NameID;
                string strgameItem = "GameItem" + nameid;
                GameObject prefabItem = ResourceCacheManager.Instance.GetGameObject(strgameItem, AssetBundleStr.GetGameIconBundle((int)nameid));
                if (prefabItem == null)
                {
                    Debug.LogError("no find GameItem :" + strgameItem);
                    return null;
                }
                GameObject goItem = HNGamePoolManager.Instance.GetPool().Spawn(prefabItem.transform).gameObject;
                goItem.transform.SetParent(Parent_GameItem);
                goItem.transform.localPosition = currentInfo.Position;
                goItem.transform.localScale = currentInfo.Scale;
                UtilsTool.SetLayer(goItem.transform, LayerMask.NameToLayer("HallGameList"));
                // The name carries the SortIndex rather than the slot, so it stays stable as the
                // item moves between slots.
                goItem.name = "item" + gameInfo.SortIndex;
                UIGameItem item = goItem.GetComponent<UIGameItem>();
                if (item == null)
                {
                    item = goItem.AddComponent<UIGameItem>();
                }
                item.GameInfo = gameInfo;
                item.nameId = (int)gameInfo.GameStruct.NameID;
                item.Index = index;
                item.UIGameManager = this;
                UIGameItem_GameList[index] = item;
                if (index == MiddleIndex)
                {
                    item.OnItemHover(true);
                }
                return item;
            }
            catch (Exception e)
            {
                HNLogger.ErrorInfo(e.Message + "/n/n/n" + e.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// 平移结束后重置层级
        /// </summary>
        private void ResetDepth()
        {
            // Sends the last item to the back, then the first behind it, then brings the middle to
            // the front, so the centred item draws over its neighbours; inner items keep their
            // current order.
            if (UIGameItem_GameList.Length == 0)
            {
                return;
            }
            UIGameItem EndItem = UIGameItem_GameList[UIGameItem_GameList.Length - 1];
            if (EndItem != null) EndItem.transform.SetAsFirstSibling();
            UIGameItem firstItem = UIGameItem_GameList[0];
            if (firstItem != null) firstItem.transform.SetAsFirstSibling();
            UIGameItem middleItem = UIGameItem_GameList[MiddleIndex];
            if (middleItem != null) middleItem.transform.SetAsLastSibling();
        }


        /// <summary>
        /// The left button shifts items toward higher slots, bringing earlier games (lower
        /// SortIndex) into view.
        /// </summary>
        private void OnBtnMoveLeft()
        {
            try
            {
                if (!IsCanMove)
                {
                    return;
                }
                Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
                MoveRight();
                ResetDepth();
            }
            catch (Exception e)
            {

                HNLogger.ErrorInfo(e.Message + "/n/n/n" + e.StackTrace);
            }
        }
        private void OnBtnMoveRight()
        {
            try
            {
                if (!IsCanMove)
                {
                    return;
                }
                Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
                MoveLeft();
                ResetDepth();
            }
            catch (Exception e)
            {
                HNLogger.ErrorInfo(e.Message + "/n/n/n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Blocks moves while disabled, while any item is still animating, or when fewer than two
        /// games exist.
        /// </summary>
        private bool IsCanMove
        {
            get
            {
                if (!CanMove)
                {
                    return false;
                }
                if (IsMoving)
                {
                    return false;
                }
                if (GameInfoList.Count < 2)
                {
                    return false;
                }
                return true;
            }
        }
        public void MoveLeft()
        {
            if (!CanMove)
            {
                return;
            }
            MoveLeftAndChangeGameItem();
        }
        public void MoveRight()
        {
            if (!CanMove)
            {
                return;
            }
            MoveRightAndChangeGameItem();
        }

        /// <summary>
        /// deta is the slot distance to the middle. With MiddleIndex 2 and the item at slot 4, deta
        /// is 2 and the row shifts left two slots.
        /// </summary>
        public void MoveToMiddle(UIGameItem item)
        {
            if (!CanMove)
            {
                return;
            }
            int tempIndex = item.Index;
            int deta = Math.Abs(tempIndex - MiddleIndex);
            if (tempIndex < MiddleIndex)
            {
                MoveRightAndChangeGameItem(deta);
            }
            else
            {
                MoveLeftAndChangeGameItem(deta);
            }
            ResetDepth();
        }
        /// <summary>
        /// Items at slots deta and up move down by deta; the ones they overwrite in the first deta
        /// slots are despawned. With five slots and deta 1, items 1 to 4 move to 0 to 3, the old
        /// slot 0 item is despawned, and moveNum ends at 4.
        /// </summary>
        private void MoveLeftAndChangeGameItem(int deta = 1)
        {
            int moveNum = 0;
            for (int i = deta; i < UIGameItem_GameList.Length; i++)
            {
                UIGameItem item = UIGameItem_GameList[i];
                item.Index = i - deta;
                UIGameItem temp = UIGameItem_GameList[i - deta];
                UIGameItem_GameList[i - deta] = item;

                MoveGameInfo itemInfo = New_MoveInfos[i - deta];
                item.StartMove(itemInfo, SlowMoveTime);
                moveNum++;
                if (i - deta < deta)
                {
                    HNGamePoolManager.Instance.GetPool().Despawn(temp.transform);
                }
            }
            // The last deta slots still hold the old items that moved down. Each new game is that
            // item's SortIndex plus deta, wrapping modulo the count: with 7 games, 6 plus 1 gives
            // 0.
            for (; moveNum < New_MoveInfos.Length; moveNum++)
            {
                GameInfo gameInfo = null;
                int sortindex = 0;
                int temp = UIGameItem_GameList[moveNum].GameInfo.SortIndex + deta;
                if (temp < GameInfoList.Count)
                {
                    sortindex = temp;
                }
                else
                {
                    sortindex = temp % (GameInfoList.Count);
                }
                gameInfo = GameInfoList[sortindex];
                UIGameItem item = CreateGameItem(gameInfo, moveNum);
                // New items start off to the right at zero scale, so they grow into place as they
                // slide in.
                item.transform.localPosition = new Vector3(500, 200);
                item.transform.localScale = Vector3.zero;
                MoveGameInfo itemInfo = New_MoveInfos[moveNum];
                item.StartMove(itemInfo, SlowMoveTime);
            }
        }
        /// <summary>
        /// Mirror of the left move: items in slots 0 to Length-1-deta shift up by deta, and those
        /// overwritten in the last deta slots are despawned. moveNum ends at deta minus 1, leaving
        /// the first deta slots to fill.
        /// </summary>
        private void MoveRightAndChangeGameItem(int deta = 1)
        {
            int moveNum = UIGameItem_GameList.Length - 1;
            var _current = UIGameItem_GameList.Length - 1 - deta;
            for (int i = _current; i >= 0; i--)
            {
                UIGameItem item = UIGameItem_GameList[i];
                MoveGameInfo itemInfo = New_MoveInfos[i + deta];
                item.Index = i + deta;
                UIGameItem temp = UIGameItem_GameList[i + deta];
                UIGameItem_GameList[i + deta] = item;
                item.StartMove(itemInfo, SlowMoveTime);
                moveNum--;
                if (i + deta > UIGameItem_GameList.Length - deta - 1)
                {
                    HNGamePoolManager.Instance.GetPool().Despawn(temp.transform);
                }
            }
            for (; moveNum >= 0; moveNum--)
            {
                GameInfo gameInfo = null;
                int sortindex = 0;
                // The first deta slots still hold the old items that moved up, so subtracting deta
                // gives the preceding game; with 7 games, 0 minus 1 wraps to (-1+7)%7, which is 6.
                int temp = UIGameItem_GameList[moveNum].GameInfo.SortIndex - deta;
                if (temp >= 0)
                {
                    sortindex = temp;
                }
                else
                {
                    int count = GameInfoList.Count;
                    sortindex = (temp + count) % count;
                }
                string log = string.Format("moveNum:{0},temp:{1},sortIndex:{2}", moveNum, temp, sortindex);
                HNLogger.Log(log);
                gameInfo = GameInfoList[sortindex];
                UIGameItem item = CreateGameItem(gameInfo, moveNum);
                // New items start off to the left at zero scale and animate into their slot.
                item.transform.localPosition = new Vector3(-500, 200);
                item.transform.localScale = Vector3.zero;
                MoveGameInfo itemInfo = New_MoveInfos[moveNum];
                item.StartMove(itemInfo, SlowMoveTime);
            }
        }
        /// <summary>
        /// True while any item reports isMoving; IsCanMove uses this to drop input during
        /// animations.
        /// </summary>
        public bool IsMoving
        {
            get
            {
                for (int i = 0; i < UIGameItem_GameList.Length; i++)
                {
                    UIGameItem item = UIGameItem_GameList[i];
                    if (item != null)
                    {
                        if (item.isMoving)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }




        #region 鼠标交互左右移动
        public bool isDowning = false;
        Vector3 MouseClick;
        public bool IsOnClick = false;
        /// <summary>
        /// Swipe handling is skipped while HallUIControl reports a prop window open.
        /// </summary>
        void Update()
        {
            if (HallUIControl.Instance.OnPropWindow)
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {
                // The press point is kept in this panel's local space, so the release can be
                // compared in the same space.
                MouseClick = transform.InverseTransformPoint(Input.mousePosition); //界面坐标
                IsOnClick = true;
            }

            if (Input.GetMouseButtonUp(0))
            {
                float distanceX = transform.InverseTransformPoint(Input.mousePosition).x - MouseClick.x;
                // Beyond 0.5 means more than 250 local units of horizontal drag; smaller drags do
                // nothing.
                float horizontal = distanceX * 0.002f;//坐标比屏幕分辨率
                // IsOnClick makes a release count only if its press was seen here, and it is
                // cleared on disable.
                if (IsOnClick)
                {

                    IsOnClick = false;
                    if (horizontal > 0.5f)
                    {
                        // Dragging right acts like the left button.
                        OnBtnMoveLeft();
                    }
                    else if (horizontal < -0.5f)
                    {
                        OnBtnMoveRight();
                    }
                }
            }

        }
        #endregion

        public void OnDisable()
        {
            IsOnClick = false;
            // All items go back to the pool and the array is nulled; ShowInfo rebuilds it on the
            // next enable.
            ClearUIGameItem();
        }

        void ClearUIGameItem()
        {
            if (HNGamePoolManager.Instance != null && UIGameItem_GameList != null)
            {
                for (int i = 0; i < UIGameItem_GameList.Length; i++)
                {
                    UIGameItem item = UIGameItem_GameList[i];
                    if (item != null && item.transform != null)
                    {
                        HNGamePoolManager.Instance.GetPool().Despawn(item.transform);
                    }
                }
            }
            UIGameItem_GameList = null;
        }

        /// <summary>
        /// Rebuilds only the filtered game list; new items are spawned only when ShowInfo runs
        /// again.
        /// </summary>
        public void ReLoadAllGame()
        {
            ClearUIGameItem();
            LoadGameInfoList();
        }

    }
}
