/*
 * Fills four fixed slots in the hall's game-type list with item prefabs and turns a click on an
 * item into a selected game type. Awake stores the component in the static Instance and takes the
 * first four children of ItemPositions as slots. For each of the first four entries of
 * GameInfoModule's gameTypes, it instantiates the prefab named after that entry's KindID. OnEnable
 * and OnDisable attach and clear the click, press and release handlers on each slot's listener. A
 * click stores the KindID parsed from the item's name and asks HallUIControl to show the new game
 * UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ShareData;
using ClientPlat;
using ShareData;
using UnityEngine.UI;

namespace HallUI
{
    public class GameTypeList : MonoBehaviour
    {
        public static GameTypeList Instance = null;
        public Transform[] positions;
        private void Awake()
        {
            Instance = this;
            FindChild();
            InitGameTypeListUI();
        }

        void OnEnable()
        {
            // Awake runs before this first OnEnable and has already added handlers; removing each
            // handler before adding it keeps a single copy across repeated enables.
            for (int i = 0; i < 4; ++i)
            {
                GameObject buttonType = positions[i].gameObject;
                // GetComponentInChildren searches the slot and everything under it, including the
                // item instantiated in Awake.
                EventTriggerListener type = buttonType.transform.GetComponentInChildren<EventTriggerListener>();
                if (type == null)
                {
                    type = buttonType.transform.gameObject.AddComponent<EventTriggerListener>();
                }
                type.onClick -= OnItemClick;
                type.onClick += OnItemClick;
                type.onDown -= HallUIControl.ButtonAnimeEnter;
                type.onDown += HallUIControl.ButtonAnimeEnter;
                type.onUp -= HallUIControl.ButtonAnimeExit;
                type.onUp += HallUIControl.ButtonAnimeExit;
            }
        }
        void OnDisable()
        {
            for (int i = 0; i < 4; ++i)
            {
                GameObject buttonType = positions[i].gameObject;
                EventTriggerListener type = buttonType.transform.GetComponentInChildren<EventTriggerListener>();
                if (type != null)
                {
                    // Clear drops the listener's handlers, and OnEnable adds them back the next
                    // time the list is shown.
                    type.Clear();
                }
            }
        }
        void FindChild()
        {
            positions = new Transform[4];
            //获取位置信息
            for (int i = 0; i < 4; ++i)
            {
                // The slot container needs at least four children, or GetChild throws.
                positions[i] = transform.Find("Scroll View/Viewport/Content/ItemPositions").GetChild(i);
            }
        }

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// 初始化游戏列表UI
        /// </summary>
        void InitGameTypeListUI()
        {
            if (GameInfoModule.Instance == null)
            {
                Debug.LogError("GameTypeList 为空 无法进行初始化");
            }
            for (int i = 0; i < 4; ++i)
            {
                // Prefab names follow GameTypeItem_ plus the KindID, and OnItemClick parses the
                // KindID back out of the clone's name, so the two formats must match.
                GameObject tempObj = ResourceCacheManager.Instance.GetGameObject("GameTypeItem_" + GameInfoModule.Instance.gameTypes[i].KindID, "hall/roombase");
                GameObject go = GameObject.Instantiate(tempObj) as GameObject;
                go.transform.SetParent(positions[i]);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);


                EventTriggerListener listener = go.transform.GetComponentInChildren<EventTriggerListener>();
                if (listener == null)
                {
                    listener = go.transform.gameObject.AddComponent<EventTriggerListener>();
                }
                // The click handler is added only when none is attached, while the press and
                // release handlers are added every time; the remove-then-add in OnEnable leaves
                // one copy of each.
                if (listener.onClick == null)
                {
                    listener.onClick += OnItemClick;
                }

                listener.onDown += HallUIControl.ButtonAnimeEnter;
                listener.onUp += HallUIControl.ButtonAnimeExit;
            }
        }
        private void OnItemClick(GameObject go)
        {
            // For an item made from GameTypeItem_12, the name GameTypeItem_12(Clone) becomes
            // GameTypeItem_12 and splits into GameTypeItem and 12, so SelectedGameType becomes 12.
            // A name with no underscore is ignored, and a non-numeric second part makes int.Parse
            // throw.
            string skindstr = go.transform.name.Replace("(Clone)", string.Empty);
            string[] strs = skindstr.Split('_');
            if (strs.Length > 1)
            {
                GameInfoModule.Instance.SelectedGameType = int.Parse(strs[1]);
                if (HallUIControl.Instance)
                {
                    HallUIControl.Instance.ShowNewGameUI();
                }
            }
        }
    }
}
