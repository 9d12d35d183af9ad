/*
 * Applies the button layout for each game state that GameStateControl dispatches. Each method
 * enables or disables the begin, stop, double-up, help and settings buttons, and all but the
 * double-up one ask NoteControl to update its message. Every method ends by setting changeState,
 * which stops GameStateControl from calling it again until a new state is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using GoldenDragon;

namespace GoldenDragon
{
    public class GameStateUIControl : MonoBehaviour
    {
        public static GameStateUIControl instance;
        public Button BeginButton;
        public Button StopButton;

        public Button BigOrSmallButton;
        public Button AutoButton;

        void Awake()
        {
            instance = this;
        }
        public void ChangeToBet()
        {
            NoteControl.instance.CheckFinishText();

            BottomUIControl.instance.helpBtn.interactable = true;
            BottomUIControl.instance.setBtn.interactable = true;
            BeginButton.interactable = true;
            // Betting disables double-up; it is enabled again only in the double-up state or in
            // the finish state with a win.
            BigOrSmallButton.interactable = false;
            GameConfig.Instance.changeState = true;
        }
        public void ChangeToMarquee()
        {
            NoteControl.instance.CheckMarqueeText();

            BottomUIControl.instance.helpBtn.interactable = false;
            BottomUIControl.instance.setBtn.interactable = false;
            BeginButton.interactable = false;
            // Stop is enabled here, and no other method in this class changes it.
            StopButton.interactable = true;
            BigOrSmallButton.interactable = false;
            GameConfig.Instance.changeState = true;
            
        }
        public void ChangeToResult()
        {
            NoteControl.instance.CheckResultText();

            BottomUIControl.instance.helpBtn.interactable = true;
            BottomUIControl.instance.setBtn.interactable = true;
            BeginButton.interactable = false;
            GameConfig.Instance.changeState = true;
        }
        public void ChangeToBigOrSmall()
        {
            BigOrSmallButton.interactable = true;
            GameConfig.Instance.changeState = true;
        }
        public void ChangeToFinish()
        {
            NoteControl.instance.CheckFinishText();

            // Double-up is offered only when there is a win to stake: a win of 0 disables the
            // button and any positive win enables it.
            if (GameConfig.Instance.iWinMoney > 0)
            {
                BigOrSmallButton.interactable = true;
            }
            else
            {
                BigOrSmallButton.interactable = false;

            }
            BeginButton.interactable = true;
            BottomUIControl.instance.helpBtn.interactable = true;
            BottomUIControl.instance.setBtn.interactable = true;
            GameConfig.Instance.changeState = true;
        }
    }
}
