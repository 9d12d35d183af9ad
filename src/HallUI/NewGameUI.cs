/*
 * Shows the games of the currently selected kind as a paged, horizontally scrolling list of icons.
 * OnEnable first rebuilds GameInfoList from GameInfoModule, keeping only games of the selected
 * kind that GameManager reports as available, with installed games first. It then sizes the pages
 * from that list, and ShowInfo replaces the previous item slots with one slot per game. Each slot
 * is cloned from the template and holds a pooled icon whose NewGameUIItem points back to this
 * panel. ShowSelectGame clicks the icon for RoomSocket's selected room, and ReturnGameTypeList
 * refuses to leave while isDowning is set.
 */
using ShareData;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using ClientPlat;
using AssetsManager;

namespace HallUI
{
    public class NewGameUI : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened panel.
        /// </summary>
        public static NewGameUI Instance;
        public UIGameScrollRect scroll;
        public RectTransform rectScrollContent;
        private int totalPages;
        private Text downSpeedText;
        /// <summary>
        /// While true, ReturnGameTypeList only shows a wait message and keeps this panel open.
        /// </summary>
        public bool isDowning = false;
        public NewGameUIItem downingItem;
        /// <summary>
        /// Filled by LoadGameInfoList and ordered with installed games first; ShowInfo creates one
        /// slot per entry in this order.
        /// </summary>
        public List<GameInfo> GameInfoList;
        private Transform GameItemParent;
        private Transform bottomGirdTemplate;
        private Image title;
        public FrostedGlassPanel glassPanel;
        public Sprite bkForRoom;

        /// <summary>
        /// Reports false when no scroll rect was found, instead of failing.
        /// </summary>
        public bool isMoving
        {
            get
            {
                if (scroll != null)
                    return scroll.isMoving;
                return false;
            }
        }
        public int GameCount { get { return  GameInfoList.Count; } }
        private void Awake()
        {
            Instance = this;
            GameInfoList = new List<GameInfo>();
            isDowning = false;
            // These lookups rely on the fixed child paths of the panel; a missing path throws
            // here.
            scroll = transform.Find("Scroll View").GetComponentInChildren<UIGameScrollRect>();
            GameItemParent = scroll.transform.Find("Viewport/Content/Gird/Template");
            bottomGirdTemplate = transform.Find("BottemItems/Grid/Template");
            rectScrollContent = scroll.transform.Find("Viewport/Content").transform as RectTransform;
            title = transform.Find("Bks/Title").GetComponent<Image>();
            downSpeedText = transform.Find("BottemItems/Text").GetComponent<Text>();
            glassPanel = GetComponent<FrostedGlassPanel>();
        }


        private void OnEnable()
        {
            LoadGameInfoList();
            int num = GameInfoList.Count;
            // Four games per page, rounded up: 9 games give 9 / 4 + 1 = 3 pages, 8 give 2, and 0
            // give 0.
            totalPages = num % 4 == 0 ? num / 4 : num / 4 + 1;
            scroll.pageChangeValue = 250;//滑动的值
            // The page step matches the 1760 per-page width that ShowInfo uses when it sizes the
            // content.
            scroll.pageStep = 1760;//一页滑动的值
            // Moves the content back to the first page each time the panel is enabled.
            rectScrollContent.localPosition = Vector2.zero; //容器的重心点
            ShowInfo();
        }
        public void ShowInfo()
        {
            // An empty list is only logged; the method still sets the title and clears the old
            // slots.
            if (GameInfoList.Count <= 0)
            {
                Debug.Log("游戏列表中没有游戏！");
            }
            // SelectedGameType picks the title sprite; any unlisted kind falls back to the same
            // sprite as kind 1.
            switch (HNSingleton<GameInfoModule>.Instance.SelectedGameType)
            {
                // 捕鱼
                case 1:
                    title.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Game_title_buyu", "hall/gameiconbase");
                    break;
                // 电玩
                case 2:
                    title.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Game_titile_dianwan", "hall/gameiconbase");
                    break;
                // 棋牌
                case 3:
                    title.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Game_title_qipai", "hall/gameiconbase");
                    break;
                // 街机
                case 4:
                    title.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Game_title_jieji", "hall/gameiconbase");
                    break;
                default:
                    title.sprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Game_title_buyu", "hall/gameiconbase");
                    break;
            }

            // Walks backwards so that destroying a child does not shift the indices still to
            // visit, and stops before index 0, so the first child under the grid is left in place.
            for (int i = GameItemParent.parent.childCount - 1; i > 0; i--)
            {
                GameItemParent.parent.GetChild(i).gameObject.SetActive(false);
                Destroy(GameItemParent.parent.GetChild(i).gameObject);
            }

            // Width is 1800 for the first page plus 1760 for each further page: 3 pages give 1800
            // + 3520 = 5320.
            rectScrollContent.sizeDelta = new Vector2(1800 + 1760 * (totalPages - 1), 0);//整体的坐标系 初始滑动框大小 1800  ， 每页1760
            scroll.TotalPages = totalPages;
            GridLayoutGroup gl = scroll.GetComponentInChildren<GridLayoutGroup>();
            for (int i = 0; i < GameInfoList.Count; i++)
            {
                GameInfo info = GameInfoList[i];

                int nameId = (int)info.GameStruct.NameID;  //获得道nameid
                string GameItemstr = "GameItem" + nameId;

                // The icon prefab is chosen by the game's name id, so every game needs a matching
                // GameItem<id> resource.
                GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/GameIconItem/" + GameItemstr);
                GameObject go = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(prefab.transform).gameObject;

                // Each game gets a fresh copy of the template as its slot, and the pooled icon is
                // placed inside it.
                GameObject go1 = GameObject.Instantiate(GameItemParent.gameObject) as GameObject;

                go1.transform.SetParent(GameItemParent.parent);
                go1.transform.localPosition = new Vector3(0, 0, 0);
                go1.transform.localScale = Vector3.one;
                go1.gameObject.SetActive(true);
                go.transform.SetParent(go1.transform);
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = Vector3.one;
                UtilsTool.SetLayer(go.transform, LayerMask.NameToLayer("HallGameList"));

                // An icon without a NewGameUIItem gets one added, so that every slot can be
                // clicked and matched by ShowSelectGame.
                NewGameUIItem item = go.GetComponent<NewGameUIItem>();
                if (item == null)
                {
                    item = go.AddComponent<NewGameUIItem>();
                }
                item.GameInfo = info;
                item.nameId = (int)info.GameStruct.NameID;
                item.UIGameManager = this;
                item.SetIsEntering = false;
            }
            // Up to three games are centred; more are left-aligned from a fixed offset, so that
            // further pages extend to the right.
            if (gl != null && GameInfoList.Count <= 3)
            {
                gl.childAlignment = TextAnchor.MiddleCenter;
                gl.transform.localPosition = new Vector3(855, -358f);
            }
            else if (gl != null)
            {
                gl.childAlignment = TextAnchor.MiddleLeft;
                gl.transform.localPosition = new Vector3(194, -358f);
            }
        }

