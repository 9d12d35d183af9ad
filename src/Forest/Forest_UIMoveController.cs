/*
 * Forwards MoveUp and MoveDown to every Forest_UIMove in its list. The list is filled lazily: on
 * the first frame the MoveUI child has a Forest_UIMove, Update adds it and resets it with InitPos.
 * Later frames skip the block because the list is no longer empty. Until then, MoveUp and MoveDown
 * do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Forest
{
    public class Forest_UIMoveController : MonoBehaviour
    {
        public static Forest_UIMoveController Instance = null;

        [HideInInspector]
        private List<Forest_UIMove> tweens = new List<Forest_UIMove>();

        private void Awake()
        {
            Instance = this;
        }

        public void MoveUp()
        {
            foreach (Forest_UIMove tween in tweens)
            {
                tween.MoveUp();
            }
        }

        public void MoveDown()
        {
            foreach (Forest_UIMove tween in tweens)
            {
                tween.MoveDown();
            }
        }

        private void Update()
        {
            // Runs a Find and GetComponent every frame, even after registration, because the check
            // on the list comes second.
            if (transform.Find("MoveUI").GetComponent<Forest_UIMove>() != null && tweens.Count == 0)
            {
                Forest_UIMove outUI = transform.Find("MoveUI").GetComponent<Forest_UIMove>();
                tweens.Add(outUI);
                foreach (Forest_UIMove tween in tweens)
                {
                    tween.InitPos();
                }
            }
        }
    }
}
