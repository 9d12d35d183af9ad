using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    public class SettleAccountsControl : MonoBehaviour
    {
        public Text GamepointTotalText;
        public Text GamepointCurrentText;
        public Button ReturnHall;

        void Start()
        {
            ReturnHall.onClick.AddListener(new UnityEngine.Events.UnityAction(ReturnHallClick));
        }

        /// <summary>
        /// The panel shows itself only after both labels are filled.
        /// </summary>
        public void SettleAccounts(long GamepointTotal, long GamepointCurrent)
        {
            GamepointTotalText.text = GamepointTotal.ToString();
            GamepointCurrentText.text = GamepointCurrent.ToString();
            gameObject.SetActive(true);
        }

        private void ReturnHallClick()
        {
            gameObject.SetActive(false);
            // The panel hides first, then leaves the game back to the room state.
            // The game's own teardown runs in GameUIControl.OnDestroy; without a callback the quit stops in the game scene.
            GameController.Instance.RoomContent.QuitPlayGame(delegate { }, BLMGameRunState.InRoom);
        }
    }
}
