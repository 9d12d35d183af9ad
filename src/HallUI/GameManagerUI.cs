/*
 * A window that lists every game from GameManager as pooled GameItemUI rows, where the player
 * picks the selected games and downloads missing ones. Applying stores the selected IDs in
 * GameManager, reloads the hall game list, updates auto-download priority, and loads any uncached
 * icon bundles before closing. The window also runs the rows' download queue: DowningList keeps
 * queued rows, and a new download starts only while fewer than DownCountLimit of them are active.
 * Enabling sets HallUIControl's OnPropWindow, and disabling clears it, despawns the rows and
 * destroys the loader.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Tools;
using ShareData;
using ClientPlat;
using AssetsManager;

namespace HallUI
{
    public class GameManagerUI : MonoBehaviour
    {
        /// <summary>
        /// With a limit of 1, downloads run one at a time: IsNextDown is true only when no queued
        /// row is still downloading.
        /// </summary>
        const int DownCountLimit = 1;
        Button ApplyButton;
        Button CloseButton;
        Transform Content;
        Transform prefab;
        RectTransform bg;
        AssetMultiLoading multiLoading;

        /// <summary>
        /// Rows currently shown, rebuilt on every enable; their isSelect values make up the
        /// selection.
        /// </summary>
        List<GameItemUI> GameList = new List<GameItemUI>();
        List<GameItemUI> DowningList = new List<GameItemUI>();

        List<string> GameIconAssets = new List<string>();

        void Awake()
        {
            // Instantiated once as the template the pool spawns rows from.
            prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/GameItemUI").transform;
            FindChild();
            multiLoading = new AssetMultiLoading();
        }

        void OnEnable()
        {
            bg.DOScale(Vector3.one, 0.5f);
            ShowGameList();
            if (HallUIControl.Instance!=null)
            {
                HallUIControl.Instance.OnPropWindow=true;
            }
        }

        void FindChild()
        {
            bg = transform.Find("bg").GetComponent<RectTransform>();
            Content = bg.Find("GameListPanel/Scroll View/Viewport/Content");
            ApplyButton = bg.Find("SureButton").GetComponent<Button>();
            ApplyButton.onClick.AddListener(ApplyChange);
            CloseButton = bg.Find("CancleButton").GetComponent<Button>();
            CloseButton.onClick.AddListener(CloseWindow);
        }

        public void OnDisable()
        {
            if (HallUIControl.Instance != null)
            {
                HallUIControl.Instance.OnPropWindow = false;
            }
            // Rows go back to the pool and GameList is cleared, so the next enable builds a fresh
            // set of rows.
            if (HNBehaviourSingleton<HNGamePoolManager>.Instance!=null)
            {
                for (int i = 0; i <GameList.Count; i++)
                {
                    Transform GameItem =GameList[i].transform;
                    // Rows are handed back to the pool; CreatGameItem reuses the GameItemUI that a
                    // reused row already carries.
                    HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Despawn(GameItem);
                        }
            }

            GameList.Clear();
            // The loader is destroyed on every disable; LoadGameIconAsset calls Init on it before
            // each new load.
            multiLoading.DestroySelf();
        }

        void ShowGameList()
        {
            List<int> AllGames = HNSingleton<GameManager>.Instance.GetAllGames();
            for (int i = 0; i < AllGames.Count; i++)
            {
                int NameId=AllGames[i];
                 CreatGameItem(NameId);
            }
        }
        
        /// <summary>
        /// True while any row is queued or downloading, because isDowning is set in both states.
        /// </summary>
        public bool IsDowning
        {
            get
            {
                for (int i = 0; i < GameList.Count; i++)
                {
                    GameItemUI item = GameList[i];
                    if (item.isDowning)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        void CreatGameItem(int NameId)
        {
            INameInfo item= HNSingleton<GameInfoModule>.Instance.FindGameNameByNameID((uint)NameId);
            // Unknown name IDs are skipped, so they get no row and cannot be selected.
            if (item == null)
            {
                return ;
            }
            Transform GameItem = HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(prefab, Content);
            UtilsTool.ResetTransform(GameItem.transform);
            GameItemUI comp = GameItem.gameObject.GetComponent<GameItemUI>();
            // A pooled row may already carry the component; it is added only on first use of that
            // object.
            if (comp == null) comp = GameItem.gameObject.AddComponent<GameItemUI>();
            comp.SetGame(item,this);
            GameList.Add(comp);
        }

        public bool CheckSelect()
        {
            // Called by a row after it changed its own isSelect, so the count already includes
            // that change.
            List<int> selectGameList = GetSelectedGames();
            if (selectGameList.Count > 0)
            {
                return true;
            }

            PopMessageView.Instance.ShowPopMessage("至少需要选择一款游戏,请重新选择");
            return false;
        }

        void ApplyChange()
        {
            List<int> selectGameList = GetSelectedGames();
            // GameManager stores the selection before the hall list reloads and download priority
            // is updated, since both read it.
            HNSingleton<GameManager>.Instance.ResetSelect(selectGameList);
            HallUIControl.Instance.Gamelist.ReLoadAllGame();
            AssetsManager.AssetAutoDown.Instance.UpdateDownPriority();
            LoadGameIconAsset();
        }

        void LoadGameIconAsset()
        {

            // Only uncached icon bundles are loaded. For example, with three selected games and
            // two cached bundles, one bundle is loaded. With none left, the window closes at once
            // through LoadGameIconAssetOver.
            GameIconAssets.Clear();
            for (int i = 0; i < HNSingleton<GameManager>.Instance.SelectedGames.Count; i++)
            {
                int nameId =HNSingleton<GameManager>.Instance.SelectedGames[i];
                string bundleName= AssetBundleStr.GetGameIconBundle(nameId);

                if (AssetsManager.AssetManager.Instance.AssetIsCached(bundleName))
                {
                    continue;
                }
                GameIconAssets.Add(bundleName);
            }
            if (GameIconAssets.Count > 0)
            {
                TextTipView.Instance.ShowTip("正在加载资源,请稍后...",10);
                multiLoading.Init();
                multiLoading.LoadAsset(GameIconAssets,LoadGameIconAssetOver,null,LoadGameIconError);
            }
            else
            {
                HNLogger.Log("没有添加新的游戏","GameManagerUI","ApplyChange");
                LoadGameIconAssetOver();
            }
        }

        void LoadGameIconError(string errorIcon)
        {
            // The failed bundle is dropped from the list, and the message box offers either
            // quitting the game or continuing with the next asset through LoadNextAsset.
            GameIconAssets.Remove(errorIcon);
            int nameId = AssetBundleStr.GetNameID(errorIcon);
            INameInfo nameInfo = HNSingleton<GameInfoModule>.Instance.FindGameNameByNameID((uint)nameId);

            TextTipView.Instance.Hide();
            MessageBox.Show(string.Format("加载{0}资源异常,是否继续游戏",errorIcon),UIQuitGameControl.Instance.QuitGame,multiLoading.LoadNextAsset,false);
        }

        void LoadGameIconAssetOver()
        {
            TextTipView.Instance.Hide();
            // The hall list is reloaded and redrawn again only when the run state is the game
            // list.
            if (UIQuitGameControl.RunState == GameRunState.InGameList)
            {
                HallUIControl.Instance.Gamelist.ReLoadAllGame();
                HallUIControl.Instance.Gamelist.ShowInfo();
            }
            CloseWindow();
        }

        List<int> GetSelectedGames()
        {
            List<int> selectGameList = new List<int>();
            for (int i = 0; i < GameList.Count; i++)
            {
                GameItemUI Comp = GameList[i];
                if (Comp.isSelect)
                {
                    selectGameList.Add((int)Comp.Game.NameID);
                }
            }
            return selectGameList;
        }
        void CloseWindow()
        {
            // Scales to zero over 0.5 seconds, then Hide deactivates the object, which runs
            // OnDisable cleanup.
            bg.DOScale(Vector3.zero, 0.5f).OnComplete(Hide);
        }

        void Hide()
        {
            gameObject.SetActive(false);
        }

        public void DownGameOver(GameItemUI item)
        {
            // Removing the finished row before the check keeps it out of the active count.
            DowningList.Remove(item);
            CheckNextDown();
        }

        public void CheckNextDown()
        {
            if (IsNextDown)
            {
                NextDown();
            }
        }

        bool IsNextDown
        {
            get
            {
                // An empty queue returns false, so NextDown is not reached.
                if(DowningList.Count<1)
                {
                    return false;
                }
                int downingCount = 0;
                for (int i = 0; i < DowningList.Count; i++)
                {
                    GameItemUI item = DowningList[i];
                    if (item.isDowningAsset)
                    {
                        downingCount++;
                    }
                }
                HNLogger.Log("downingCount:" + downingCount, "GameManagerUI", "IsNextDown");
                return downingCount < DownCountLimit;
            }
        }

        void NextDown()
        {
            for (int i = 0; i < DowningList.Count; i++)
            {
                GameItemUI item = DowningList[i];
                // Starts the first row in insertion order that is queued but not yet running, and
                // starts only one.
                if (item.isDowning && item.isWaiting)
                {
                    item.StartDown();
                    return;
                }
            }
        }

        public void AddToDownList(GameItemUI item)
        {
            // Contains stops a row from being queued twice; CheckNextDown still runs either way.
            if(!DowningList.Contains(item))
            DowningList.Add(item);
            CheckNextDown();
        }




        public void OnDestroy()
        {
            if (multiLoading!=null)
            {
                multiLoading.DestroySelf();
                multiLoading = null;
            }
        }
    }
}
