/*
 * Drives one pooled spine animation shown over a slot cell. GetInstance clones a template under a
 * pool parent, while SetData restarts an existing item. Both set the position and SpineIndex, then
 * play either the normal or the special animation. The normal path sizes the item by id, plays a
 * matching sound and restarts track 0.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
namespace FiveBlessing
{
    public class ItemSpineAnimation : MonoBehaviour
    {
        public int SpineIndex;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// Position is set after parenting so the clone lands at the world point pos.
        /// SetAsLastSibling puts it at the end of the pool's child order, where the next GetChild
        /// index reaches it on later spins.
        /// </summary>
        public static GameObject GetInstance(Transform parent, GameObject temp, Vector3 pos, int SpineIndex, bool IsScatter = false)
        {
            GameObject item = GameObject.Instantiate<GameObject>(temp);
            item.transform.parent = parent;
            item.transform.position = pos;
            item.transform.localScale = Vector3.one;
            item.transform.SetAsLastSibling();
            item.SetActive(true);
            ItemSpineAnimation w = item.GetComponent<ItemSpineAnimation>();
            w.SpineIndex = SpineIndex;
            if (IsScatter)
            {
                w.SpecialSpineAnimation();
            }
            else
            {
                w.NormalSpineAnimation();
            }
            return item;
        }
        public void SetData(Vector3 pos, int spineIndex, bool IsScatter = false)
        {
            transform.position = pos;
            SpineIndex = spineIndex;
            if (IsScatter)
            {
                SpecialSpineAnimation();
            }
            else
            {
                NormalSpineAnimation();
            }
        }
        /// <summary>
        /// Scale by id: 8 and 9 get 1.7, 10 gets 1.35, 11 gets 1.5, and others get 1. Ids below 12
        /// play "ami3" once, with PlayFish, PlayLion or PlayPheonix for 8, 9 or 10. Ids 12 and
        /// above, including 18 from GamePlayView, play PlayWild and loop "animation".
        /// </summary>
        public void NormalSpineAnimation()
        {
            if (SpineIndex == 8 || SpineIndex == 9)
            {
                transform.localScale = new Vector3(1.7f, 1.7f, 1);
            }
            else if (SpineIndex == 10)
            {
                transform.localScale = new Vector3(1.35f, 1.35f, 1f);
            }
            else if (SpineIndex == 11)
            {
                transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            }
            else
            {
                transform.localScale = Vector3.one;
            }
            SkeletonGraphic s = transform.GetComponent<SkeletonGraphic>();
            Spine.AnimationState spine = s.AnimationState;
            // ClearTracks comes first so a reused item restarts its animation instead of
            // continuing a looped track from its last use.
            spine.ClearTracks();
            if (SpineIndex < 12)
            {
                if (SpineIndex == 18)
                {
                    FiveBlessingLocalResourcese.Instance.PlayJackPot();
                    spine.SetAnimation(0, "animation", true);
                }
                else
                {
                    if (SpineIndex == 8)
                    {
                        FiveBlessingLocalResourcese.Instance.PlayFish();
                    }
                    else if (SpineIndex == 9)
                    {
                        FiveBlessingLocalResourcese.Instance.PlayLion();
                    }
                    else if (SpineIndex == 10)
                    {
                        FiveBlessingLocalResourcese.Instance.PlayPheonix();
                    }
                    spine.SetAnimation(0, "ami3", false);
                }
            }
            else
            {
                FiveBlessingLocalResourcese.Instance.PlayWild();
                spine.SetAnimation(0, "animation", true);
            }
        }
        /// <summary>
        /// The IsScatter path: a fixed 1.5 scale and "ami1" played once, with no sound.
        /// </summary>
        public void SpecialSpineAnimation()
        {
            transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            SkeletonGraphic s = transform.GetComponent<SkeletonGraphic>();
            Spine.AnimationState spine = s.AnimationState;
            spine.ClearTracks();
            spine.SetAnimation(0, "ami1", false);
        }
    }
}
