/*
 * Drives one bet chip. InitChip puts the chip under a parent and sets its background sprite and
 * amount text. The Move methods then tween it between positions. MoveAndHideChip only deactivates
 * the object when its tween ends, while DestroyChip removes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class ChipShow : MonoBehaviour
    {
        public Image bg;
        public Text chipNum;

        private Color red = Color.red;
        private Color black = Color.black;

        public void InitChip(long chipCount, Transform parent)
        {
            // SetParent keeps the world position, so the scale is then reset to one; otherwise the
            // chip would be scaled to offset the new parent's scale.
            SetTransform(parent);
            SetBg(chipCount);
            SetNum(chipCount);
        }

        public void MoveChip(Vector3 startPos, Vector3 endPos, float moveTime)
        {
            transform.position = startPos;
            transform.DOMove(endPos, moveTime);
            AudioPlayer.PlaySound("on_bet");
        }
        public void MoveLocalChip(Vector3 startPos, Vector3 endPos, float moveTime)
        {
            // The start is set in world space but the tween runs to a local-space end, so endPos
            // must be given relative to the parent.
            transform.position = startPos;
            transform.DOLocalMove(endPos, moveTime);
        }

        public void MoveAndHideChip(Vector3 endPos, float moveTime)
        {
            transform.DOMove(endPos, moveTime).OnComplete(()=> { gameObject.SetActive(false);});
        }

        public void DestroyChip()
        {
            DestroyObject(gameObject);
        }

        private void SetNum(long chipCount)
        {
            if (chipNum != null)
            {
                chipNum.text = UtilsTool.GetMoneyStringByLong(chipCount);
            }
        }

        private void SetBg(long chipCount)
        {
            // The sprite name comes from the amount. If the cache has no sprite of that name, the
            // previous background stays.
            string spriteName = GetString.GetChipBgName(chipCount);
            Sprite sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(spriteName);
            if (bg != null && sprite != null)
            {
                bg.sprite = sprite;
            }


        }

        private void SetTransform(Transform parent)
        {
            this.transform.SetParent(parent);
            this.transform.localScale = Vector3.one;
        }
        public  void HideSelf()
        {
            gameObject.SetActive(false);
        }
    }
}
