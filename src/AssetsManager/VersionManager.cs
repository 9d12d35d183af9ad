/*
 * Keeps the version manifest for the app, the shared asset bundles and each game's bundles, and
 * writes it back to a local AppVersion.xml file. ParseXml fills the fields from XML text. Init
 * must then run before any lookups: it initializes every item and indexes the items by
 * AssetBundleName in VersionDic. Games live in two forms: GameList is the serialized form, and
 * MapGameList, keyed by NameId, is the working form. UpdateGameList copies between them. Changes
 * to versions, writing flags or selection rewrite the whole file through WriteVersionToLocal,
 * which holds one static lock.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

using Tools;

namespace AssetsManager
{

    // Assets元素版本
    [Serializable]
    [XmlRootAttribute("VersionManager")]
    public class VersionManager
	{
        #region
        /// <summary>
        /// ParseXml sets AppVersion and BundleVersion from the matching children of the
        /// VersionManager root. If a node is absent, the field keeps its previous value and only a
        /// log entry records it.
        /// </summary>
        [XmlElementAttribute]
		public Version AppVersion = null;

		[XmlElementAttribute]
		public Version BundleVersion = null;

		/// <summary>
		/// ParseXml replaces UpdateUrl with a new URLItem whether or not the UpdateUrl node exists.
		/// </summary>
		[XmlElementAttribute]
		public URLItem UpdateUrl = null;

		/// <summary>
		/// ParseXml always creates Config, AudioClip, Others, GameIconBasis and RoomBasis. Init
		/// initializes them and indexes them ahead of every other item, so they win any
		/// AssetBundleName clash.
		/// </summary>
		[XmlElementAttribute]
		public VersionItem Config = null;

		[XmlElementAttribute]
		public VersionItem AudioClip = null;

		[XmlElementAttribute]
		public VersionItem Others = null;

		[XmlElementAttribute]
		public VersionItem GameIconBasis = null;
		[XmlElementAttribute]
		public VersionItem RoomBasis = null;

		[XmlElementAttribute]
		public VersionItem Hotfix = null;

		/// <summary>
		/// ParseXml appends to this list without clearing it first. Init indexes these items after
		/// the five shared ones.
		/// </summary>
		public List<VersionItem> VersionItems = new List<VersionItem> ();

		public List<GameAssetItem> GameList = new List<GameAssetItem> ();

        /// <summary>
        /// This NameId-keyed view of GameList is kept out of the XML. UpdateGameList rebuilds it
        /// from GameList, or GameList from it.
        /// </summary>
        [XmlIgnoreAttribute]
		public Dictionary<int, GameAssetItem> MapGameList = new Dictionary<int, GameAssetItem>();

        /// <summary>
        /// Init builds this index by AssetBundleName, and AddNewGame extends it through
        /// GameAssetItem.AddToMap. All version and writing-flag lookups go through it.
        /// </summary>
        [XmlIgnoreAttribute]
		public Dictionary<string, VersionItem> VersionDic = new Dictionary<string, VersionItem>();
		/// <summary>
		/// UpdateAvailbeGames clears and refills both lists from IsSelected. The SelectedGames and
		/// UnSelectGames properties return these same instances, so callers see later refills.
		/// </summary>
		[XmlIgnoreAttribute]
		private List<int> AvaibleGames = new List<int>();
		[XmlIgnoreAttribute]
		private List<int> UnAvaibleGames = new List<int>();

        /// <summary>
        /// Init replaces this with the path returned by AssetManager.Instance.GetConfigPath, and
        /// WriteVersionToLocal writes there.
        /// </summary>
        [XmlIgnoreAttribute]
        private string LocalPath = "E:/VideoGameHall_android/AssetBundles/AppVersion.xml";
        #endregion
		

		/// <summary>
		/// When true, GameList is rebuilt from MapGameList before serialization. When false,
		/// MapGameList is rebuilt from GameList.
		/// </summary>
		private void UpdateGameList(bool bupdate){
			if (bupdate) {
				GameList.Clear ();
				foreach (KeyValuePair<int,GameAssetItem> game in MapGameList) {
					GameList.Add (game.Value);
				}
			} else {
				MapGameList.Clear ();
				for (int j = 0, c = GameList.Count; j < c; j++) {
					GameAssetItem oneGame = GameList [j];
					// The first entry for a NameId wins. For example, GameList NameIds [3, 5, 3]
					// give a map holding 3 (the first item) and 5, and the second 3 is dropped.
					if (!MapGameList.ContainsKey (oneGame.NameId)) {
						MapGameList.Add (oneGame.NameId, oneGame);
					}
				}
			}
		}


		/// <summary>
		/// Each GameList child becomes a GameAssetItem. The list is then mirrored into MapGameList
		/// and partitioned by selection, but VersionDic stays unchanged until Init runs.
		/// </summary>
		public void ParseXml(string xmlString)
		{

			XmlDocument doc = new XmlDocument ();
			doc.LoadXml (xmlString);

			XmlNode NodeAppVersion = doc.SelectSingleNode ("/VersionManager/AppVersion");
			if (NodeAppVersion != null) {
				AppVersion = new Version ();
				AppVersion.ParseXml (NodeAppVersion);
			} else {
				HNLogger.Log ("解析检测到AppVersion 节点不存在", "VersionManager", "ParseXml");
			}

			XmlNode NodeBundleVersion = doc.SelectSingleNode ("/VersionManager/BundleVersion");
			if (NodeBundleVersion != null) {
				BundleVersion = new Version ();
				BundleVersion.ParseXml (NodeBundleVersion);
			} else {
				HNLogger.Log ("解析检测到BundleVersion 节点不存在", "VersionManager", "ParseXml");
			}

			UpdateUrl = new URLItem ();
			XmlNode nodeUpdateUrl = doc.SelectSingleNode ("/VersionManager/UpdateUrl");
			UpdateUrl.ParseXml (nodeUpdateUrl);

			XmlNode nodeConfig= doc.SelectSingleNode("/VersionManager/Config");
			Config = new VersionItem ();
			if (nodeConfig == null) {
				string error = string.Format ("{0}节点不存在", "Config");
				HNLogger.Log (error, "VersionManager", "ParseXml");
			}
			Config.ParseXml (nodeConfig);

			XmlNode node= doc.SelectSingleNode("/VersionManager/AudioClip");
			if (node == null) {
				string error = string.Format ("{0}节点不存在", "AudioClip");
				HNLogger.Log (error, "VersionManager", "ParseXml");
			}
			AudioClip = new VersionItem ();
			AudioClip.ParseXml (node);

			XmlNode nodeOthers= doc.SelectSingleNode("/VersionManager/Others");
            if (nodeOthers == null) {
				string error = string.Format ("{0}节点不存在", "Others");
				HNLogger.Log (error, "VersionManager", "ParseXml");
			}
			Others = new VersionItem ();
			Others.ParseXml (nodeOthers);

			XmlNode nodeGameIcon= doc.SelectSingleNode("/VersionManager/GameIconBasis");
			if (nodeGameIcon == null) {
				string error = string.Format ("{0}节点不存在", "GameIconBasis");
				HNLogger.Log (error, "VersionManager", "ParseXml");
			}
			GameIconBasis = new VersionItem ();
			GameIconBasis.ParseXml (nodeGameIcon);
			
			XmlNode nodeRoom = doc.SelectSingleNode ("/VersionManager/RoomBasis");
			if (nodeRoom == null) {
				string error = string.Format ("{0}节点不存在", "RoomBasis");
				HNLogger.Log (error, "VersionManager", "ParseXml");
			}
			RoomBasis = new VersionItem ();
			RoomBasis.ParseXml (nodeRoom);

			XmlNode nodeVersionItems = doc.SelectSingleNode ("/VersionManager/VersionItems");
			if (nodeVersionItems == null) {
				string error = string.Format ("{0}节点不存在", "VersionItems");
				HNLogger.Log (error, "VersionManager", "ParseXml");
			}
			// This reads ChildNodes, so a missing VersionItems node is only logged above and is
			// then dereferenced here.
			foreach (XmlNode oneFile in nodeVersionItems.ChildNodes) {
				VersionItem file = new VersionItem ();
				file.ParseXml (oneFile);
				VersionItems.Add (file);
			}

			XmlNode gameList= doc.SelectSingleNode("/VersionManager/GameList");
            if (gameList == null)
            {
				string error = string.Format ("{0}节点不存在", "GameList");
				HNLogger.Log (error, "VersionManager", "ParseXml");
			}

			// GameList is cleared before refilling, unlike VersionItems, so a repeated parse does
			// not duplicate games.
			GameList.Clear ();
			foreach (XmlNode node1 in gameList.ChildNodes) {
				GameAssetItem item = new GameAssetItem ();
				item.ParseXml (node1);
				GameList.Add (item);
			}
			UpdateGameList (false);
			UpdateAvailbeGames ();
		}

		/// <summary>
		/// This requires the five shared items to be non-null, which ParseXml guarantees. It
		/// re-syncs MapGameList from GameList because a deserialized instance arrives with the map
		/// empty.
		/// </summary>
		public void Init(){
			List<VersionItem> allItem = new List<VersionItem>();
			//通用的资源
			Config.Init();
			allItem.Add(Config);
			AudioClip.Init();
			allItem.Add(AudioClip);
			Others.Init();
			allItem.Add(Others);
			GameIconBasis.Init();
			allItem.Add(GameIconBasis);
			RoomBasis.Init();
			allItem.Add(RoomBasis);
            if (VersionItems != null)
            {
                foreach (VersionItem vitem in VersionItems)
                {
                    allItem.Add(vitem);
                }
            }

            //各个游戏的资源
            UpdateGameList(false);
			// A game's GameIcon, Room, Desk and LoadingIcon are indexed only when they exist and
			// have a non-empty AssetBundleName. Every GameRes entry is added without that check.
			foreach (KeyValuePair<int,GameAssetItem> game in MapGameList) {
				GameAssetItem GameAI = game.Value;
				GameAI.Init ();
				if (GameAI.GameIcon != null&&!string.IsNullOrEmpty(GameAI.GameIcon.AssetBundleName)) {
					allItem.Add (GameAI.GameIcon);
				}
				if (GameAI.Room != null&&!string.IsNullOrEmpty(GameAI.Room.AssetBundleName)) {
					allItem.Add (GameAI.Room);
				}
				if (GameAI.Desk != null&&!string.IsNullOrEmpty(GameAI.Desk.AssetBundleName)) {
					allItem.Add (GameAI.Desk);
				}
				if (GameAI.LoadingIcon != null&&!string.IsNullOrEmpty(GameAI.LoadingIcon.AssetBundleName)) {
					allItem.Add (GameAI.LoadingIcon);
				}
				for (int index = 0; index < GameAI.GameRes.Count; index++) {
					GameResItem resItem = GameAI.GameRes [index];
					allItem.Add (resItem);
				}

			}

			// Null entries are skipped. A duplicate AssetBundleName keeps the earlier item and
			// logs an error, so the order in which items were collected decides which item wins.
			VersionDic.Clear ();
			for(int i = 0; i< allItem.Count; i++)
			{
				VersionItem vitem = allItem[i];
				if (vitem != null) {
					if (VersionDic.ContainsKey (vitem.AssetBundleName)) {
						Debug.LogError (vitem.AssetBundleName+":已经存在");
						continue;
					}
					VersionDic.Add (vitem.AssetBundleName, vitem);
				}
			}
			UpdateAvailbeGames ();
			// The path is set last, so a write triggered earlier goes to the previous path.
			LocalPath = AssetManager.Instance.GetConfigPath ("AppVersion.xml",true);
		}

		[XmlIgnoreAttribute]
		public List<String> AllBundleNames{
			get {
				List<String> allNames = new List<string> ();
				foreach (String name in VersionDic.Keys) {
					allNames.Add (name);
				}
				return allNames;
			}
		}

		/// <summary>
		/// Only GameRes names are returned, not the icon, room, desk or loading bundles. An unknown
		/// NameId gives an empty list.
		/// </summary>
		public List<String> GetAllGameBundleNames(int NameId){
			List<String> allNames = new List<string> ();
			if (MapGameList.ContainsKey (NameId)) {
				GameAssetItem GameAI = MapGameList [NameId];
				for (int index = 0; index < GameAI.GameRes.Count; index++) {
					GameResItem resItem = GameAI.GameRes [index];
					allNames.Add (resItem.AssetBundleName);
				}
				return allNames;
			} else {
				return allNames;
			}
		}

		/// <summary>
		/// An unknown bundle name returns 0 rather than throwing.
		/// </summary>
		public double GetBundleVersion(string AssetBundleName)
		{
			if (VersionDic.ContainsKey (AssetBundleName)) {
				return VersionDic [AssetBundleName].Version;
			} else {
				return 0;
			}
		}
		/// <summary>
		/// This lock is static, so all instances share it. C# locks are re-entrant, so setters that
		/// hold it can call WriteVersionToLocal, which takes it again.
		/// </summary>
		[XmlIgnoreAttribute]
		private static System.Object appVersionLock = new object ();
		public bool isWritingFinished(string AssetBundleName){
			lock (appVersionLock) {
				if (VersionDic.ContainsKey (AssetBundleName)) {
					return VersionDic [AssetBundleName].WritingFinished;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// An unknown bundle name changes nothing and writes nothing.
		/// </summary>
		public void SetWritingFinished(string AssetBundleName,bool isFinished){
			lock (appVersionLock) {
				if (VersionDic.ContainsKey (AssetBundleName)) {
					VersionDic [AssetBundleName].WritingFinished = isFinished;
					WriteVersionToLocal ();
				}
			}
		}
		
		/// <summary>
		/// For an unknown name, AssetBundleStr.GetNameID must map it to a game id other than -1.
		/// That game is then added, and its items must include this name, before the version and
		/// flag are set and the file is rewritten.
		/// </summary>
		public void SetBundleVersion(string AssetBundleName,double version,bool isWritingFinished = true)
		{
			lock (appVersionLock) {
				if (!VersionDic.ContainsKey (AssetBundleName)) {
					int nameId = AssetBundleStr.GetNameID (AssetBundleName);
					if(nameId!=-1){
						AddNewGame(nameId);
					}else{
						string error = string.Format ("添加新资源出现异常:AssetBundleName:{0}", AssetBundleName);
						HNLogger.Log (error, "VersionManager", "SetBundleVersion");
						return;
					}
					if (!VersionDic.ContainsKey (AssetBundleName)) {
						string error = string.Format ("添加新资源出现异常:AssetBundleName:{0}", AssetBundleName);
						HNLogger.Log (error, "VersionManager", "SetBundleVersion");
						return;
					}
				}
				// A name that AddNewGame did not put into VersionDic has been logged and left above.
				VersionDic [AssetBundleName].Version = version;
				VersionDic [AssetBundleName].WritingFinished = isWritingFinished;
				WriteVersionToLocal ();
			}
		}

		/// <summary>
		/// AddNewGame does nothing for a NameId that is already present. A new game is not counted
		/// in the selected or unselected lists until UpdateAvailbeGames next runs.
		/// </summary>
		public void AddNewGame(int NameID,bool IsSelected = true)
		{
			if (!MapGameList.ContainsKey (NameID)) {
				GameAssetItem item = new GameAssetItem (NameID, 1, true);
				MapGameList.Add (NameID, item);
				item.AddToMap (VersionDic);
			}
		}

		/// <summary>
		/// The lists are repartitioned and the file is rewritten even when NameId is unknown or the
		/// selection is unchanged.
		/// </summary>
		public void UpdateSelect(int NameId , bool isSelected)
		{
			if (MapGameList.ContainsKey (NameId)) {
				GameAssetItem item = MapGameList [NameId];
				if (item.IsSelected != isSelected) {
					item.IsSelected = isSelected;
				}
			}
			UpdateAvailbeGames ();
			WriteVersionToLocal ();
		}

		public bool Avaiable(int nameID){
			return AvaibleGames.Contains (nameID);
		}
		[XmlIgnoreAttribute]
		public List<int> SelectedGames{
			get{ 
				return AvaibleGames;
			}
		}

		/// <summary>
		/// The result is a new list with selected ids first, then unselected ones.
		/// </summary>
		public List<int> GetAllGames()
		{
			List<int> all = new List<int> ();
			all.AddRange(AvaibleGames);
			all.AddRange (UnAvaibleGames);
			return all;
		}
		[XmlIgnoreAttribute]
		public List<int> UnSelectGames{
			get{ 
				return UnAvaibleGames;
			}
		}

		public bool IsFinishedGame(int NameID){
			return true;
		}

		/// <summary>
		/// Each known game is selected exactly when its NameId is in Available, and ids with no
		/// game are ignored. For example, games {3, 5, 7} with Available [5, 9] leave only 5
		/// selected.
		/// </summary>
		public void ResetSelect(List<int> Available)
		{
			foreach (KeyValuePair<int,GameAssetItem> game in MapGameList) {
				GameAssetItem item = game.Value;
				int NameId = item.NameId;
				if (Available.Contains (NameId)) {
					item.IsSelected = true;
				} else {
					item.IsSelected = false;
				}
			}
			UpdateAvailbeGames ();
			WriteVersionToLocal ();
		}

		public void UpdateAvailbeGames()
		{
			AvaibleGames.Clear ();
			UnAvaibleGames.Clear ();
			foreach (KeyValuePair<int,GameAssetItem> game in MapGameList) {
				{
					GameAssetItem item = game.Value;
					if (item.IsSelected) {
						AvaibleGames.Add (item.NameId);
					} else {
						UnAvaibleGames.Add (item.NameId);
					}
				}
			}
		}


		/// <summary>
		/// The write rebuilds GameList from MapGameList, serializes this object, deletes the old
		/// file, and writes the XML with Unknown-typed entries removed. Any exception is logged by
		/// message only.
		/// </summary>
		public void WriteVersionToLocal(bool isAnsyc = false)
		{
			lock (appVersionLock) {
				//将游戏更新
				try{
					UpdateGameList (true);
				
					string newVerXmlStr = HNXmlHelper.SerializeToXmlStr (this, true);
					if (File.Exists (LocalPath)) {
						string fileError = string.Format ("删除已经存在文件：{0}", LocalPath);
						HNLogger.LogStr (fileError, LogType.Log);
						File.Delete (LocalPath);
					}

					// LocalPath must contain "/". Otherwise LastIndexOf returns -1, Substring
					// throws, and the catch below logs the exception.
					int lastDotIndex = LocalPath.LastIndexOf("/");
					string dirPath = LocalPath.Substring (0, lastDotIndex);
					string FileName = LocalPath.Substring (lastDotIndex + 1);
					if (!Directory.Exists (dirPath)) {
						Directory.CreateDirectory (dirPath);
					}

					XmlDocument xml = new XmlDocument ();
					xml.LoadXml (newVerXmlStr);
					XmlNodeList games = xml.SelectNodes ("VersionManager/GameList/GameAssetItem");
					List<XmlElement> RemoveList = new List<XmlElement> ();
					// Matches are gathered first and removed afterwards, because removing children
					// while enumerating ChildNodes would disturb the enumeration. GetAttribute
					// returns an empty string when Type is absent, so Equals never sees null.
					foreach (XmlElement game in games) {
						RemoveList.Clear ();
						foreach (XmlElement ele in game.ChildNodes) {
							if (ele.GetAttribute ("Type").Equals ("Unknown")) {
								RemoveList.Add (ele);
							}
						}
						if (RemoveList.Count > 0) {
							foreach (XmlElement remove in RemoveList) {
								game.RemoveChild (remove);
							}
						}
					}

					if (isAnsyc) {
						newVerXmlStr = xml.OuterXml;
						byte[] xmlBytes = Encoding.UTF8.GetBytes (newVerXmlStr);
						int xmlByteSize = xmlBytes.Length;
						// The file was deleted above, so OpenOrCreate starts a new file. The
						// stream is passed as the state object so writeDone can finish and close
						// it.
						FileStream file = new FileStream (LocalPath, FileMode.OpenOrCreate, FileAccess.Write);
						file.BeginWrite (xmlBytes, 0, xmlByteSize, writeDone, file);
					}else{
						xml.Save (LocalPath);
					}

					// Loom.DispatchToMainThread schedules the follow-up on Unity's main thread.
					Loom.DispatchToMainThread (SetNoBackupFlag, false, true);
				}catch(Exception e){
					string str = e.Message;
					HNLogger.Log (str, "VersionManager", "WriteVersionToLocal");
				}
			}
		}
        private void SetNoBackupFlag()
        {
        }
        /// <summary>
        /// AsyncState is the FileStream handed to BeginWrite. EndWrite completes the write, and the
        /// using block disposes the stream.
        /// </summary>
        private void writeDone(IAsyncResult asr)
		{
			using (Stream stream = (Stream)asr.AsyncState) {
				stream.EndWrite (asr);   
				stream.Close ();
				HNLogger.Log ("写入AppVersion文件完成！", "VersionManager", "writeDone");
			}
		}
	}
}
