/*
 * Singleton that picks which win caption to play from the game type and multiplier.
 */
using UnityEngine;
namespace Forest
{
    /// <summary>
    /// 显示获胜的提示
    /// </summary>
    public class ShowGameTypeManager : MonoBehaviour
    {
        public static ShowGameTypeManager Instance;
        public GameTypePlay Times_2;
        public GameTypePlay Times_3;
        public GameTypePlay BigThree;
        void Awake()
        {
            Instance = this;
        }
        /// <summary>
        /// 倍数显示获胜动画
        /// </summary>
        /// <param name="gt"></param>
        /// <param name="times"></param>
        public void ShowGameType(GameType gt, int times)
        {
            // Lightning plays a caption only for times 2 or 3; Big Three plays regardless of
            // times.
            if (gt == GameType.GS_CHILD_LINGHTNING)
            {
                if (times == 2)
                {
                    // Activation already starts the tween through OnEnable; StartPlayTween
                    // restarts it, killing the first.
                    Times_2.gameObject.SetActive(true);
                    Times_2.StartPlayTween();
                }
                if (times == 3)
                {
                    Times_3.gameObject.SetActive(true);
                    Times_3.StartPlayTween();
                }
            }
            if (gt == GameType.GS_CHILD_BIG_THREE)
            {
                BigThree.gameObject.SetActive(true);
                BigThree.StartPlayTween();
            }
        }
    }
}
