// Stand-in for the Spine Unity runtime: a Spine skeleton drawn as a uGUI graphic. It draws
// nothing; its AnimationState runs on the frame loop (unless frozen) and starts with
// startingAnimation.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic, ISkeletonComponent, IAnimationStateComponent, ISkeletonAnimation
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;

        AnimationState state;
        Skeleton skeleton;

        public event UpdateBonesDelegate UpdateLocal;
        public event UpdateBonesDelegate UpdateWorld;
        public event UpdateBonesDelegate UpdateComplete;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        protected override void Awake()
        {
            base.Awake();
            Initialize(false);
        }

        /// <summary>
        /// Makes the skeleton and its AnimationState, once (or again with overwrite), and starts
        /// startingAnimation on track 0.
        /// </summary>
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite)
            {
                return;
            }
            skeleton = new Skeleton();
            state = new AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation))
            {
                state.SetAnimation(0, startingAnimation, startingLoop);
            }
        }

        public virtual void Update()
        {
            if (freeze)
            {
                return;
            }
            Update(Time.deltaTime);
        }

        public virtual void Update(float deltaTime)
        {
            AnimationState.Update(deltaTime * timeScale);
            if (UpdateLocal != null)
            {
                UpdateLocal(this);
            }
            if (UpdateWorld != null)
            {
                UpdateWorld(this);
            }
        }

        public virtual void LateUpdate()
        {
            if (!freeze && UpdateComplete != null)
            {
                UpdateComplete(this);
            }
        }
    }
}
