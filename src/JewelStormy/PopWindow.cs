/*
 * Spawns pooled popups under this object: award tips for cleared jewels and the level banner. A
 * static Instance, set in Awake, lets other scripts call it.
 */
using DG.Tweening;
using UnityEngine;

namespace JewelStormy
{
    public class PopWindow : MonoBehaviour
    {
        public static PopWindow Instance;
        public GameObject AwardTip;
        public GameObject ShowLevel;
        void Awake()
        {
            // Each Awake overwrites the static reference, so the most recently awakened PopWindow
            // is the one used.
            Instance = this;
        }

        public void ShowAwardTip(AwardTip tip)
        {
            var temp = Tools.HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(AwardTip.transform, transform);
            temp.localPosition = Vector3.zero;
            // Moving the tip to first sibling draws it behind this object's other children.
            temp.SetAsFirstSibling();
            AwardTipItem item = temp.gameObject.GetComponent<AwardTipItem>();
            item.InitValue(tip.GemKind, tip.Count, tip.money);
        }

        public void ShowLevelTween(int level)
        {
            // Only levels 1 to 3 get a banner; any other value is logged and skipped.
            if(level >3 || level < 1)
            {
                Debug.Log("ShowLevelTween =>level is error:" + level);
                return;
            }
            var temp = Tools.HNBehaviourSingleton<HNGamePoolManager>.Instance.GetPool().Spawn(ShowLevel.transform, transform);
            temp.localPosition = Vector3.zero;
            ShowLevelControl item = temp.gameObject.GetComponent<ShowLevelControl>();
            item.ShowLevel(level);
        }
    }
}
