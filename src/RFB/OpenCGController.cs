/*
 * Forwards a request to play the opening animation to the assigned StartShow, and logs an error
 * naming that type when none is assigned.
 */
using UnityEngine;

namespace RFB
{
    public class OpenCGController : MonoBehaviour
    {
        public StartShow show;

        /// <summary>
        /// 显示开场动画
        /// </summary>
        public void ShowOpenCG() {
            if (show != null) {
                show.ShowCG();
            } else {
                Debug.LogError("can't find scripts" + typeof(StartShow).Name);
            }
        }
    }
}
