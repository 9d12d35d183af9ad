/*
 * Shows one child of its transform by index and hides the rest. Awake stores the instance in a
 * static field for access from anywhere.
 */
using UnityEngine;

namespace Baccarat
{
    /// <summary>
    /// 游戏状态提示: 第 state 个子物体显示, 其它隐藏
    /// </summary>
    public class StateUI : MonoBehaviour
    {
        public static StateUI Intance;

        void Awake()
        {
            Intance = this;
        }

        public void StateShow(int state)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // An index outside the child range, such as -1, hides every child.
                transform.GetChild(i).gameObject.SetActive(i == state);
            }
        }
    }
}