        private void LoadGameInfoList()
        {
            // Counts only the games that are kept, so SortIndex is dense in module order before
            // the install sort.
            int i = 0;
            GameInfoList.Clear();
            for (int j = 0; j < HNSingleton<GameInfoModule>.Instance.GameNameCount; j++)
            {
                INameInfo Game = HNSingleton<GameInfoModule>.Instance.GetGameNameByPostion(j);
                int gameNameId = (int)Game.NameID;
                // Skips games whose kind differs from the kind selected in GameInfoModule.
                if (Game.KindID != HNSingleton<GameInfoModule>.Instance.SelectedGameType)
                {
                    continue;
                }
                //获得资源清单路径
                string assetbundlePath = AssetBundleStr.GetGameIconBundle(gameNameId);
                if (HNSingleton<GameManager>.Instance.Avaiable((int)Game.NameID))
                {
                    GameInfo gameInfo = new GameInfo();
                    gameInfo.SortIndex = i++;
                    gameInfo.GameStruct = Game;
                    GameInfoList.Add(gameInfo);
                }
                else
                    HNLogger.Log("gameid " + Game.NameID + " is unvalide");

            }
            // The key is false for installed games, and false sorts before true. OrderBy is
            // stable, so each group keeps its module order.
            GameInfoList = GameInfoList.OrderBy(o => !HNSingleton<ClientPlat.GameListAdapter>.Instance.IsInstalledGame((int)o.GameStruct.NameID)).ToList();//按已安装游戏优先展示
        }

        /// <summary>
        /// Only rebuilds GameInfoList; totalPages and the shown slots stay as they are until
        /// OnEnable or ShowInfo runs again.
        /// </summary>
        public void ReLoadAllGame()
        {
            LoadGameInfoList();
        }

        public void ShowDownSpeed(string value, bool isShow = true)
        {
            // An empty value hides the text whatever isShow says.
            if (string.IsNullOrEmpty(value))
            {
                downSpeedText.gameObject.SetActive(false);
                return;
            }

            if (isShow)
            {
                downSpeedText.gameObject.SetActive(true);
                downSpeedText.text = "下载速度: " + value;
            }
            else
            {
                downSpeedText.gameObject.SetActive(false);
            }
        }

        public void ReturnGameTypeList()
        {
            if (isDowning)
            {
                PopMessageView.Instance.ShowPopMessage("游戏正在下载中，请耐心等待", 1f);
                return;
            }
            gameObject.SetActive(false);
            HallUIControl.Instance.ShowGameTypeList();
        }

        public void ShowSelectGame()
        {
            if (RoomSocket.Instance.SelectedRoom == null)
            {
                return;
            }
            GameInfo gameinfo = null;
            // With duplicate name ids, the last matching entry is the one kept.
            for (int i = 0; i < GameInfoList.Count; ++i)
            {
                if (RoomSocket.Instance.SelectedRoom.NameID == GameInfoList[i].GameStruct.NameID)
                {
                    gameinfo = GameInfoList[i];
                }
            }
            if (gameinfo == null)
            {
                return;
            }
            // Clicks every slot whose icon carries the selected game's name id; slots without a
            // NewGameUIItem are skipped.
            foreach (Transform gtran in GameItemParent.parent)
            {
                if (gtran.GetComponentInChildren<NewGameUIItem>() == null)
                {
                    continue;
                }
                NewGameUIItem newGameItem = gtran.GetComponentInChildren<NewGameUIItem>();
                string gameItemStr = newGameItem.name;
                // The match compares the item's name id with the selected game's id exactly.
                if (newGameItem.nameId == (int)gameinfo.GameStruct.NameID)
                {
                    newGameItem.OnBtnClick();
                }
            }
        }
    }
}
