/*
 * Wires the start, auto and cancel-auto buttons. Start goes straight to
 * GameUIControl.BetAndStartGame. The auto buttons only post a SetAutoResultEvent. The shown
 * buttons change later, when SetAuto or CancleAuto is called, so the visible state follows the
 * confirmed result rather than the click.
 */
using EventHandleModel;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    /// <summary>
    /// 下注与自动: the start button bets and starts a round; the auto buttons switch auto play
    /// through SetAutoResultEvent, which GameUIControl handles.
    /// </summary>
    public class BetAndAutoControl : MonoBehaviour
    {
        public GameUIControl UIControl;
        public Button StartButton;
        public Button AutoButton;
        public Button UnAutoButton;

        public bool isAuto;

        void Start()
        {
            StartButton.onClick.AddListener(OnStartClick);
            AutoButton.onClick.AddListener(RequestAuto);
            UnAutoButton.onClick.AddListener(RequestUnAuto);
            // Auto play starts off, so only the auto button is visible at first.
            UnAutoButton.gameObject.SetActive(false);
        }

        private void OnStartClick()
        {
            UIControl.BetAndStartGame();
        }

        /// <summary>
        /// UnAutoButton is left out, so it stays clickable and auto play can still be cancelled
        /// while the other two are locked.
        /// </summary>
        public void SetButtonActive(bool isActive)
        {
            StartButton.interactable = isActive;
            AutoButton.interactable = isActive;
        }

        public void RequestAuto()
        {
            SetAutoResultEvent e = new SetAutoResultEvent();
            e.IsAuto = true;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
        }

        public void RequestUnAuto()
        {
            SetAutoResultEvent e = new SetAutoResultEvent();
            e.IsAuto = false;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
        }

        public void SetAuto()
        {
            // The flag and the button swap are set together, and CancleAuto mirrors them.
            isAuto = true;
            AutoButton.gameObject.SetActive(false);
            UnAutoButton.gameObject.SetActive(true);
        }

        public void CancleAuto()
        {
            isAuto = false;
            AutoButton.gameObject.SetActive(true);
            UnAutoButton.gameObject.SetActive(false);
        }
    }
}
