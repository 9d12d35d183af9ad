/*
 * Each frame, while GameConfig.changeState is false, maps the current GameState to the matching
 * GameStateUIControl method, which applies one button layout and sets changeState to true.
 * ButtonUIInfo.Update reads and sets the same flag, so after a state change only the first of the
 * two to run in a frame acts on it.
 */
using UnityEngine;

namespace WaterMargin
{
    public class GameStateControl : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {
            // Depends on GameStateUIControl.instance being set in that component's Awake; states
            // without a method here, such as IntoGame, leave the flag false.
            if (!GameConfig.Instance.changeState)
            {
                if (GameConfig.Instance.GameState == GameConfig.State.BeginWAIT)
                {
                    GameStateUIControl.instance.ChangeToBeginWait();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.WAIT)
                {
                    GameStateUIControl.instance.ChangeToWait();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.BeforeTurn)
                {
                    GameStateUIControl.instance.ChangeToBet();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.Turning)
                {
                    GameStateUIControl.instance.ChangeToMarquee();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.ShowResult)
                {
                    GameStateUIControl.instance.ChangeToResult();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.BeforeBigOrSmall)
                {
                    GameStateUIControl.instance.ChangeToBigOrSmall();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.Finish)
                {
                    GameStateUIControl.instance.ChangeToFinish();
                }
            }
        }
    }
}
