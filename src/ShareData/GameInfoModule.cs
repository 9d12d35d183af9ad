namespace ShareData
{
    using System.Collections.Generic;
    using Common;
    using Tools;

    /// <summary>
    /// 游戏信息模块: the game kinds and game names the platform sent, in arrival order, and the kind
    /// the player picked.
    /// </summary>
    public class GameInfoModule : HNSingleton<GameInfoModule>, IDestroy
    {
        public List<IKindInfo> gameTypes = new List<IKindInfo>();

        private List<INameInfo> gameNames = new List<INameInfo>();

        public int SelectedGameType;

        public int GameNameCount { get { return gameNames.Count; } }

        /// <summary>
        /// A kind already held (same KindID) is replaced.
        /// </summary>
        public void AddGameKind(IKindInfo kind)
        {
            if (kind == null)
            {
                return;
            }
            int index = gameTypes.FindIndex(k => k.KindID == kind.KindID);
            if (index != -1)
            {
                gameTypes[index] = kind;
                return;
            }
            gameTypes.Add(kind);
        }

        /// <summary>
        /// A game already held (same NameID) is replaced.
        /// </summary>
        public void AddGameName(INameInfo name)
        {
            if (name == null)
            {
                return;
            }
            int index = gameNames.FindIndex(n => n.NameID == name.NameID);
            if (index != -1)
            {
                gameNames[index] = name;
                return;
            }
            gameNames.Add(name);
        }

        /// <summary>
        /// Null when no game has this NameID.
        /// </summary>
        public INameInfo FindGameNameByNameID(uint nameID)
        {
            return gameNames.Find(n => n.NameID == nameID);
        }

        /// <summary>
        /// Null for an index out of range.
        /// </summary>
        public INameInfo GetGameNameByPostion(int index)
        {
            if (index < 0 || index >= gameNames.Count)
            {
                return null;
            }
            return gameNames[index];
        }

        public void DestroySelf()
        {
            gameTypes.Clear();
            gameNames.Clear();
        }
    }
}
