using UnityEngine;

namespace HallUI
{
    /// <summary>
    /// 大厅物品 (a reward or goods entry shown in popups): item id, icon, name and amount.
    /// </summary>
    public class HallItem
    {
        public int ItemId;

        public int IconId;

        public string ItemName;

        public int Count;

        public Sprite GetSprite()
        {
            return IconIDConfig.GetSpriteById(IconId);
        }
    }
}
