/*
 * Exposes the game selection kept in the local version record held by AssetManager. While that
 * record is not loaded, every query answers with an empty list or false, and ResetSelect does
 * nothing, so callers need no null check of their own.
 */
using System.Collections.Generic;
using Tools;

namespace AssetsManager
{
    /// <summary>
    /// 子游戏选择管理
    /// Which games are selected (installed), as kept in the local AppVersion record.
    /// </summary>
    public class GameManager : HNSingleton<GameManager>
    {
        VersionManager Local
        {
            get { return AssetManager.Instance.LocalVersion; }
        }

        public List<int> SelectedGames
        {
            get
            {
                if (Local == null)
                {
                    // A new list is built on each call here, so changes a caller makes to it reach
                    // nothing.
                    return new List<int>();
                }
                return Local.SelectedGames;
            }
        }

        public bool Avaiable(int nameId)
        {
            return Local != null && Local.Avaiable(nameId);
        }

        public bool IsFinishedGame(int nameId)
        {
            return Local != null && Local.IsFinishedGame(nameId);
        }

        public List<int> GetAllGames()
        {
            if (Local == null)
            {
                return new List<int>();
            }
            return Local.GetAllGames();
        }

        /// <summary>
        /// With no local record loaded, the new selection is dropped without notice.
        /// </summary>
        public void ResetSelect(List<int> available)
        {
            if (Local != null)
            {
                Local.ResetSelect(available);
            }
        }
    }
}
