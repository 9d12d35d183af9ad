/*
 * Holds one process-wide adapter that stores the socket service chosen for a game. Per game ID, it
 * also checks whether every asset bundle of that game is on disk and whether any of them is not
 * yet available locally.
 */
using System.Collections.Generic;
using Tools;

namespace ClientPlat
{
	public class GameListAdapter : HNSingleton<GameListAdapter>
	{
		public static bool isWithHall = true;

		private GameAdapter.ISocketSevice SelectSocket;

		private GameListAdapter()
		{
		}

		public void SetSocketSevice(GameAdapter.ISocketSevice SelectSocket)
		{
			this.SelectSocket = SelectSocket;
		}

		public void ClearSocketSevice()
		{
			SelectSocket = null;
		}

		public GameAdapter.ISocketSevice GetSocketSevice()
		{
			return SelectSocket;
		}

		public bool IsInstalledGame(int NameID)
		{
			List<string> gameResourceBundles = AssetBundleStr.GetGameResourceBundles(NameID);
			// Returns false at the first missing bundle, so a game whose bundle list is empty
			// counts as installed.
			for (int i = 0; i < gameResourceBundles.Count; i++)
			{
				string abName = gameResourceBundles[i];
				if (!AssetsManager.AssetDown.Instance.LocalBundleIsExit(abName))
				{
					return false;
				}
			}
			return true;
		}

		public bool isUpdateGameAvailable(int NameID)
		{
			List<string> gameResourceBundles = AssetBundleStr.GetGameResourceBundles(NameID);
			// This check has the opposite sense: it is true as soon as one bundle fails
			// LocalBundleAvaible, so an empty bundle list reports no update.
			for (int i = 0; i < gameResourceBundles.Count; i++)
			{
				string abName = gameResourceBundles[i];
				if (!AssetsManager.AssetDown.Instance.LocalBundleAvaible(abName))
				{
					return true;
				}
			}
			return false;
		}
	}
}
