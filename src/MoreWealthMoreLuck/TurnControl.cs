/*
 * Starts and stops the reel. Play clears the view's stop flag, raises CVLinesResult(false), sets
 * GameState 2 and lets every TurnItemControl move. StopTurn halts movement and sets each item's
 * wrap counter to 7 so they park on their next pass. TurnItemControl reads bornTransforms,
 * endTransforms and cardSprites from this object through GDController.Instance.turnControl.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MoreWealthMoreLuck
{
    public class TurnControl : MonoBehaviour
    {

        public Transform[] bornTransforms;
        public Transform[] endTransforms;
        public Sprite[] cardSprites;
        public bool canMove = false;
        public float[] speed = new float[] { 1f, 2f, 3f, 4f };
        private GDView view;

        public GameObject[] turnItems;
        public Image[] resultItems;
        public bool isMoving = true;

        void Awake()
        {
            // GDView is expected three parents up, as in ShowTurnResult.
            view = transform.parent.parent.parent.GetComponent<GDView>();
        }

        public void OnEnable()
        {
        }
        public void OnDisable()
        {
        }

        public void Play()
        {
            view.SetStop(false);
            EventHandleModel.EventCenter.Instance.TriggerEvent(new CVLinesResult(false));
            canMove = true;

            GameConfig.Instance.GameState = 2;
            GameConfig.Instance.changeState = false;

            for (int i = 0; i < turnItems.Length; i++)
            {
                turnItems[i].GetComponent<TurnItemControl>().canMove = true;
                // Starting at 0 lets each item make its full set of wraps before parking.
                turnItems[i].GetComponent<TurnItemControl>().turnNum = 0;
                if(!isMoving)
                {
                    // When isMoving is false, the counter starts at 7, which is already 2 or more,
                    // so each item parks on its first wrap.
                    turnItems[i].GetComponent<TurnItemControl>().turnNum = 7;
                }
            }

        }

        public void SetStop(bool isStop)
        {
        }
        public void StopTurn()
        {
            canMove = false;
            GoldenDragonAudioManager.instance.PlayStopAudio();
            for (int i = 0; i < turnItems.Length; i++)
            {
                // 7 passes the item's turnNum >= 2 check, so each item parks at its next wrap even
                // though canMove is cleared.
                turnItems[i].GetComponent<TurnItemControl>().turnNum = 7;
            }
            view.SetStop(true);

        }

        void Update()
        {

        }
    }
}
