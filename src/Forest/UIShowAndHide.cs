/*
 * Wraps a UITweener as a two-state panel: forward play shows it, reverse play hides it, and
 * Finished flips isshow when a run ends. Calls made while a tween is running are ignored.
 */
using UnityEngine;

namespace Forest
{
    public class UIShowAndHide : MonoBehaviour
    {
        UITweener tween;
        public bool isshow;

        bool isPlaying;
        void Start()
        {
            tween = GetComponent<UITweener>();
            // Registration runs in Start, after the scene's Awake calls, so a manager that sets
            // instance in Awake is already present.
            if (UIShowAndHideManager.instance != null)
            {
                UIShowAndHideManager.instance.tweens.Add(this);
            }
            tween.AddOnFinished(Finished);
        }
        public void show()
        {
            if (isPlaying)
                return;
            if (isshow == false)
            {
                tween.PlayForward();
                isPlaying = true;
                tween.AddOnFinished(Finished);
            }
        }

        void Finished()
        {
            // isshow changes only when a tween finishes, not when one starts.
            isshow = !isshow;
            isPlaying = false;
            Debug.Log("tween is over!:" + isshow);
        }

        public void Hide()
        {
            if (isPlaying)
                return;
            if (isshow == true)
            {
                tween.PlayReverse();
                isPlaying = true;
                tween.AddOnFinished(Finished);
            }
        }

        public void Pop()
        {
            if (isPlaying)
                return;
            Debug.Log("press button:" + isshow);
            if (isshow == true)
            {
                Hide();
            }
            else
            {
                show();
            }
        }
    }
}
