/*
 * Polls GameConfig.GameState every frame and, while changeState is false, calls the matching
 * GameStateUIControl method: 1 bet, 2 marquee, 3 result, 4 double-up, 5 finish. Each of those
 * methods sets changeState to true, so one switch runs per state change. Code that sets a new
 * state must also clear changeState, as BottomUIControl does.
 */
using UnityEngine;
using GoldenDragon;

namespace GoldenDragon
{
    public class GameStateControl : MonoBehaviour
    {

        void Start()
        {

        }
        void Update()
        {
            if (GameConfig.Instance.GameState == 1 && !GameConfig.Instance.changeState)
            {
                GameStateUIControl.instance.ChangeToBet();

            }
            if (GameConfig.Instance.GameState == 2 && !GameConfig.Instance.changeState)
            {
                GameStateUIControl.instance.ChangeToMarquee();


            }
            if (GameConfig.Instance.GameState == 3 && !GameConfig.Instance.changeState)
            {
                GameStateUIControl.instance.ChangeToResult();

            }
            if (GameConfig.Instance.GameState == 4 && !GameConfig.Instance.changeState)
            {
                GameStateUIControl.instance.ChangeToBigOrSmall();
            }
            if (GameConfig.Instance.GameState == 5 && !GameConfig.Instance.changeState)
            {
                GameStateUIControl.instance.ChangeToFinish();

            }
        }
    }
}
