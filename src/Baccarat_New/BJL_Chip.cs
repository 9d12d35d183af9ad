/*
 * One chip on the table. Awake finds its Text child, and SetChipNum shows a formatted amount in
 * it. SetStartPos moves the chip under a parent at a local position, and PlayMoveChipSound plays
 * the cached "chip" audio clip.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat_New
{
    /// <summary>
    /// 桌面上的一个筹码
    /// </summary>
    public class BJL_Chip : RichBehaver
    {
        private Text chipNum;

        void Awake()
        {
            chipNum = SearchChild<Text>(transform, "Text");
        }

        public void SetChipNum(long money)
        {
            chipNum.text = UtilsTool.GetMoneyStringByLong(money);
        }

        public void SetStartPos(Vector3 startPos, Transform parent)
        {
            transform.SetParent(parent);
            // SetParent keeps the world transform by default, which changes the local scale under
            // a scaled parent. Resetting the scale here keeps the chip at its own size.
            transform.localScale = Vector3.one;
            transform.localPosition = startPos;
        }

        public void PlayMoveChipSound()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(HNSingleton<ResourceCacheManager>.Instance.GetAudio("chip"));
        }
    }
}
