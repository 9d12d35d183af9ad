/*
 * Draws a road-style history grid of yCount rows by xCount columns, built from child cells found
 * by name. A result equal to the previous one continues the current column downward, sliding right
 * along a row when it cannot go down. A different result starts a new column on the top row. Three
 * cursors track the current top-row column and the last cell drawn, and their setters clamp them
 * to the grid. When the top row is full, the grid is cleared and redrawn from a later start index
 * so the newest columns stay visible.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RFB {
    public class HistoryPathController : MonoBehaviour {

        /// <summary>
        /// Grid width; reaching its last column on the top row triggers a full redraw.
        /// </summary>
        private static int xCount = 20;      //x最大可显示的数目
        private static int yCount = 6;       //从上往下，y的坐标从小到大;默认6
        /// <summary>
        /// Indexed as [row, column]. FindChild fills it from children named with the row digit
        /// followed by the column digits; for example, row 2 column 13 is "213".
        /// </summary>
        private HistoryPathShow[,] historyItem = new HistoryPathShow[yCount, xCount];
        /// <summary>
        /// The value -1 means nothing is drawn yet; SetThreeValue moves these cursors to the next
        /// top-row column.
        /// </summary>
        private int crtYFilled = -1;
        private int crtXFilled = -1;
        private int crtLine1Filled = -1;
        List<byte> localHistoryData = new List<byte>(); 


        int CrtYFilled {
            get {
                return crtYFilled;
            }
            set {
                // Values at or past the limit clamp to the last index; for example, 6 becomes 5,
                // so the cursors stay inside the grid.
                if (value < yCount) {
                    crtYFilled = value;
                } else {
                    crtYFilled = yCount -1;
                }
            }
        }

        int CrtXFilled {
            get {
                return crtXFilled;
            }
            set {
                if(value < xCount) {
                    crtXFilled = value;
                } else {
                    crtXFilled = xCount - 1;
                }
            }
        }

        int CrtLine1Filled {
            get {
                return crtLine1Filled;
            }
            set {
                if (value < xCount) {
                    crtLine1Filled = value;
                } else {
                    crtLine1Filled = xCount - 1;
                }
            }
        }

        void Awake () {
            FindChild();
            // Hides the parent until other code shows it.
            transform.parent.gameObject.SetActive(false);
        }

        void FindChild () {

            for (int y = 0; y < yCount; y++) {
                for (int x = 0; x < xCount; x++) {
                    string tmp = string.Format("{0}{1}", y, x);
                    // Every cell must exist as a child with a HistoryPathShow, or the lookup
                    // throws. Each cell starts hidden.
                    historyItem[y, x] = transform.FindChild(tmp).GetComponent<HistoryPathShow>();
                    historyItem[y, x].Hide();
                }
            }

        }

        /// <summary>
        /// Draws resourceData from startIndex onward, comparing each entry with the one before it.
        /// The list reference itself is kept as the local history, so later inserts append to the
        /// caller's list. An empty list or a startIndex past the end draws nothing. The cursors are
        /// not reset here, so drawing continues from wherever they stand.
        /// </summary>
        public void InitWholeHistory (List<byte> resourceData, int startIndex) {
            //初始化时，需要计算当前第一列开始出现的位置，则根据这个位置去取数组，再初始化三个；显示满了之后，要把后面的拿来刷新；
            if (resourceData == null ||resourceData.Count < 1) {
                return;
            }

            // Stored before the startIndex check, so even an out-of-range start replaces the local
            // history.
            localHistoryData = resourceData;

            if(resourceData.Count <= startIndex) {
                return;
            }
            if (historyItem == null || historyItem[0, 0] == null) {
                FindChild();
            }

            // Draws resourceData[startIndex] and then continues from startIndex + 1.
            SetSingleHistoryImg(historyItem[0,0],resourceData[startIndex]); //第一个
            // Advances the top-row cursor one column and makes that column's top cell the last
            // cell drawn.
            SetThreeValue();                                       //刷新第一列坐标

            for (int i = startIndex + 1; i < resourceData.Count; i++) {
                // For example, data 1,1,2 from start 0 with fresh cursors: the first 1 goes to
                // (0,0), the second 1 goes down to (1,0), and 2 opens column 1 at (0,1).
                if (resourceData[i] == resourceData[i - 1]) {
                    SetContinuousImg(resourceData[i]);
                } else {
                    SetScatterImg(resourceData[i]);
                }
            }
        }

        public void InsertOneHistory(byte latestData) {

            // 一个变化之后，三个坐标也要变化，有一个图标满了之后，也是根据数组刷新；或者根据前面两个确定第一个的初始坐标
            //获取本地存储的哪里存储数据；
            if (CrtLine1Filled >= xCount - 1) {
                InitWholeHistoryWhenFull(latestData);
            }
            else {

                /*判断是否连续，如果连续，需要判断是否可以往下走一阶
                //1，第一排填满最右过边的话，往下走一阶；否则在第一行正常条件；
                //2, 依次往下走；所以判断是否需要往下走，
                //3, 如果不连续，需要判断是换列还是正常走；如果要判断往右走，判断Y轴坐标，确定换一行还是正常换；
                //4, x的计算，有一个连续，x+1;   三个一行完之后，x的坐标又要变为第一行；

                //想象一个镜像，y往上走，x往右边走，判断连续和不连续的话，需要上一个数据和当前数据比较；
                //连续就往下或者往右，不连续直接换行
                //x的坐标只有在换行的时候才会变化。需要定义变量来记录当前的三个的坐标。*/

                if ((localHistoryData == null || localHistoryData.Count< 1)) {
                    Debug.LogError("本地历史数据为空！");
                    SetScatterImg(latestData);
                } else if (localHistoryData[localHistoryData.Count - 1] == latestData) {
                    SetContinuousImg(latestData);
                } else {
                    SetScatterImg(latestData);
                }

                // Appended after drawing because the comparison above needs the previous last
                // entry.
                localHistoryData.Add(latestData);
            }

        }

        /// <summary>
        /// The cursors are reset to -1 and the cells hidden first, because InitWholeHistory draws
        /// from the current cursors and only fills hidden cells. GetLineNums chooses startIndex for
        /// xCount columns.
        /// </summary>
        void InitWholeHistoryWhenFull(byte latestData) {

            localHistoryData.Add(latestData);

            CrtXFilled = -1;
            CrtYFilled = -1;
            CrtLine1Filled = -1;
            int  startIndex;
            GetSperateNums.GetLineNums(localHistoryData, out startIndex, xCount);
            CleanShow();
            InitWholeHistory(localHistoryData, startIndex);

            // Beyond 200 entries, the part before startIndex, which is no longer drawn, is
            // dropped.
            if(localHistoryData.Count > 200) {
                localHistoryData.RemoveRange(0, startIndex);
            }

        }

        void SetScatterImg(byte data) {
            // 换列
           if (!historyItem[0, CrtLine1Filled + 1].gameObject.activeSelf) {
                SetSingleHistoryImg(historyItem[0, CrtLine1Filled +1],data);
                SetThreeValue();
            } 


        }

        void SetSingleHistoryImg (HistoryPathShow go, byte index) {
            go.ShowPath(index);
        }

        void SetContinuousImg (byte data) {
            // 1，Y能不能往下走；ifnot, X能不能往右走；if not,//往右换一行；往左换一行；
            if(CrtYFilled +1 < yCount) {
                if (!historyItem[CrtYFilled + 1, crtXFilled].gameObject.activeSelf) {
                    SetSingleHistoryImg(historyItem[CrtYFilled + 1, CrtXFilled], data);
                    CrtYFilled++;
                } else {
                    if(CrtXFilled +1 < xCount) {
                        if (!historyItem[CrtYFilled, CrtXFilled + 1].gameObject.activeSelf) {
                            SetSingleHistoryImg(historyItem[CrtYFilled, CrtXFilled + 1], data);
                            CrtXFilled++;
                        } else {
                            Debug.LogError("出问题了！右边可能没有初始化成功！");
                        }
                    } else {
                        return;
                    }
                    
                }
            } else {
                if(CrtXFilled + 1 < xCount)
                    if (!historyItem[CrtYFilled, CrtXFilled + 1].gameObject.activeSelf) {
                    SetSingleHistoryImg(historyItem[CrtYFilled, CrtXFilled + 1], data);
                    CrtXFilled++;
                }
            }
        }

        /// <summary>
        /// Moves to the next top-row column and makes its top cell the last cell drawn.
        /// </summary>
        void SetThreeValue () {
            CrtLine1Filled++;
            CrtXFilled = CrtLine1Filled;   
            CrtYFilled = 0;
        }

        void OnDestroy () {
            historyItem = null;
            localHistoryData = null;
        }

        public void CleanShow () {
            foreach (var item in historyItem) {
                item.Hide();
            }
        }

    }

}
