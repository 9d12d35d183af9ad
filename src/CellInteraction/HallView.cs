using UnityEngine;
using UnityEngine.UI;
namespace CellInteraction
{
    /// <summary>
    /// N多按钮的界面
    /// </summary>
    public class HallView : UIPageBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        public HallView()
            : base()
        {
        }
    
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
        }
    
    }
}
