/*
 * When started, fades the bg child image back and forth forever, then deactivates the object after
 * 30 seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

namespace WuKongWithSeaEx
{
    public class Tip : MonoBehaviour
    {
        public Tip()
        {
 
        }
        void Start()
        {
            ShowAnim();
        }

        void Update()
        {

        }
     

        void ShowAnim()
        {
            Image img = transform.Find("bg").GetComponent<Image>();
            // A loop count of -1 repeats forever, and Yoyo runs each one-second fade forward and
            // then back.
            img.DOFade(0.5f, 1).SetLoops(-1, LoopType.Yoyo);
            // Hide is started by name as a coroutine so the 30-second wait runs alongside the
            // fade.
            StartCoroutine("Hide");
        }
        IEnumerator Hide()
        {
            yield return new WaitForSeconds(30);
            transform.GetComponent<Image>().DOKill();
            this.gameObject.SetActive(false);
        }
    }
}
