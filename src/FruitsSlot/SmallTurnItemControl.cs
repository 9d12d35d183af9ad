using UnityEngine;

namespace FruitsSlot
{
    /// <summary>
    /// One placeholder face on the centre reels; SmallTurnControl starts it with canMove and
    /// turnNum and stops it with StopMoveing.
    /// </summary>
    public class SmallTurnItemControl : MonoBehaviour
    {
        /// <summary>
        /// 能否移动的标志
        /// </summary>
        public bool canMove;
        /// <summary>
        /// 已经移动的次数
        /// </summary>
        public int turnNum;

        /// <summary>
        /// 停止动画效果
        /// </summary>
        public void StopMoveing()
        {
            canMove = false;
            turnNum = 0;
        }
    }
}
