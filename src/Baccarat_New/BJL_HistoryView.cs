/*
 * Runs the history/rules/operation panel on the OtherPages object and draws the recent-results map
 * on its history page. ShowHistoryPanel opens the panel on a chosen tab, the three toggles switch
 * pages, and the return button or the dimming background closes it. RefeshHistoryPage takes
 * BJL_Gameconfig.Instance.HistoryList and passes it to the SetHistoryData coroutine. That
 * coroutine updates the three win counters and lays the results out as a snaking path of pooled
 * clones, with the newest result first. The pool grows on demand in index order, and its clones
 * are destroyed with this view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat_New
{
    public class BJL_HistoryView : RichBehaver
    {
        /// <summary>
        /// 历史面板
        /// </summary>
        private GameObject HistoryPanel;
        /// <summary>
        /// The template cloned for every map item; clones go under the template's parent.
        /// </summary>
        private GameObject HistoryDemo;
        private RectTransform RectContent;
        private GameObject HistoryPage;
        private GameObject RulesPage;
        private GameObject OperationPage;

        private Toggle historyBtn;
        private Toggle rulesBtn;
        private Toggle operationBtn;

        Text ZhuangNum;
        Text XianNum;
        Text HeNum;

        Button ReturnBtn;
        Button BlackBgBtn;

        BJL_HistoryContent content;

        /// <summary>
        /// 历史记录对象池
        /// </summary>
        List<GameObject> HistoryItemPool = new List<GameObject>();
        /// <summary>
        /// Layout constants in anchored-position units. Xdistance is the column step and Ydistance
        /// the row step, startY is the first row's y, and LeftX (1162) and rightX (46) are the two
        /// x bounds the rows run between.
        /// </summary>
        float Xdistance = 93;
        float Ydistance = 100;
        float LeftX = 1162;
        float startY = -63;
        float rightX = 46;

        /// <summary>
        /// Objects are bound in Awake, which runs before any Start, so the panel can be opened from
        /// other components' handlers.
        /// </summary>
        private void Awake()
        {
            BindObjects();
            BindEvents();
        }
        private void OnDestroy()
        {
            // Every pooled clone is destroyed before the list is cleared.
            int count = HistoryItemPool.Count;  
            for (int i = 0; i < count; i++)
            {
                 GameObject.DestroyObject( HistoryItemPool[i]);
            }
            if (count > 0)
            {
                HistoryItemPool.RemoveRange(0, count);
            }
        }
        /// <summary>
        /// 显示规则界面 index：0 历史记录 1 规则界面
        /// </summary>
        public void ShowHistoryPanel(int index)
        {
            // The background and the panel are shown even for an index outside 0 to 2, and such an
            // index leaves the pages as they were.
            BlackBgBtn.gameObject.SetActive(true);
            HistoryPanel.SetActive(true);
            switch (index)
            {
                case 0:
                    // Setting isOn can fire the toggles' onValueChanged handlers, which also
                    // switch pages. The SetActive calls after them fix the final page state,
                    // whatever order those handlers ran in.
                    historyBtn.isOn = true;
                    rulesBtn.isOn = false;
                    operationBtn.isOn = false;

                    HistoryPage.SetActive(true);
                    RulesPage.SetActive(false);
                    OperationPage.SetActive(false);
                    break;
                case 1:
                    historyBtn.isOn = false;
                    rulesBtn.isOn = true;
                    operationBtn.isOn = false;

                    HistoryPage.SetActive(false);
                    RulesPage.SetActive(true);
                    OperationPage.SetActive(false);
                    break;
                case 2:
                    historyBtn.isOn = false;
                    rulesBtn.isOn = false;
                    operationBtn.isOn = true;

                    HistoryPage.SetActive(false);
                    RulesPage.SetActive(false);
                    OperationPage.SetActive(true);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 绑定UI对象
        /// </summary>
        public void BindObjects()
        {
            HistoryPanel = SearchChild<Transform>(transform, "HistoryPanel").gameObject;
            HistoryPage = SearchChild<Transform>(HistoryPanel.transform, "HistoryPage").gameObject;
            RulesPage = SearchChild<Transform>(HistoryPanel.transform, "RulesPage").gameObject;
            OperationPage = SearchChild<Transform>(HistoryPanel.transform, "OperationPage").gameObject;



            // These paths are relative to HistoryPanel or HistoryPage, so those must be bound
            // before the lookups below.
            HistoryDemo = SearchChild<Transform>(HistoryPage.transform, "content/demo").gameObject;

            historyBtn = SearchChild<Toggle>(HistoryPanel.transform, "Buttons/history");
            rulesBtn = SearchChild<Toggle>(HistoryPanel.transform, "Buttons/Rules");
            operationBtn = SearchChild<Toggle>(HistoryPanel.transform, "Buttons/Operation");

            ZhuangNum = SearchChild<Text>(HistoryPage.transform, "zhuang/Text");
            XianNum = SearchChild<Text>(HistoryPage.transform, "xian/Text");
            HeNum = SearchChild<Text>(HistoryPage.transform, "he/Text");

            ReturnBtn = SearchChild<Button>(HistoryPanel.transform, "bg/ReturnBtn");//关闭按钮
            BlackBgBtn = SearchChild<Button>(transform, "blackBG");
            RectContent = SearchChild<RectTransform>(HistoryPage.transform, "content");
            content = transform.GetComponent<BJL_HistoryContent>();
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvents()
        {
            historyBtn.onValueChanged.AddListener(showHistoryPage);
            rulesBtn.onValueChanged.AddListener(showRulesPage);
            operationBtn.onValueChanged.AddListener(showOperationPage);

            ReturnBtn.onClick.AddListener(closeThisPage);
            BlackBgBtn.onClick.AddListener(closeThisPage);
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefeshHistoryPage()
        {
            // Drawing only happens while both the panel and the history page are active and there
            // is at least one result; otherwise the map keeps its last drawn state.
            if (HistoryPanel.activeSelf && HistoryPage.activeSelf && BJL_Gameconfig.Instance.HistoryList.Count > 0)
            {
                StartCoroutine(SetHistoryData(BJL_Gameconfig.Instance.HistoryList.ToArray()));
            }
        }

        private void closeThisPage()
        {
            HistoryPanel.SetActive(false);
            BlackBgBtn.gameObject.SetActive(false);
        }

        private void showOperationPage(bool isOn)
        {
            // A call with isOn false shows the other two pages, so only one page stays visible
            // when the last call comes with true.
            HistoryPage.SetActive(!isOn);
            RulesPage.SetActive(!isOn);
            OperationPage.SetActive(isOn);
        }

        private void showRulesPage(bool isOn)
        {
            HistoryPage.SetActive(!isOn);
            RulesPage.SetActive(isOn);
            OperationPage.SetActive(!isOn);
        }

        private void showHistoryPage(bool isOn)
        {
            HistoryPage.SetActive(isOn);
            RulesPage.SetActive(!isOn);
            OperationPage.SetActive(!isOn);
        }
        /// <summary>
        /// 根据服务器数据设置历史报表数据
        /// </summary>
        /// <param name="data">数据</param>
        public IEnumerator SetHistoryData(int[] data)
        {
            //设置次数--------------------
            SetHistoryCount(data);
            // Both steps run as soon as the coroutine starts; the yield only delays its end by one
            // frame.
            SetHistoryMap(data);
            yield return null;
        }
        /// <summary>
        /// 设置地图
        /// </summary>
        /// <param name="data"></param>
        private void SetHistoryMap(int[] data)
        {
            // Every pooled item is hidden first, and SetItemData turns back on only those drawn
            // this time, so leftovers from a longer earlier history stay hidden.
            for (int j = 0; j < HistoryItemPool.Count; j++)
            {
                if (HistoryItemPool[j] != null)
                {
                    HistoryItemPool[j].SetActive(false);
                }
            }
            // Walks from the last result back to the first, so the last array entry gets map index
            // 0. For data [1, 0, 2], i=2 draws 2 at index 0, i=1 draws 0 at index 1 and i=0 draws
            // 1 at index 2.
            for (int i = data.Length - 1; i > -1; i--)
            {
                if (data[i] == -1)
                {
                    // The first -1 met on this backward walk ends the drawing, so no entry before
                    // it is drawn, and a -1 in the last position draws nothing at all.
                    return;
                }
                int index = data.Length - 1 - i;
                // Indices arrive as 0, 1, 2 and so on, and QueryItem relies on that order when it
                // appends.
                GameObject item = QueryItem(index);
                SetItemData(index, data[i]);
                // Array position 0 is the last entry drawn. Its two side lines are hidden after
                // SetItemData has set them, so the path ends at this item.
                if (i == 0)
                {
                    item.transform.FindChild("left").gameObject.SetActive(false);
                    item.transform.FindChild("left (1)").gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 设置获胜次数
        /// </summary>
        /// <param name="data"></param>
        private void SetHistoryCount(int[] data)
        {
            int Xian = 0;
            int Zhuang = 0;
            int He = 0;
            // Counting skips every -1, reading from the start; the map instead reads from
            // the end.
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == -1)
                {
                    continue;
                }
                else if (data[i] == 0)
                {
                    Xian++;
                }
                else if (data[i] == 1)
                {
                    Zhuang++;
                }
                else
                {
                    // Any value other than -1, 0 or 1 counts toward He.
                    He++;
                }
            }
            ZhuangNum.text = Zhuang.ToString();
            XianNum.text = Xian.ToString();
            HeNum.text = He.ToString();
        }
        /// <summary>
        /// 创建项
        /// </summary>
        /// <param name="index"></param>
        private void CreateItem(int index = -1)
        {
            // A clone is always instantiated, then either stored in an empty slot at index or
            // appended when index is -1. An appended clone is named after its new list position,
            // for example item5 for the sixth.
            GameObject item = GameObject.Instantiate(HistoryDemo);
            item.transform.SetParent(HistoryDemo.transform.parent);
            item.transform.localScale = Vector3.one;
            if (index != -1 && index < HistoryItemPool.Count)
            {
                if (HistoryItemPool[index] == null)
                {
                    HistoryItemPool[index] = item;
                    item.name = string.Format("item{0}", index);
                }
            }
            else if (index == -1)
            {
                HistoryItemPool.Add(item);
                item.name = string.Format("item{0}", HistoryItemPool.Count - 1);
            }
        }
        /// <summary>
        /// 根据数据设置显示
        /// </summary>
        /// <param name="index"></param>
        /// <param name="data"></param>
        private void SetItemData(int index, int data)
        {
            //背景
            Image bg = null;
            //左线
            Image lineleft = null;
            //右线
            Image lineright = null;
            //下线
            Image linedown = null;
            // Child lookups happen only for an existing slot; the caller passes indices that
            // QueryItem has already filled.
            if (index < HistoryItemPool.Count)
            {
                if (HistoryItemPool[index] != null)
                {
                    bg = SearchChild<Image>(HistoryItemPool[index].transform, "Image");
                    lineleft = SearchChild<Image>(HistoryItemPool[index].transform, "left");
                    lineright = SearchChild<Image>(HistoryItemPool[index].transform, "left (1)");
                    linedown = SearchChild<Image>(HistoryItemPool[index].transform, "down");
                }
            }
            SetBG(data, bg);
            // Line visibility and position depend only on index; for example, index 11 shows only
            // the down line.
            lineleft.gameObject.SetActive(IsShowLeftLine(index));
            lineright.gameObject.SetActive(IsShowRightLine(index));
            linedown.gameObject.SetActive(IsShowDownLine(index));
            HistoryItemPool[index].GetComponent<RectTransform>().anchoredPosition = SetPosition(index);
            HistoryItemPool[index].gameObject.SetActive(true);

        }
        /// <summary>
        /// 设置背景
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bg"></param>
        private void SetBG(int data, Image bg)
        {
            if (data == 0)
            {
                bg.sprite = ResourceCacheManager.Instance.GetSprite("historyXian");
            }
            else if (data == 1)
            {
                bg.sprite = ResourceCacheManager.Instance.GetSprite("historyZhuang");
            }
            else
            {
                bg.sprite = ResourceCacheManager.Instance.GetSprite("historyHe");
            }
        }
        /// <summary>
        /// 是否显示左线
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsShowLeftLine(int index)
        {
            // The left line is hidden for indices 11–24, 37–50 and 63, and every other index shows
            // it.
            if (index >= 11 && index <= 24 || index >= 37 && index <= 50 || index == 63)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 是否显示右线
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsShowRightLine(int index)
        {
            // The right line is hidden for 0–11, 24–37 and 50–63. At the turning indices 11, 24,
            // 37 and 50, both side lines are off.
            if (index >= 0 && index <= 11 || index >= 24 && index <= 37 || index >= 50 && index <= 63)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 是否显示下线
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsShowDownLine(int index)
        {
            // The down line shows only at the four indices where the path drops to the next row.
            if (index == 11 || index == 24 || index == 37 || index == 50)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取位置
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Vector2 SetPosition(int index)
        {
            // Rows hold indices 0–11, 12–24, 25–37, 38–50 and 51 onward, each row 100 lower than
            // the one before, with alternating direction. Index 0 sits at x 1069 and index 11 at x
            // 46. Index 12 is at x 46 one row down and index 24 at x 1162, then index 25 starts
            // again at x 1162 and moves left.
            if (index < 12)
            {
                return new Vector2(LeftX - Xdistance * (index + 1), startY);
            }
            else if (index < 25)
            {
                return new Vector2(rightX + (index - 12) * Xdistance, startY - Ydistance);
            }
            else if (index < 38)
            {
                return new Vector2(LeftX - Xdistance * (index - 25), startY - Ydistance * 2);
            }
            else if (index < 51)
            {
                return new Vector2(rightX + (index - 38) * Xdistance, startY - Ydistance * 3);
            }
            else
            {
                // Every index from 51 up uses this row formula; for example, index 63 lands at x
                // 46.
                return new Vector2(LeftX - Xdistance * (index - 51), startY - Ydistance * 4);
            }
        }

        /// <summary>
        /// 查询图形的实例化
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private GameObject QueryItem(int index)
        {
            // A null slot inside the pool is refilled in place. An index at or past Count appends
            // one clone, which lands at index only when index equals Count.
            if (index < HistoryItemPool.Count)
            {
                if (HistoryItemPool[index] == null)
                {
                    CreateItem(index);
                }
            }
            else
            {
                CreateItem();
            }
            return HistoryItemPool[index];
        }
    }

}
