/*
 * Describes one game's bundles in the version record. They come either from an XML element or, for
 * a game the file does not list, from bundle names built from the NameId. ParseXml does not call
 * Init, so after parsing a caller must run Init to set each item's AssetType from its bundle name.
 * The constructor for unlisted games calls Init itself. AddToMap then registers the named items in
 * a name-to-item map.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace AssetsManager
{
    /// <summary>
    /// 子游戏资源
    /// One game of AppVersion.xml: its icon, room, desk and loading-icon bundles and its
    /// resource bundles, e.g.
    /// &lt;GameAssetItem NameId="11100200" IsSelected="true"&gt;&lt;GameIcon .../&gt;&lt;GameRes .../&gt;&lt;/GameAssetItem&gt;.
    /// </summary>
    [Serializable]
    public class GameAssetItem
    {
        [XmlAttribute]
        public int NameId;

        /// <summary>
        /// 是否选中(已安装)
        /// </summary>
        [XmlAttribute]
        public bool IsSelected = true;

        public VersionItem GameIcon = null;
        public VersionItem Room = null;
        public VersionItem Desk = null;
        public VersionItem LoadingIcon = null;

        [XmlElement("GameRes")]
        public List<GameResItem> GameRes = new List<GameResItem>();

        public GameAssetItem()
        {
        }

        /// <summary>
        /// A game not listed in the file: its bundles are named after the NameId.
        /// </summary>
        public GameAssetItem(int nameId, double version, bool isSelected)
        {
            NameId = nameId;
            IsSelected = isSelected;
            // Example: nameId 11100200 gives games/11100200/gameicon, games/11100200/room,
            // games/11100200/desk, games/11100200/loadingicon and the single resource bundle
            // games/11100200/res0, all at the same version.
            GameIcon = new VersionItem(AssetBundleStr.GetGameIconBundle(nameId), version);
            Room = new VersionItem(AssetBundleStr.GetRoomBundle(nameId), version);
            Desk = new VersionItem(AssetBundleStr.GetDeskBundle(nameId), version);
            LoadingIcon = new VersionItem(AssetBundleStr.GetGameLoadingIconBundle(nameId), version);
            GameRes.Add(new GameResItem(AssetBundleStr.GetGameResourceBundle(nameId, 0), version));
            Init();
        }

        /// <summary>
        /// A node that is not an element leaves the item untouched. Missing or empty attributes
        /// keep their current values.
        /// </summary>
        public void ParseXml(XmlNode node)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                return;
            }
            string value = element.GetAttribute("NameId");
            if (!string.IsNullOrEmpty(value))
            {
                // XmlConvert throws FormatException on a value that is not an integer, so a
                // malformed NameId ends the parse before any child is read.
                NameId = XmlConvert.ToInt32(value);
            }
            value = element.GetAttribute("IsSelected");
            if (!string.IsNullOrEmpty(value))
            {
                IsSelected = XmlConvert.ToBoolean(value);
            }
            // GameRes is emptied before the children are read, so parsing twice does not duplicate
            // resource bundles. GameIcon, Room, Desk and LoadingIcon are replaced only when their
            // child element appears; otherwise they keep their previous value.
            GameRes.Clear();
            foreach (XmlNode child in element.ChildNodes)
            {
                switch (child.Name)
                {
                    case "GameIcon":
                        GameIcon = new VersionItem();
                        GameIcon.ParseXml(child);
                        break;
                    case "Room":
                        Room = new VersionItem();
                        Room.ParseXml(child);
                        break;
                    case "Desk":
                        Desk = new VersionItem();
                        Desk.ParseXml(child);
                        break;
                    case "LoadingIcon":
                        LoadingIcon = new VersionItem();
                        LoadingIcon.ParseXml(child);
                        break;
                    case "GameRes":
                        GameResItem res = new GameResItem();
                        res.ParseXml(child);
                        GameRes.Add(res);
                        break;
                }
            }
        }

        /// <summary>
        /// Recomputes each non-null item's Type from its bundle name; items without a name become
        /// Unknown.
        /// </summary>
        public void Init()
        {
            if (GameIcon != null) GameIcon.Init();
            if (Room != null) Room.Init();
            if (Desk != null) Desk.Init();
            if (LoadingIcon != null) LoadingIcon.Init();
            for (int i = 0; i < GameRes.Count; i++)
            {
                GameRes[i].Init();
            }
        }

        /// <summary>
        /// Adds the game's named bundles that the map does not hold yet.
        /// </summary>
        public void AddToMap(Dictionary<string, VersionItem> map)
        {
            // Null slots are collected too and filtered out below. When names repeat, the earlier
            // item in this order wins, and an entry already in the map is never replaced.
            List<VersionItem> items = new List<VersionItem>();
            items.Add(GameIcon);
            items.Add(Room);
            items.Add(Desk);
            items.Add(LoadingIcon);
            items.AddRange(GameRes.ToArray());
            for (int i = 0; i < items.Count; i++)
            {
                VersionItem item = items[i];
                if (item != null && !string.IsNullOrEmpty(item.AssetBundleName) && !map.ContainsKey(item.AssetBundleName))
                {
                    map.Add(item.AssetBundleName, item);
                }
            }
        }
    }
}
