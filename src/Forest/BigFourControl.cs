/*
 * Shows the object from a hidden, parked state. Start deactivates it at local y From.
 * BeginToShowBigFour activates it, tweens y to To over time seconds, halves the Rotate360 speed
 * and asks TurnTableControl to display the stage.
 */
using UnityEngine;
using DG.Tweening;

namespace Forest
{
    public class BigFourControl : MonoBehaviour
    {
        private Animation ani;
        public static BigFourControl Instance;
        public float From = 100;
        public float To = 20;
        public float time = 1;

        void Awake()
        {
            Instance = this;
            ani = GetComponent<Animation>();
        }

        void Start()
        {
            HideBigFour();
        }

        public void BeginToShowBigFour()
        {
            gameObject.SetActive(true);
            transform.DOLocalMoveY(To, time);
            ani["Rotate360"].speed = 0.5f;
            TurnTableControl.Instance.DisplayStage();
        }

        public void HideBigFour()
        {
            gameObject.SetActive(false);
            transform.localPosition = new Vector3(0, From, 0);
        }

    }
}
