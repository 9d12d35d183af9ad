/*
 * Draws an integer as a row of digit sprites, with the ones digit placed first and each higher
 * digit to its left. An optional minus sprite and extra sprite follow the highest digit.
 * NumSprites and Values stay index-aligned, with index 0 holding the ones digit. Unused images go
 * to NumPool for reuse, and OnDisable returns all of them there. After each change, LastCheck
 * places AdditionalSprite and shifts parent to match ptype. DrawNum rebuilds the row, while AddNum
 * counts up by one with carry.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;
using UnityEngine.UI;

namespace Forest
{
    public class ShowSpriteNum : MonoBehaviour
    {
        public string NumPrefixes = string.Empty;
        public long m_DrawNum;
        public position ptype = position.centter;
        /// <summary> 放置显示数字的Sprite </summary>
        public List<Image> NumSprites = new List<Image>();
        /// <summary> 放置显示数字具体值 </summary>
        public List<int> Values = new List<int>();
        /// <summary> 放置回收的Sprite </summary>
        public List<Image> NumPool = new List<Image>();
        /// <summary> 显示数字模板 </summary>
        public GameObject NumSprite;
        /// <summary> 显示附加物的Sprite </summary>
        public Image AdditionalSprite;
        /// <summary> 位置的参照物 </summary>
        public Transform parent;

        public enum position
        {
            left,
            centter,
            right
        }

        /// <summary>
        /// 第一次使用需要画出数字
        /// </summary>
        public void DrawNum(long num)
        {
            bool isNegative = false;
            if (num < 0)
            {
                isNegative = true;
                // Only the magnitude is drawn as digits; the sign is added afterwards as a
                // separate sprite.
                num *= -1;
            }

            DrawNumSprites(num);

            if (isNegative)
            {
                // The minus sprite takes the next free index, so it lands left of the highest
                // digit and its Values entry is -1.
                SetAndShowNum(Values.Count, -1);
            }
            LastCheck();
        }

        /// <summary>
        /// 将数字转化成数组画出来
        /// </summary>
        private void DrawNumSprites(long num)
        {
            m_DrawNum = num;
            int i = -1;

            // 0 would skip the loop below and draw nothing, so it gets one explicit digit, and
            // extra sprites from a longer earlier number are recycled. 1 takes the same shortcut.
            if (num == 0 || num == 1)
            {
                SetAndShowNum(0, (int)num);
                recycleSprites(1);
                return;
            }

            while (num > 0)
            {
                i++;
                int bitnum = (int)(num % 10L);
                num /= 10;
                SetAndShowNum(i, bitnum);
            }
            // i ends at the highest digit index, so after the increment it equals the digit count.
            // For 305, Values becomes [5,0,3], i becomes 3 and slots from 3 up are recycled.
            i++;
            recycleSprites(i);
        }

        private void CheckPosition(int index)
        {
            NumSprites[index].SetNativeSize();
            NumSprites[index].gameObject.SetActive(true);
            if (index == 0)
            {
                // The ones digit sits at this component's own local position, and each later digit
                // is shifted left by the width of the one before it.
                NumSprites[index].transform.localPosition = transform.localPosition;
            }
            else
            {
                NumSprites[index].transform.localPosition = NumSprites[index - 1].transform.localPosition - new Vector3(NumSprites[index - 1].preferredWidth, 0, 0);
            }
        }

        private void LastCheck()
        {
            //所有的数字都在了 需要挪动最后 做所有调整
            if (NumSprites.Count < 1)
            {
                return;
            }

            CheckAdditionalSpritePosition();
            CheckParentPosintAndCenterIt();
        }

        /// <summary>
        /// 需要检查附加图片位置
        /// </summary>
        public virtual void CheckAdditionalSpritePosition()
        {
            int lastindex = NumSprites.Count - 1;

            if (lastindex < 0)
            {
                return;
            }

            if (AdditionalSprite == null)
            {
                return;
            }
            // AdditionalSprite goes one sprite width to the left of the last entry, which is the
            // minus sprite when present and otherwise the highest digit.
            AdditionalSprite.transform.localPosition = NumSprites[lastindex].transform.localPosition - new Vector3(NumSprites[lastindex].preferredWidth, 0, 0);
        }

        /// <summary>
        /// 设置父对象位置从而使得显示的图片位 默认是居中显示
        /// </summary>
        public virtual void CheckParentPosintAndCenterIt()
        {
            // The shift becomes the parent's x position. OnDisable sets x back to 0.
            var Oddswidth = GetAllWidth();
            var poss = 0f;

            switch (ptype)
            {
                case position.left:
                    poss = Oddswidth;
                    break;
                case position.centter:
                    // Example: digits spanning 120 units give parent x 60 for centter, 120 for
                    // left and -120 for right.
                    poss = Oddswidth * 0.5f;
                    break;
                case position.right:
                    poss = -Oddswidth;
                    break;
                default:
                    break;
            }
            parent.localPosition = new Vector3(poss, parent.localPosition.y, parent.localPosition.z);
        }

        /// <summary>
        /// 增加一次数字
        /// </summary>
        public void AddNum()
        {
            m_DrawNum++;
            for (int i = 0; i < NumSprites.Count; i++)
            {
                // Odometer-style increment: a digit passing 9 resets to 0 and the loop moves to
                // the next digit, and if there is no next digit a new 1 is appended. 99 gives
                // Values [0,0,1], i.e. 100; 129 stops after the ones digit, giving [0,3,1].
                if (++Values[i] > 9)
                {
                    Values[i] = 0;
                    NumSprites[i].sprite = GetSpriteRes(0);
                    if (i + 1 == NumSprites.Count)
                    {
                        SetAndShowNum(NumSprites.Count, 1);
                        break;
                    }
                }
                else
                {
                    //将下一位数字+1 剩余部分不变
                    SetAndShowNum(i, Values[i]);
                    break;
                }
            }
            LastCheck();
        }

        /// <summary>
        /// 获取一个图片
        /// </summary>
        public void GetSprite()
        {
            if (NumPool.Count == 0)
            {
                // An empty pool means a new copy of the NumSprite template, parented under this
                // transform.
                GameObject go = GameObject.Instantiate(NumSprite) as GameObject;
                Image de = go.GetComponent<Image>();
                de.transform.parent = transform;
                NumSprites.Add(de);
            }
            else
            {
                Image de = NumPool[0];
                NumSprites.Add(de);
                NumPool.RemoveAt(0);
            }
        }

        /// <summary>
        /// 获取所有图片的宽度
        /// </summary>
        public float GetAllWidth()
        {
            float width = 0f;
            if (AdditionalSprite != null)
            {
                // The width runs from the ones digit to AdditionalSprite if present, otherwise to
                // the last sprite, and is 0 for a single sprite. It excludes the last sprite's own
                // width. Abs is needed because later sprites have smaller x. NumSprites must be
                // non-empty, which LastCheck ensures.
                width = NumSprites[0].transform.localPosition.x - AdditionalSprite.transform.localPosition.x;
            }
            else
            {
                var length = NumSprites.Count;
                if (length == 1)
                {
                    width = 0;
                }
                else
                {
                    //Sprite按照反序排列的 检查方式不一样
                    width = NumSprites[0].transform.localPosition.x - NumSprites[length - 1].transform.localPosition.x;
                }
            }
            return Mathf.Abs(width);
        }

        /// <summary>
        /// 初始化所有数据
        /// </summary>
        public void Reset()
        {
            // Only empties the three lists and the stored number; the Image objects are neither
            // destroyed nor hidden here.
            NumPool.Clear();
            NumSprites.Clear();
            Values.Clear();
            m_DrawNum = 0;
        }

        /// <summary>
        /// 回收图片
        /// </summary>
        private void recycleSprites(int index)
        {
            if (index >= NumSprites.Count)
            {
                return;
            }
            // Walks down from the end so each RemoveAt leaves the lower indices valid. Values is
            // trimmed in step, so it must be as long as NumSprites.
            for (int i = NumSprites.Count - 1; i >= index; i--)
            {
                Image image = NumSprites[i];
                image.gameObject.SetActive(false);
                NumPool.Add(image);
                NumSprites.RemoveAt(i);
                Values.RemoveAt(i);
            }
        }

        /// <summary>
        /// 设置图片值 并且显示图片
        /// </summary>
        public void SetAndShowNum(int index, int num)
        {
            // GetSprite adds just one image, so index may be at most NumSprites.Count; a larger
            // index would fail at the lookup below.
            if (index >= NumSprites.Count)
            {
                GetSprite();
            }
            if (index < Values.Count)
            {
                Values[index] = num;
            }
            else
            {
                Values.Add(num);
            }
            NumSprites[index].gameObject.SetActive(true);
            if (num >= 0)
            {
                NumSprites[index].sprite = GetSpriteRes(num);
            }
            else if (num == -1)
            {
                NumSprites[index].sprite = GetSpriteRes(-1);
            }
            CheckPosition(index);

        }

        private void OnDisable()
        {
            recycleSprites(0);
            parent.localPosition = new Vector3(0f, parent.localPosition.y, parent.localPosition.z);//还原父对象位置           
        }

        private Sprite GetSpriteRes(int num)
        {
            string resName = string.Empty;
            if (num >= 0)
            {
                resName = NumPrefixes + num.ToString();
            }
            else if (num == -1)
            {
                resName = "negative";
            }
            return GameResource.Instance.GetSprite(resName);
        }
    }
}
