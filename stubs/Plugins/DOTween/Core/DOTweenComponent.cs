// Stand-in for the DOTween plugin (DG.Tweening.Core): the "[DOTween]" object that runs the
// tweens each frame and hosts WaitForCompletion's coroutines.
using System.Collections;
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }

        void OnDestroy()
        {
            DOTween.Clear(this);
        }

        internal IEnumerator WaitForCompletion(Tween t)
        {
            while (t.active && !t.isComplete)
            {
                yield return null;
            }
        }
    }
}
