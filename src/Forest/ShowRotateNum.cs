/*
 * Pops up a one- or two-digit number as sprites. Play activates the object, sets the digit images
 * and runs a tween sequence that moves it to local y To, waits, moves it back to From and hides
 * it. Awake hides it at once, so it stays invisible until Play.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Forest
{
    public class ShowRotateNum : MonoBehaviour
    {
        public static ShowRotateNum Instance;
        private Image RotateNo1;
        private Image RotateNo2;

        public float From = 600;
        public float To = 160;

        void Awake()
        {
            Instance = this;

            FindChild();

            Hide();
        }

        private void FindChild()
        {
            var trans = transform.Find("RotateNumBackground/RotateNo1");
            RotateNo1 = trans.GetComponent<Image>();

            var trans2 = transform.Find("RotateNumBackground/RotateNo2");
            RotateNo2 = trans2.GetComponent<Image>();
        }

        public void Play(int num)
        {
            gameObject.SetActive(true);
            ShowNum(num);
            PlayTween();
        }

        private void ShowNum(int num)
        {
            // Two digits are split into tens and ones: 23 shows RotateNo2 at x -50 and RotateNo3
            // at x 50.
            if (num > 9)
            {
                int bitNum1 = num / 10;
                int bitNum2 = num % 10;
                string spriteStr1 = "RotateNo" + bitNum1;
                string spriteStr2 = "RotateNo" + bitNum2;

                RotateNo1.gameObject.SetActive(true);
                RotateNo1.transform.localPosition = new Vector3(-50, 0, 0);
                RotateNo1.sprite = GameResource.Instance.GetSprite(spriteStr1);
                RotateNo1.SetNativeSize();

                RotateNo2.gameObject.SetActive(true);
                RotateNo2.transform.localPosition = new Vector3(50, 0, 0);
                RotateNo2.sprite = GameResource.Instance.GetSprite(spriteStr2);
                RotateNo2.SetNativeSize();
            }
            else
            {
                string spriteStr = "RotateNo" + num;

                RotateNo1.gameObject.SetActive(true);
                // A single digit is centred and the second image is hidden, so no digit from an
                // earlier two-digit call remains.
                RotateNo1.transform.localPosition = Vector3.zero;
                RotateNo1.sprite = GameResource.Instance.GetSprite(spriteStr);
                RotateNo1.SetNativeSize();

                RotateNo2.gameObject.SetActive(false);
            }
        }

        private void PlayTween()
        {
            // The full run takes 3 seconds: a 1 s eased move to To, a 1 s hold, then a 1 s eased
            // move to From. The first move starts from the current y, which the sequence does not
            // reset.
            var sequence = DOTween.Sequence();

            var up = transform.DOLocalMoveY(To, 1).SetEase(Ease.OutCubic);
            var down = transform.DOLocalMoveY(From, 1).SetEase(Ease.InCubic);

            sequence.Append(up);
            sequence.AppendInterval(1);
            sequence.Append(down);
            sequence.OnComplete(() =>
            {
                Hide();
            });
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
