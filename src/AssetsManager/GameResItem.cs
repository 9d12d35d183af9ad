using System;

namespace AssetsManager
{
    /// <summary>
    /// 游戏资源包
    /// One resource bundle of a game, &lt;GameRes AssetBundleName="games/11100200/res0" ... /&gt;.
    /// </summary>
    [Serializable]
    public class GameResItem : VersionItem
    {
        public GameResItem()
        {
        }

        public GameResItem(string bundleName, double version) : base(bundleName, version)
        {
        }
    }
}
