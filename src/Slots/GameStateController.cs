/*
 * Each frame, while GameConfig.changeState is false, maps GameState to a BtnController layout: 0
 * begin-wait, 1 wait, 2 bet, 3 marquee, 4 result and 7 finish. Every layout sets changeState to
 * true, so a state is applied once until the flag is cleared again.
 */
using UnityEngine;

namespace Slots
{
    public class GameStateController : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Other states, such as 5, leave the flag false and are checked again every frame
            // without touching the buttons.
            if (Tools.HNSingleton<GameConfig>.Instance.changeState == false)
            {
                if (Tools.HNSingleton<GameConfig>.Instance.GameState == 0)
                {
                    BtnController.Instance.ChangeToBeginWait();
                }
                else if (Tools.HNSingleton<GameConfig>.Instance.GameState == 1)
                {
                    BtnController.Instance.ChangeToWait();
                }
                else if (Tools.HNSingleton<GameConfig>.Instance.GameState == 2)
                {
                    BtnController.Instance.ChangeToBet();
                }
                else if (Tools.HNSingleton<GameConfig>.Instance.GameState == 3)
                {
                    BtnController.Instance.ChangeToMarquee();
                }
                else if (Tools.HNSingleton<GameConfig>.Instance.GameState == 4)
                {
                    BtnController.Instance.ChangeToResult();
                }
                else if (Tools.HNSingleton<GameConfig>.Instance.GameState == 7)
                {
                    BtnController.Instance.ChangeToFinish();
                }
            }
        }
    }
}
