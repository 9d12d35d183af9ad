/*
 * Replays a win-area highlight: each time the object is enabled, its DOTweenAnimation restarts,
 * and HideMySelf turns it off.
 */
using Content;
using DG.Tweening;
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class WinAreaShow : MonoBehaviour
    {
        private DOTweenAnimation anim;

        void Awake()
        {
            anim = transform.GetComponent<DOTweenAnimation>();
        }

        /// <summary>
        /// Awake runs before the first OnEnable, so anim is already found here when the tween
        /// exists.
        /// </summary>
        void OnEnable()
        {
            if (null != anim)
            {
                anim.DORestart(false);
            }
        }

        public void HideMySelf()
        {
            gameObject.SetActive(false);
        }
    }
}
