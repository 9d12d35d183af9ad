/*
 * Coordinates the history views: the road grid, the point and shape rows on both the desk and the
 * history page, and the win-rate chart. InitHistoryInfo clears the views and rebuilds each from
 * the full result and shape lists. AddNewHistory pushes one round to every view. The return button
 * hides the panel and raises a SHOW_BLACK_BG event with 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RFB {
    /// <summary>
    /// 处理历史界面展示
    /// </summary>
    public class HistoryShowController : MonoBehaviour {
        /// <summary>
        /// Passed to GetUsefulList along with each raw list to derive the data that is displayed.
        /// </summary>
        private const byte defaultValue = 255;
        /// <summary>
        /// 界面退出按钮
        /// </summary>
        public Button returnBtn;
        /// <summary>
        /// 历史界面的面板
        /// </summary>
        public GameObject panel;

        /// <summary>
        /// 长投路单
        /// </summary>
        public HistoryPathController pathController;

        /// <summary>
        /// 桌面上的大眼仔
        /// </summary>
        public HistoryPointController deskPointController;
        /// <summary>
        /// 历史界面的大眼仔
        /// </summary>
        public HistoryPointController pagePointController;

        /// <summary>
        /// 桌面的牌路
        /// </summary>
        public HistoryShapeController deskShapeController;

        /// <summary>
        /// 历史页面的牌路
        /// </summary>
        public HistoryShapeTwoController pageShapeController;

        /// <summary>
        /// 历史面板的走势图
        /// </summary>
        public HistoryWinrateShow winRateController;

        void Awake () {
            if (returnBtn != null) {
                returnBtn.onClick.AddListener(CloseHistoryPage);
            }
        }

        void CloseHistoryPage () {
            panel.SetActive(false);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(new SHOW_BLACK_BG(0));
        }



        public void InitHistoryInfo (List<byte> pointData, List<byte> shapsData) {

            CleanData();

            //当前大眼仔和牌路哪个有效，最后一个，上一个大眼仔，最左边的是高度；
            //所有的数据处理过后，存在本地数据里，刷新时只是改变值，
            //长投路单的，不满20个，最后排起；满20个的话，需要重新排列；但是是需要不用刷新
            //牌路和大眼仔，都不满20个，直接排列显示；满20个刷新，重新排列；
            //显示走势图时，一个新的，显示一个走势图；刷新，重新排列；

            //开奖结果
            int startIndex;
            // The 20 passed here matches the grid width in HistoryPathController.
            GetSperateNums.GetLineNums(pointData, out startIndex, 20);
            List<byte> usefulData = GetSperateNums.GetUsefulList(pointData, defaultValue);
            pathController.InitWholeHistory(usefulData, startIndex);

            // Each view gets a list sized by its own lineCount, because its init method ignores
            // lists longer than its row.
            List<byte> deskPoint = GetSperateNums.GetByteListByCount(usefulData, deskPointController.pointShow.lineCount);
            deskPointController.InitHistoryShow(deskPoint);
            List<byte> pagePoint = GetSperateNums.GetByteListByCount(usefulData, pagePointController.pointShow.lineCount);
            pagePointController.InitHistoryShow(pagePoint);

            List<byte> usefulData2 = GetSperateNums.GetUsefulList(shapsData, defaultValue);
            List<byte> deskShape = GetSperateNums.GetByteListByCount(usefulData2, deskShapeController.shapeShow.lineCount);
            deskShapeController.InitHistoryShape(deskShape);
            List<byte> pageShape = GetSperateNums.GetByteListByCount(usefulData2, pageShapeController.shapeShow.lineCount);
            pageShapeController.InitHistoryShape(pageShape);

            //红蓝数目也得需要有效数据，不能保留-1，默认使用上个界面上的开奖结果，长度为20
            List<byte> winRateShow = GetSperateNums.GetByteListByCount(usefulData, 20);
            // A null list from GetByteListByCount switches the chart to its no-data display.
            if(winRateShow == null) {
                winRateController.NoDataShow();
            } else {
                winRateController.InitWinRate(winRateShow.ToArray());
            }

        }

        /// <summary>
        /// 添加一局的数据
        /// </summary>
        /// <param name="data"></param>
        public void AddNewHistory (HistoryData data) {

            // The result byte feeds the road, both point rows and the chart; the card shape byte
            // feeds both shape rows.
            pathController.InsertOneHistory(data.historyMap);
            deskPointController.CreateNewHistoryPoint(data.historyMap);
            pagePointController.CreateNewHistoryPoint(data.historyMap);
            deskShapeController.CreateNewShapeItem(data.cardShape);
            pageShapeController.CreateNewShapeItem(data.cardShape);
            winRateController.UpdateWinRate(data.historyMap);
        }

        /// <summary>
        /// The chart is not cleared here; InitHistoryInfo resets it through InitWinRate or
        /// NoDataShow.
        /// </summary>
        public void CleanData () {
            pathController.CleanShow();
            deskPointController.CleanShow();
            pagePointController.CleanShow();
            deskShapeController.CleanShow();
            pageShapeController.CleanShow();
        }

        void OnDestroy () {
            if (returnBtn != null) {
                returnBtn.onClick.RemoveListener(CloseHistoryPage);
            }
        }

    }

}
