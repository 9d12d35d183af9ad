/*
 * Moves one grid image down to a fixed spot 750 units below its starting position, in a time
 * proportional to the distance it must fall. It gives a small bounce when it actually moved, and
 * hides the image after the full drop time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

namespace XSHZ
{
    public class ImageDrop : MonoBehaviour
    {

        Vector3 localPos;
        public Vector3 LocalPos
        {
            get
            {
                return localPos;
            }
        }

        public Image image;
        private Vector3 endPostion;
        private static Vector3 Height = new Vector3(0, 750);
        bool toShake;
        void Awake()
        {
            // The start position is captured before anything moves it; GameManager offsets from it
            // and resets to it before each drop.
            localPos = transform.localPosition;
            endPostion = LocalPos - Height;
            image = transform.GetComponent<Image>();
            image.enabled = false;
        }

        void Start()
        {

        }

        void Update()
        {

        }

        public void Drop(float time)
        {
            AutoHide(time);
            // The speed is set so that a full 750-unit fall takes time minus 0.4 s; with time 1.0,
            // speed is 1250 per second, so a 250-unit fall takes 0.2 s.
            float speed = (Height.y) / (time - 0.4f);
            // An item already at its end point does not move, so it gets no bounce.
            toShake = transform.localPosition.y - endPostion.y == 0 ? false : true;
            transform.DOLocalMoveY(endPostion.y, (transform.localPosition.y - endPostion.y) / speed).SetEase(Ease.Linear)
           .OnComplete(delegate ()
           {
               if (toShake)
               {
                   ShakePosY();
               }
           });
        }

        void ShakePosY()
        {
            // Bounces 1 unit up and back, 0.1 s per leg, over 4 legs.
            float Y = transform.localPosition.y + 1;
            transform.DOLocalMoveY(Y, 0.1f).SetLoops(4, LoopType.Yoyo).OnStepComplete(delegate
            {
                Y -= 0.5f;
            });
        }

        void AutoHide(float time)
        {
            StartCoroutine(Hide(time));
        }

        IEnumerator Hide(float time)
        {
            // Hides the image after the full drop time, when GameManager shows the reels again.
            yield return new WaitForSeconds(time);
            image.enabled = false;
        }
    }
}
