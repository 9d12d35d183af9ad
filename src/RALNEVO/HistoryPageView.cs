/*
 * Runs a modal panel with three tabs (history, rules and operation) layered over a full-screen
 * background button. InitShow opens the panel on one tab by setting all toggles and pages
 * together. After that, each toggle handler keeps its page's visibility equal to its toggle state,
 * and both close paths hide the panel and the background. SetHistoryData draws result rows by
 * reusing existing "clone" siblings of a demo row before instantiating new copies. SetODD fills
 * the rules text with a fixed explanation followed by the supplied odds string.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RALNEVO
{
    public class HistoryPageView : ViewBehaviour
    {
        Toggle historyBtn;
        Toggle rulesBtn;
        Toggle operationBtn;
        Button returnBtn;
        Button bgBtn;

        GameObject panel;
        GameObject historyPanel;
        GameObject operationPanel;
        GameObject rulesPanel;

        GameObject historyDemo;

        Sprite winSP;
        Sprite loseSP;

        Text ODD;

        protected override void BindObjects()
        {
            base.BindObjects();
            bgBtn = RichBehaver.SearchChild<Button>(transform, "BG");
            panel = RichBehaver.SearchChild<Transform>(transform, "HistoryPanel").gameObject;
            historyBtn = RichBehaver.SearchChild<Toggle>(panel.transform, "Buttons/history");
            rulesBtn = RichBehaver.SearchChild<Toggle>(panel.transform, "Buttons/Rules");
            operationBtn = RichBehaver.SearchChild<Toggle>(panel.transform, "Buttons/Operation");
            returnBtn = RichBehaver.SearchChild<Button>(panel.transform, "bg/ReturnBtn");

            historyPanel = RichBehaver.SearchChild<Transform>(panel.transform, "HistoryPage").gameObject;
            operationPanel = RichBehaver.SearchChild<Transform>(panel.transform, "OperationPage").gameObject;
            rulesPanel = RichBehaver.SearchChild<Transform>(panel.transform, "RulesPage").gameObject;

            historyDemo = RichBehaver.SearchChild<Transform>(historyPanel.transform, "content/demo").gameObject;
            // The win and lose sprites are read once from the demo row's children "0" and "1".
            // Rows can then be given either sprite without looking anything up again.
            winSP = RichBehaver.SearchChild<Image>(historyDemo.transform, "0").sprite;
            loseSP = RichBehaver.SearchChild<Image>(historyDemo.transform, "1").sprite;

            ODD = RichBehaver.SearchChild<Text>(rulesPanel.transform, "Scroll View/Viewport/Content/ODD");
        }

        protected override void BindEvents()
        {
            base.BindEvents();
            // The background closes through CloseThisPage2, which plays no sound. The return
            // button's CloseThisPage adds the "Button" sound.
            bgBtn.onClick.AddListener(CloseThisPage2);
            returnBtn.onClick.AddListener(CloseThisPage);
            historyBtn.onValueChanged.AddListener(ShowhistoryPage);
            rulesBtn.onValueChanged.AddListener(ShowRulesPage);
            operationBtn.onValueChanged.AddListener(ShowOperationPage);
        }

        void CloseThisPage2()
        {
            panel.SetActive(false);
            bgBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each tab handler copies its toggle state onto its page and plays a sound only on turning
        /// on. A tab switch therefore gives a single sound, from the newly selected toggle.
        /// </summary>
        void ShowOperationPage(bool isOn)
        {
            operationPanel.gameObject.SetActive(isOn);
            if (isOn) Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void ShowRulesPage(bool isOn)
        {
            rulesPanel.gameObject.SetActive(isOn);
            if (isOn) Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void ShowhistoryPage(bool isOn)
        {
            historyPanel.gameObject.SetActive(isOn);
            if (isOn) Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        void CloseThisPage()
        {
            panel.SetActive(false);
            bgBtn.gameObject.SetActive(false);
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Button");
        }

        /// <summary>
        /// 初始化展示页面
        /// </summary>
        /// <param name="code"></param>
        public void InitShow(PageCode code)
        {
            // Any code not listed falls back to the history tab, the same as PageCode.HistoryPage.
            switch (code)
            {
                case PageCode.HistoryPage:
                    SetBtnAndPage(true, false, false);
                    break;
                case PageCode.RulesPage:
                    SetBtnAndPage(false, true, false);
                    break;
                case PageCode.OperationPage:
                    SetBtnAndPage(false, false, true);
                    break;
                default:
                    SetBtnAndPage(true, false, false);
                    break;
            }

            panel.SetActive(true);
            bgBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// In Unity, setting Toggle.isOn raises onValueChanged only when the value actually
        /// changes, which can also trigger the tab sound. The explicit SetActive calls below make
        /// sure all three pages match even when a toggle's value was already right.
        /// </summary>
        void SetBtnAndPage(bool showH, bool showR, bool showO)
        {
            historyBtn.isOn = showH;
            rulesBtn.isOn = showR;
            operationBtn.isOn = showO;

            historyPanel.SetActive(showH);
            rulesPanel.SetActive(showR);
            operationPanel.SetActive(showO);
        }

        /// <summary>
        /// 设置历史记录的数据
        /// </summary>
        /// <param name="data"></param>
        public void SetHistoryData(sbyte[] data)
        {
            // Clones left over from the previous call are collected first, so their rows are
            // reused instead of instantiated again.
            AddItemToList();
            // The data is read backwards in groups of four, with y as the last index of each
            // group. For length 8, y = 7 covers data[4..7] and y = 3 covers data[0..3]. A row is
            // created only when data[y] is nonzero.
            for (int y = data.Length - 1; y > -1; y -= 4)
            {
                GameObject oneItemTF = null;
                if (data[y] != 0)
                {
                    oneItemTF = CreateHistory();
                }

                // z running from 3 down to 0 maps data[y-3] to child "0" through data[y] to child
                // "3". Zero entries are skipped and keep whatever sprite the row had. Negative
                // values get the lose sprite and positive values the win sprite. For example, the
                // group {2, -1, 0, 5} gives win, lose, unchanged, win.
                for (int z = 3; z > -1; z--)
                {
                    if (data[y - z] == 0)
                    {
                        continue;
                    }
                    Image oneimage = oneItemTF.transform.FindChild((3 - z).ToString()).GetComponent<Image>();
                    oneimage.sprite = data[y - z] < 0 ? loseSP : winSP;
                }
            }
        }

        public void SetODD(string value)
        {
            // The text is rich text with color tags. Only the trailing odds part comes from value,
            // and nothing happens if the ODD label was not found.
            if (ODD != null)
                ODD.text = "<color=yellow>牌型说明</color>:本牌型大小依次为:K、Q、J、10、9、8、7、6、5、4、3、2、A\n\n<color=yellow>押注规则</color>:闲家押注不能超过庄家金币的1/8(以保证庄家能够赔得起)，也不能超过自身金币的1/8(以保证闲家能够赔得起庄家)。\n\n<color=yellow> 比牌规则</color>:庄、闲谁牌型大谁赢，牌型相同比最大的一张牌(不比花色)，如果还相同则庄赢。\n\n<color=yellow>结算规则</color>:庄家赢，闲家按庄家牌的赔率赔给庄家(反之亦然)。\n\n<color=yellow>赔率规则</color>:" + value;
        }


        /// <summary>
        /// Holds the rows available for reuse. It is rebuilt from scratch by each AddItemToList
        /// call.
        /// </summary>
        System.Collections.Generic.List<GameObject> historyObj = new System.Collections.Generic.List<GameObject>();

        void AddItemToList()
        {

            historyObj.Clear();
            // Scans the demo row's siblings for the name "clone". The demo keeps its own name, so
            // it is never taken as a reusable row.
            foreach (Transform var in historyDemo.transform.parent)
            {

                if (var.gameObject.name == "clone")
                {
                    historyObj.Add(var.gameObject);
                }
            }
        }

        GameObject CreateHistory()
        {
            GameObject item;
            // A pooled row is taken from the front of the list when one exists. Otherwise the demo
            // row is instantiated.
            if (historyObj.Count > 0)
            {
                item = historyObj[0];
                historyObj.RemoveAt(0);

            }
            else
            {
                item = Instantiate(historyDemo);
            }

            // Renaming to "clone" is what lets the next AddItemToList find this row. The scale is
            // reset after parenting so every row has unit scale.
            item.name = "clone";
            item.transform.SetParent(historyDemo.transform.parent);
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            return item;
        }
    }
}
