using UnityEngine;

namespace Slots
{
    /// <summary>
    /// Runs the reels: BeginTurn asks the server for a spin (82); the reels run at least runTime
    /// seconds and stop once the result is in, then ShowResult shows the win.
    /// </summary>
    public class TurnControl : MonoBehaviour
    {
        public static TurnControl instance;
        //最短转动时间
        public float runTime = 2f;
        private bool isTurning;
        private float turnTime;

        void Awake()
        {
            instance = this;
        }

        public void BeginTurn()
        {
            if (isTurning)
            {
                return;
            }
            isTurning = true;
            turnTime = 0;
            Tools.HNSingleton<GameConfig>.Instance.GameState = 3;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            GameLogicTable.Instance.SendData(82u);
        }

        void Update()
        {
            if (!isTurning)
            {
                return;
            }
            turnTime += Time.deltaTime;
            if (turnTime >= runTime && Tools.HNSingleton<GameConfig>.Instance.GameState == 5)
            {
                isTurning = false;
                ShowResult.instance.GetWinMoneyFun();
            }
        }
    }
}
