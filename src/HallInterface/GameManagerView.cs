/*
 * Lets the player delete downloaded game bundles. Each enable rebuilds one row for each game that
 * is available and has its bundle on disk, and a row's button asks for confirmation before
 * deleting the bundle file. A delete sets hasChange. Closing with changes asks RoomContent for a
 * fresh game list and leaves the page open until the list-finished event hides it; closing without
 * changes just hides it.
 */
using CellInteraction;
using UnityEngine;
using UnityEngine.UI;
using RoomInterface;
using Content;
using System.IO;
using AssetsManager;

namespace HallInterface
{
    public class GameManagerView : UIPageBase
    {
        private Transform Template;
        private Button BtnCancel;
        /// <summary>
        /// Set by a delete and reset on each enable; it decides whether Close refreshes the game
        /// list or just hides.
        /// </summary>
        private bool hasChange;

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            Template = this.Bind<Transform>("MiddlePanel/RankWealthList/Mask/Content/RankItem");
            BtnCancel = this.Bind<Button>("ButtonBack");
        }

        protected override void EventBind()
        {
            base.EventBind();
            BtnCancel.onClick.AddListener(Close);
            // When the list-finished event arrives, the page removes its tip and hides, which
            // completes a Close that had changes.
            AddListenEvent(HallEvent.HNHallEventID.Hall_RequestGameListFinished_Event, RefreshGameInfoEvent, false);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            BtnCancel.onClick.RemoveAllListeners();
            RemoveListenEvent(HallEvent.HNHallEventID.Hall_RequestGameListFinished_Event, RefreshGameInfoEvent, false);
        }

        private void RefreshGameInfoEvent(EventHandleModel.IEvent evt)
        {
            HideTextTip();
            Hide();
        }

        private void Close()
        {
            if (hasChange)
            {
                var content = GameController.Instance.GetContent<RoomContent>();
                content.RequestGameInfoList();
                ShowTextTip("正在刷新游戏列表");
            }
            else
            {
                Hide();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            hasChange = false;
            var content = GameController.Instance.GetContent<RoomContent>();
            var list = content.gameInfoList;
            int itemCount = Template.parent.childCount;
            // Walks the children from last to first, hiding each one and destroying all but the
            // template, which stays hidden as the source for new rows.
            for (int i = itemCount - 1; i >= 0; i--)
            {
                Template.parent.GetChild(i).gameObject.SetActive(false);
                if (Template.parent.GetChild(i) != Template)
                    Destroy(Template.parent.GetChild(i).gameObject);
            }
            foreach (var info in list)
            {
                string key = AssetBundleStr.GetGameResourceBundle(info.gameId, 0);
                if (Avaiable(info.gameId) && AssetsManager.AssetManager.Instance.CheckLocalAssetExits(key))
                {
                    // Each row is a copy of the template under the same parent, with its scale
                    // reset and the game's icon and name set.
                    var temp = GameObject.Instantiate(Template.gameObject);
                    temp.transform.SetParent(Template.parent);
                    temp.transform.localScale = Vector3.one;
                    temp.SetActive(true);
                    temp.transform.FindChild("Image").GetComponent<Image>().sprite = Utils.GetResourceByPath<Sprite>("Sprites/GameIcon/" + info.gameId);
                    temp.transform.FindChild("Text").GetComponent<Text>().text = info.gameName;
                    var btn = temp.transform.FindChild("Button").GetComponent<Button>();
                    btn.onClick.RemoveAllListeners();
                    // Name and id are copied in each iteration, so every button's closure keeps
                    // its own game.
                    string name = info.gameName;
                    int id = info.gameId;
                    btn.onClick.AddListener(() =>
                    {
                        ShowMessageBox("是否要删除" + name + "?"
                            , () => { DeleteGame(id, temp.transform); }, null);
                    });
                }
            }
        }

        private void DeleteGame(int gameId, Transform item)
        {
            string key = AssetBundleStr.GetGameResourceBundle(gameId, 0);
            string path = AssetsManager.AssetManager.Instance.GetAssetPath(key, true);
            // A missing file still counts as a change and removes the row. A delete that throws
            // shows a popup and leaves both the row and hasChange as they were.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch (System.Exception)
                {
                    this.ShowPop("文件被占用!无法进行删除操作!");
                    return;
                }
            }
            hasChange = true;
            Destroy(item.gameObject);
        }

        public bool Avaiable(int nameID)
        {
            return AssetManager.Instance.LocalVersion.Avaiable(nameID);
        }

    }
}
