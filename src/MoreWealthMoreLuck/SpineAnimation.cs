/*
 * Each time the object is enabled, clears the SkeletonGraphic's tracks and queues "animation"
 * once, followed by a looping "animation2" on track 0. This makes the intro replay on every
 * activation. Awake caches the AnimationState that OnEnable needs.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

namespace MoreWealthMoreLuck{
    public class SpineAnimation : MonoBehaviour {

        private Spine.Unity.SkeletonGraphic skeletonGraphic;
        private Spine.AnimationState animState;
        void Awake()
        {
            skeletonGraphic = transform.GetComponent<Spine.Unity.SkeletonGraphic>();
            animState = skeletonGraphic.AnimationState;
        }

        void OnEnable()
        {
            playAnim();
        }

        void Start () {
            
        }
        void playAnim()
        {
            animState.ClearTracks();
            animState.AddAnimation(0, "animation", false, 0f);
            // With a delay of 0, Spine starts this queued entry when the previous one ends.
            animState.AddAnimation(0, "animation2", true, 0f);
        }
        void Update () { 
        }

        


    }
}
