/*
 * Holds the ring of colour items, finds a colour by its current slot and reorders the items to
 * match the server's ColorOrder. PlayLayoutTween runs a coroutine that first fades every item one
 * by one, then lights each one with its colour from ColorOrder, pausing briefly between items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Tools;

namespace Forest
{
    public class ColorItemControl : ItemControl
    {
        public static ColorItemControl Instance;
        public delegate void SetColorFinishedCallback();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// This is half the value AnimalItemControl uses for the same field.
        /// </summary>
        public override void SetRadian()
        {
            radian = 9f;
        }

        void FinishedProcess() {
            if (callback != null) {
                callback();
            }
        }
        public event SetColorFinishedCallback callback;

        /// <summary>
        /// Matches on PositionId and returns null, after logging, when no item or no ColorItem is
        /// at that slot.
        /// </summary>
        public ColorItem GetSpecifyColor(int Position) {
            Item result= Items.Find((Item obj) =>
            {
                return obj.PositionId == Position;
            });
            ColorItem item = result as ColorItem;
            if (item == null)
            {
                HNLogger.ErrorInfo("no find ColorItem -->Position:" + Position,"ColorItemControl","GetSpecifyColor");
            }
            return item;
        }

        public override void ChangeItemsOrder()
        {

            // Uses the same reordering as the animal ring: a mismatched slot j is paired with the
            // last item of the needed type through ChangeItem.
            for (int j = 0; j < Items.Count; j++)
            {
                Item s = Items[j];
                ColorItem ai = s as ColorItem;
                byte loadcolortype = Tools.HNSingleton<ReceiveData>.Instance.ColorOrder[j];
                
                if (!ai.IsRightType(loadcolortype))
                {
                    int lastindex = findLastIndex(loadcolortype);
                    ChangeItem(j, lastindex);
                }
            }
        }

        int findLastIndex(byte colortype)
        {
            int lastindex = Items.FindLastIndex((Item obj) =>
            {
                ColorItem color = obj as ColorItem;
                return color.IsRightType(colortype);
            });
            // FindLastIndex already returns -1 when nothing matches, so this check only adds the
            // log.
            if (lastindex >= Items.Count || lastindex < 0) {
                Debug.LogError("no find color->colortype:" + colortype);
            }
            return lastindex;
        }

        public void LayoutColorAgain()
        {
            ChangeItemsOrder();
            ReInitPosition();
        }

        public void PlayLayoutTween() {
            StartCoroutine(LayoutColor());
        }

        IEnumerator LayoutColor()
        { 
            float space = 5;
            float everytime = 1;
            float delay=0;
                for (int i = 0; i < Items.Count; i++)
                {
                    Item s = Items[i];
                    ColorItem ai = s as ColorItem;
                    // The pause per item is (5 - deltaTime) * deltaTime, taken from the current
                    // frame: at 0.02 s per frame that is 4.98 * 0.02 = 0.0996 s.
                    delay = (space - everytime * Time.deltaTime)*Time.deltaTime;
                    ai.SetFaint();
                    yield return new WaitForSeconds(delay);
                }
                delay = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    Item s = Items[i];
                    ColorItem ai = s as ColorItem;
                    // ColorOrder needs an entry for every item index.
                    byte loadcolortype = Tools.HNSingleton<ReceiveData>.Instance.ColorOrder[i];
                    delay = (space - everytime * Time.deltaTime)*Time.deltaTime;
                    ai.SetColor(loadcolortype, true);
                    yield return new WaitForSeconds(delay);
                }
        }
    }
}
