/*
 * Shows card-shape items with a capacity of lineCount * 2 and scrolls them two places at a time.
 * When full, each item moves to the position of the item two places before it, and the oldest two
 * are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RFB {
    public class HistoryShapeTwoController : MonoBehaviour {

        public HistoryShapeTwoShow shapeShow;
        private int createdNum;
        List<HistoryShapeTwoShow> shapeList = new List<HistoryShapeTwoShow>();


        public void CreateNewShapeItem (byte data) {
            if (shapeShow == null) {
                return;
            }
            // Example with lineCount 3: items 2 to 5 take the positions of items 0 to 3, and items
            // 0 and 1 are destroyed. The new item goes to index 4, and the list is trimmed from 7
            // to 5 entries. The next call then fills index 5 without shifting.
            if (shapeList.Count == shapeShow.lineCount * 2) {
                for (int i = shapeList.Count - 1; i > 1; i--) {
                    Vector3 pre = shapeList[i - 2].transform.localPosition;
                    shapeList[i].Move(pre);
                }
                Object.DestroyObject(shapeList[0].gameObject);
                Object.DestroyObject(shapeList[1].gameObject);
                // Sets the next placement index back to lineCount * 2 - 2, so the pair drawn next
                // goes into the last two places.
                createdNum = shapeShow.lineCount * 2 - 2;
            }

            HistoryShapeTwoShow newShape = shapeShow.ShowNewShapeItem(data, createdNum);
            if (createdNum < shapeShow.lineCount * 2 - 1) {
                createdNum++;
            }
            shapeList.Add(newShape);

            if (shapeList.Count > shapeShow.lineCount * 2) {
                shapeList.RemoveRange(0, 2);
            }
        }

        /// <summary>
        /// 出要创建的次数
        /// </summary>
        public void InitHistoryShape (List<byte> resource) {

            if (resource == null) {
                return;
            }

            // Accepts at most lineCount entries, half the capacity. The current items are not
            // cleared first.
            if (resource.Count > shapeShow.lineCount || resource.Count < 1) {
                return;
            }

            for (int i = 0; i < resource.Count; i++) {
                CreateNewShapeItem(resource[i]);
            }
        }

        public void CleanShow () {

            if (shapeList == null || shapeList.Count < 1) {
                return;
            }

            foreach (var item in shapeList) {
                if (item != null && item.gameObject != null)
                    Object.DestroyObject(item.gameObject);
            }
            shapeList.Clear();
            // createdNum is reset only when items existed, since an empty list returns early.
            createdNum = 0;
        }
    }

}
