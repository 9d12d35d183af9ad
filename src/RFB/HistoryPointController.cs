/*
 * Shows recent results as a row of at most lineCount points created through the template
 * pointShow. Until the row is full, each new point takes the next slot. After that, every point
 * moves to the position of the one before it, the oldest is destroyed and the new point takes the
 * last slot, so the row scrolls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RFB {
    public class HistoryPointController : MonoBehaviour {

        public HistoryPointShow pointShow;

        private float creationGap;  //每个小物体产生的间隔
        private int createdNum;
        private float distance;  //两个中心点的x方向偏移距离；
        private Vector2 startPos = Vector2.zero;

        List<HistoryPointShow> pointCount = new List<HistoryPointShow>();

        void Awake () {
            //这个组件没关系，因为获取关联的其他组件是需要名字的，具体让谁去获取 没有影响；
            pointShow = transform.FindChild("demo").GetComponent<HistoryPointShow>();
            CleanShow();   //重新获取对象需要删除已有对象 ，不然ui界面会有两份；

            pointCount.Clear();

            creationGap = pointShow.moveTime;
            createdNum = 0;
            GetAllPosition();
        }

        void GetAllPosition () {

            if (pointShow == null) {
                return;
            }

            // The slot spacing and first slot position are read once here and passed to every new
            // point.
            distance = pointShow.GetXDistance(pointShow.lineCount);
            RectTransform start = pointShow.start.GetComponent<RectTransform>();
            if (start == null) {
                return;
            }
            startPos = start.anchoredPosition;
        }

        public void CreateNewHistoryPoint (byte redOrBlack) {
           if(pointShow == null) {
                return;
            }
            // Example with lineCount 5: points 1 to 4 move to the positions of points 0 to 3,
            // point 0 is destroyed, the new point takes slot 4, and RemoveAt(0) trims the list
            // back to 5.
            if(pointCount.Count == pointShow.lineCount) {
                for (int i = pointCount.Count - 1; i > 0;i--) {
                    Vector3 pre = pointCount[i - 1].transform.localPosition;

                    pointCount[i].Move(pre);
                }
                Object.DestroyObject(pointCount[0].gameObject);
            }
            HistoryPointShow newpoint = pointShow.ShowNewPoint(redOrBlack, createdNum, distance, startPos);
            // createdNum stops at lineCount - 1, so once the row has filled, every new point uses
            // the last slot.
            if(createdNum < pointShow.lineCount - 1) {
                createdNum++;
            }
            pointCount.Add(newpoint);
            if (pointCount.Count > pointShow.lineCount) {
                pointCount.RemoveAt(0);
            }
        }

        public void CleanShow () {
            foreach (var item in pointCount) {
                if (item != null && item.gameObject != null) {
                    Object.DestroyObject(item.gameObject);
                }
            }

            pointCount.Clear();
            createdNum = 0;
        }

        public void InitHistoryShow (List<byte> source) {

            if (source == null) {
                return;
            }

            // Empty lists and lists longer than the row are ignored, leaving the current points in
            // place.
            if (source.Count > pointShow.lineCount || source.Count < 1) {
                return;
            }

            CleanShow();

            int num = source.Count < pointShow.lineCount ? source.Count : pointShow.lineCount;

            for (int i = 0; i < num; i ++) {
                CreateNewHistoryPoint(source[i]);
                
            }
        }

        void OnDestroy () {
            pointCount.Clear();
            pointCount = null;
        }
    }

}
