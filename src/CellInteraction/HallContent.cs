/*
 * Sets up the hall screen as a Normal page with DoNothing mode, no collider, and a Resources
 * prefab path.
 */
namespace CellInteraction
{
    
    /// <summary>
    /// 大厅内容
    /// </summary>
    public class HallContent : ContentBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        public HallContent()
            : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
        {
            this.uiPath = "UIPrefabs/HallUI";
        }
    }
}
