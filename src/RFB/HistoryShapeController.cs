/*
 * Keeps a scrolling row of card-shape items created through the template found among the children.
 * Each new item takes the next slot until the row holds lineCount items. From then on, items move
 * to their predecessor's position, the oldest is destroyed and the new item lands in the last
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RFB {
    public class HistoryShapeController : MonoBehaviour {

        public HistoryShapeShow shapeShow;
        private float creationGap;   //允许再次创建的时间，
        private int createdNums;  //可以创建的数目,在变大的时间轴上。
        //用于移动物体
        List<HistoryShapeShow> shapeList = new List<HistoryShapeShow>();

        void Awake () {
            shapeShow = transform.GetComponentInChildren<HistoryShapeShow>();
            creationGap = shapeShow.moveTime;
            createdNums = 0;
            CleanShow();
        }

        public void CreateNewShapeItem (byte data) {
            if(shapeShow == null) {
                return;
            }
            // When full, items shift one slot toward index 0 and the first is destroyed. The list
            // is trimmed only once it holds more than 7 entries.
            if(shapeList.Count == shapeShow.lineCount) {
                for (int i = shapeList.Count - 1; i > 0; i--) {
                    Vector3 pre = shapeList[i - 1].transform.localPosition;
                    shapeList[i].Move(pre);
                }
                Object.DestroyObject(shapeList[0].gameObject);


            }

            HistoryShapeShow newShape = shapeShow.ShowNewShape(data, createdNums);
            // The placement index stops at lineCount - 1, so once the row is full, each new item
            // lands in the last slot.
            if (createdNums < shapeShow.lineCount - 1) {
                createdNums++;
            }
            shapeList.Add(newShape);

            if (shapeList.Count > 7) {
                shapeList.RemoveAt(0);
            }
        }

        /// <summary>
        /// 出要创建的次数
        /// </summary>
        public void InitHistoryShape (List<byte> resource) {

            if (resource == null) {
                return;
            }

            // Empty lists and lists longer than the row are rejected, leaving the shown items
            // untouched.
            if(resource.Count > shapeShow.lineCount || resource.Count < 1) {
                return;
            }

            CleanShow();

            for (int i = 0; i < resource.Count; i ++) {
                CreateNewShapeItem(resource[i]);
            }
        }

        public void CleanShow () {

            createdNums = 0;
            // createdNums is reset even when there is nothing to destroy.
            if(shapeList == null || shapeList.Count < 1) {
                return;
            }

            foreach (var item in shapeList) {
                if (item != null && item.gameObject != null)
                    Object.DestroyObject(item.gameObject);
            }
            shapeList.Clear();
        }

        void Update () {
            creationGap += Time.deltaTime;
        }


    }
}
