/*
 * Builds and runs the task screen from the lists cached in TaskContent. Refresh asks for the list.
 * When the list event arrives, InitListener clears the old widgets, clones one toggle button and
 * one page per non-empty list, fills a row per task, sorts the rows and empties the cached lists.
 * Each row's GameObject name holds "taskId_state", and sorting, reward clicks and reward results
 * all parse that name. A reward click sends the request through TaskContent, and the reward event
 * updates money, shows a popup and restyles the matching row; the back button destroys all widgets
 * and clears the cached data.
 */
using System;
using System.Collections.Generic;
using HallUI;
using HallEvent;
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;
using CellInteraction;
using Tools;
using Content;
using UnityEngine.Events;
namespace HallInterface
{
    /// <summary>
    /// 任务界面
    /// </summary>
    public class TaskView : UIPageBase
    {

        #region Propertys

        /// <summary>
        /// Source of the task lists and the request methods; it is fetched once in Init.
        /// </summary>
        private TaskContent _Content;

        private Button ReturnBtn;

        private RectTransform LeftBtnArea;

        private RectTransform RightPageArea;

        private ScrollRect LeftBtnScroll;

        private ScrollRect RightPageScroll;

        /// <summary>
        /// ButtonDemo, PageDemo and TaskDemo are the templates bound in GameObjectBind; each
        /// button, page and task row is a clone placed under its template's parent.
        /// </summary>
        private GameObject ButtonDemo;

        private GameObject PageDemo;

        private GameObject TaskDemo;
        private GameObject DayTaskPage;
        private GameObject PayTaskPage;

        /// <summary>
        /// Content heights computed in InitListener for each page and applied to RightPageArea when
        /// that page is shown.
        /// </summary>
        private float PageDayTaskHight;
        private float PagePayTaskHight;

        //存储显示的Button和Page
        private List<GameObject> buttonList = new List<GameObject>();
        /// <summary>
        /// Holds the cloned pages; destroying a page also destroys the task rows parented under it.
        /// </summary>
        private List<GameObject> pageList = new List<GameObject>();
        /// <summary>
        /// Holds the task rows, searched by name when a reward result arrives; DestroyWhenQuit only
        /// clears this list, because the rows go with their pages.
        /// </summary>
        private List<GameObject> taskItemList = new List<GameObject>();

        private static Dictionary<string, int> ama;

        #endregion

        #region 初始化和销毁

        /// <summary>
        /// Resets both page heights before any list arrives and caches TaskContent from the
        /// controller.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            type = UIType.Fixed;
            this.uiCollider = global::CellInteraction.UICollider.Fuzzy;
            this.mode = global::CellInteraction.UIMode.HideOther;
            PageDayTaskHight = 0;
            PagePayTaskHight = 0;
            _Content = GameController.Instance.GetContent<TaskContent>();
        }
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            //绑定返回按钮
            ReturnBtn = this.Bind<Button>("ButtonBack");
            //绑定左侧按钮滑动栏
            LeftBtnScroll = this.Bind<ScrollRect>("LeftButtons");
            //绑定右侧页面滑动栏
            RightPageScroll = this.Bind<ScrollRect>("RightPages");

            LeftBtnArea = this.Bind<RectTransform>("LeftButtons/Mask/Content");

            RightPageArea = this.Bind<RectTransform>("RightPages/Mask/Content");

            //绑定按钮的Demo
            ButtonDemo = this.Bind<Transform>("LeftButtons/Mask/Content/ButtonDemo").gameObject;
            //绑定任务页的Demo
            PageDemo = this.Bind<Transform>("RightPages/Mask/Content/PageDemo").gameObject;

            // taskDemo sits inside PageDemo, so every cloned page carries its own copy, which
            // CreateTaskPage hides.
            TaskDemo = this.Bind<Transform>("RightPages/Mask/Content/PageDemo/taskDemo").gameObject;
        }
        protected override void EventBind()
        {
            base.EventBind();
            //返回按钮事件绑定
            ReturnBtn.onClick.AddListener(ActiveBindEvent);
            // EventRemove removes both listeners with the same arguments.
            AddListenEvent(HNHallEventID.Quest_Recieved_Event, InitListener, false);
            AddListenEvent(HNHallEventID.Quest_GetReward_Event, GetRewaradCallBack, false);
        }
        protected override void EventRemove()
        {
            base.EventRemove();
            ReturnBtn.onClick.RemoveAllListeners();
            // Removing listeners needs the event center, so this step is skipped when no instance
            // exists.
            if (HNBehaviourSingleton<EventCenter>.Instance == null) return;
            RemoveListenEvent(HNHallEventID.Quest_Recieved_Event, InitListener, false);
            RemoveListenEvent(HNHallEventID.Quest_GetReward_Event, GetRewaradCallBack, false);
        }
        public override void ActiveBindEvent()
        {
            // Destroys the buttons and pages and clears the cached lists, then moves the scroll
            // content back to y 0 so the next opening starts at the top.
            DestroyWhenQuit(true);
            RightPageArea.localPosition = new Vector3(RightPageArea.localPosition.x, 0, 0);
            base.ActiveBindEvent();
        }
        #endregion

        #region 事件回调函数

        private void GetRewaradCallBack(IEvent evt)
        {
            // On a failed result only a popup is shown, and the money and rows stay as they were.
            HNHallTaskGetRewardEvent reward = evt as HNHallTaskGetRewardEvent;
            if (!reward.result)
            {
                ShowPop("服务器错误,领取失败");
                return;
            }
            // Money is added locally from the event's amount, and the same amount builds the
            // currency item shown in the popup.
            _Content.userInfo.Money += reward.reward;
            HallItem item = CurrencyItem.CreateItem(1001, reward.reward);
            PopReward.ShowReward(null, "邮件奖励", item);
            ChangeTaskItemShow(reward);
        }
        /// <summary>
        /// 更改任务item的显示
        /// </summary>
        /// <param name="rewardItem"></param>
        private void ChangeTaskItemShow(HNHallTaskGetRewardEvent rewardItem)
        {
            if (taskItemList != null)
            {
                foreach (GameObject item in taskItemList)
                {
                    // The id is the part of the row name before the last underscore, compared as
                    // text with the event's taskId; for example, "12_1" gives "12".
                    string originName = item.name.Substring(0, item.name.LastIndexOf("_"));
                    if (item != null && originName == rewardItem.taskId.ToString())
                    {
                        // A row is a top-up row when its PayBtns group is active and a daily row
                        // when DayBtns is; SetTaskInfo activates one of them per kind.
                        bool paybtns = item.transform.Find("PayBtns").gameObject.activeSelf;
                        if (paybtns)
                        {
                            // The received mark replaces both action buttons, the bar is filled
                            // and the row moves to the bottom; the loop stops at the first
                            // matching top-up row.
                            item.transform.Find("PayBtns/GetBtn").gameObject.SetActive(false);
                            item.transform.Find("PayBtns/GoComplete").gameObject.SetActive(false);
                            item.transform.Find("PayBtns/recieved").gameObject.SetActive(true);
                            item.transform.Find("linefg").GetComponent<Image>().fillAmount = 1;
                            item.transform.SetAsLastSibling();
                            break;
                        }
                        else
                        {
                            bool daybtns = item.transform.Find("DayBtns").gameObject.activeSelf;
                            if (daybtns)
                            {
                                // Daily rows get the same treatment, but the loop goes on, so
                                // every daily row with this id is updated.
                                item.transform.Find("DayBtns/uncomplete").gameObject.SetActive(false);
                                item.transform.Find("DayBtns/recieved").gameObject.SetActive(true);
                                item.transform.Find("DayBtns/GetBtn").gameObject.SetActive(false);
                                item.transform.Find("linefg").GetComponent<Image>().fillAmount = 1;
                                item.transform.SetAsLastSibling();
                            }
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the screen from the lists TaskContent has just filled. DestroyWhenQuit(false)
        /// removes the old buttons and pages but keeps those lists, which are needed here; they are
        /// cleared at the end instead.
        /// </summary>
        private void InitListener(IEvent evt)
        {
            DestroyWhenQuit(false);
            int DayTaskCount = _Content.DayTaskList.Count;
            int PayTaskCount = _Content.PayTaskList.Count;
            int ButtonCount = 0;
            int currentButtonNum = 0;
            //左侧按钮区
            if (DayTaskCount > 0)
            {
                GameObject DayTaskBtn = CreateBtn("每日任务");
                DayTaskPage = this.CreateTaskPage();
                DayTaskPage.SetActive(true);
                currentButtonNum++;
                int num = _Content.DayTaskList.Count;
                // Each list holds only its own kind, so the first item's kind selects that same
                // list inside CreateTaskItem.
                CreateTaskItem(_Content.DayTaskList[0].TaskKinds, DayTaskPage);
                Toggle weekBtntog = DayTaskBtn.GetComponent<Toggle>();
                weekBtntog.onValueChanged.AddListener(OnDayTaskBtn);
                ButtonCount++;
                // Rows take 168 for the first and 162 for each further one; for example, 3 tasks
                // give 168 + 2 * 162 = 492.
                PageDayTaskHight = 168 + (_Content.DayTaskList.Count - 1) * 162;
                float width = RightPageArea.sizeDelta.x;
                RightPageArea.sizeDelta = new Vector2(width, PageDayTaskHight);

                buttonList.Add(DayTaskBtn);
            }
            if (PayTaskCount > 0)
            {
                GameObject PayTaskBtn = CreateBtn("充值任务");
                PayTaskPage = this.CreateTaskPage();
                CreateTaskItem(_Content.PayTaskList[0].TaskKinds, PayTaskPage);
                // The top-up page is shown first only when there is no daily page. Its height is
                // always computed, so it is ready when the top-up toggle is switched on.
                PagePayTaskHight = 168 + (_Content.PayTaskList.Count - 1) * 162;
                if (currentButtonNum < 1)
                {
                    float width = RightPageArea.sizeDelta.x;
                    RightPageArea.sizeDelta = new Vector2(width, PagePayTaskHight);
                    PayTaskPage.SetActive(true);
                }
                Toggle daytogBtn = PayTaskBtn.GetComponent<Toggle>();
                daytogBtn.onValueChanged.AddListener(OnPayTaskBtn);
                ButtonCount++;
                buttonList.Add(PayTaskBtn);
            }
            // At most two buttons are created here, so vertical scrolling of the button column
            // stays off.
            bool canScroll = ButtonCount > 4;
            LeftBtnScroll.vertical = canScroll;
            // InitButtonsShow switches the first button on and sets the final content size, and
            // SetTaskItemOrder then sorts rows by the state in their names.
            InitButtonsShow();
            SetTaskItemOrder();
            // The lists are emptied after rendering, so the next list reply starts from nothing
            // instead of appending to old items.
            _Content.DayTaskList.Clear();
            _Content.PayTaskList.Clear();
        }

        /// <summary>
        /// 充值 任务页触发
        /// </summary>
        /// <param name="isOn"></param>
        private void OnPayTaskBtn(bool isOn)
        {
            // Runs whenever the top-up toggle changes, including when InitButtonsShow changes
            // isOn.
            if (PayTaskPage != null)
            {
                PayTaskPage.SetActive(isOn);
            }
            if (PayTaskPage.activeSelf)
            {
                float width = RightPageArea.sizeDelta.x;
                // The height is read from the page's own RectTransform, which CreateTaskPage
                // copied from PageDemo, not from the value computed in InitListener.
                PagePayTaskHight = PayTaskPage.GetComponent<RectTransform>().sizeDelta.y;
                Vector2 newSize = new Vector2(width, PagePayTaskHight);
                RightPageArea.sizeDelta = newSize;
            }
            // The icon is found by the path "充值任务/icon" under the buttons' parent, which works
            // because CreateBtn names each button after its label.
            Image Icon = RichBehaver.SearchChild<Image>(ButtonDemo.transform.parent, "充值任务/icon");
            // Picks the on or off sprite: on gives "Sprites/Hall_c2" and off gives
            // "Sprites/Hall_c1".
            Icon.sprite = Utils.GetResourceByPath<Sprite>(GetButtonSpriteName("充值任务", isOn));
        }
        /// <summary>
        /// 更改每周任务Icon显示，如果为true则修改事件
        /// </summary>
        /// <param name="isOn">If set to <c>true</c> isOn.</param>
        private void OnDayTaskBtn(bool isOn)
        {
            if (DayTaskPage != null)
            {
                DayTaskPage.SetActive(isOn);
            }
            // Follows the same flow as OnPayTaskBtn, but for the daily page and its "每日任务/icon"
            // image.
            if (DayTaskPage.activeSelf)
            {
                PageDayTaskHight = DayTaskPage.GetComponent<RectTransform>().sizeDelta.y;
                float width = RightPageArea.sizeDelta.x;
                RightPageArea.sizeDelta = new Vector2(width, PageDayTaskHight);
            }
            Image Icon = RichBehaver.SearchChild<Image>(ButtonDemo.transform.parent, "每日任务/icon");
            Icon.sprite = Utils.GetResourceByPath<Sprite>(GetButtonSpriteName("每日任务", isOn));
        }

        #endregion
        #region 创建按钮,页面,任务item
        /// <summary>
        /// 创建按钮.输入BtnName和BtnType.
        /// 完成图标,文字,位置设置
        /// </summary>
        /// <param name="BtnName"></param>
        /// <returns></returns>
        private GameObject CreateBtn(string BtnName)
        {
            // Clones ButtonDemo under the same parent with unit scale; the clone's name and label
            // become BtnName, which later icon lookups and sprite choice depend on.
            GameObject NewBtn = GameObject.Instantiate(ButtonDemo);
            NewBtn.transform.SetParent(ButtonDemo.transform.parent);
            NewBtn.transform.localScale = new Vector3(1f, 1f, 1f);
            NewBtn.transform.Find("Label").GetComponent<Text>().text = BtnName;
            NewBtn.name = BtnName;
            Image Icon = RichBehaver.SearchChild<Image>(NewBtn.transform, "icon");
            Icon.sprite = Utils.GetResourceByPath<Sprite>(GetButtonSpriteName(BtnName, false));
            return NewBtn;
        }
        /// <summary>
        /// 获得ButtonSprite的名字
        /// </summary>
        /// <param name="BtnName"></param>
        /// <returns></returns>
        private string GetButtonSpriteName(string BtnName, bool isOn)
        {
            // Suffix "1" is the off sprite and "2" the on sprite; names other than the three
            // listed fall back to the daily sprite, so ("每日任务", true) gives "Sprites/Hall_m2".
            string SpritesLoaction = "Sprites/";
            string ifON = isOn ? "2" : "1";
            switch (BtnName)
            {
                case "每日任务":
                    return SpritesLoaction + "Hall_m" + ifON;
                case "挑战任务":
                    return SpritesLoaction + "Hall_t" + ifON;
                case "充值任务":
                    return SpritesLoaction + "Hall_c" + ifON;
                default:
                    return SpritesLoaction + "Hall_m" + ifON;
            }
        }
        /// <summary>
        /// 创建任务页,并加入缓存
        /// </summary>
        /// <returns></returns>
        private GameObject CreateTaskPage()
        {
            // Clones PageDemo beside it and copies position, pivot, size and scale from the
            // template.
            GameObject NewPage = GameObject.Instantiate(PageDemo);
            NewPage.transform.SetParent(PageDemo.transform.parent);
            RectTransform newTans = NewPage.GetComponent<RectTransform>();
            RectTransform demoTrans = PageDemo.GetComponent<RectTransform>();

            // The clone's own copy of the row template is hidden so that only real rows show.
            NewPage.transform.Find("taskDemo").gameObject.SetActive(false);

            newTans.position = demoTrans.position;
            newTans.pivot = demoTrans.pivot;
            newTans.sizeDelta = demoTrans.sizeDelta;
            newTans.localScale = demoTrans.localScale;
            NewPage.name = "PageInstance";
            // Registered here so DestroyWhenQuit can remove the page together with its rows.
            pageList.Add(NewPage);
            return NewPage;
        }

        /// <summary>
        /// 创建任务item
        /// </summary>
        /// <param name="taskType">Task type.</param>
        /// <param name="parent">Parent.</param>
        private void CreateTaskItem(int taskType, GameObject parent)
        {
            List<TaskItem> contanier;
            // Kind 0 reads the daily list and kind 1 the top-up list; any other kind creates no
            // rows.
            switch (taskType)
            {
                case 0:
                    contanier = _Content.DayTaskList;
                    break;
                case 1:
                    contanier = _Content.PayTaskList;
                    break;
                default:
                    return;
            }
            foreach (TaskItem item in contanier)
            {
                GameObject taskItem = GameObject.Instantiate(TaskDemo);
                taskItem.transform.SetParent(parent.transform);
                // Row names take the form "taskId_state", so task 12 in CanGet becomes "12_1";
                // SetTaskItemOrder uses the suffix, and ChangeTaskItemShow and OnGetBtn use the id
                // prefix.
                taskItem.name = string.Format("{0}_{1}", item.taskId.ToString(), (int)item.taskState);
                taskItem.transform.localScale = new Vector3(1f, 1f, 1f);
                taskItem.SetActive(true);
                SetTaskInfo(item, taskItem, taskType);
                taskItemList.Add(taskItem);
            }
        }
        /// <summary>
        /// 将任务信息显示在item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="go"></param>
        private void SetTaskInfo(TaskItem item, GameObject go, int TaskType)
        {
            #region 变量绑定


            Image Icon = go.transform.Find("icon").GetComponent<Image>();
            Image line = go.transform.Find("linefg").GetComponent<Image>();
            Text moneyValue = go.transform.Find("moneyNum").GetComponent<Text>();

            Text Tiltle = go.transform.Find("taskdescrible").GetComponent<Text>();
            Text rate = go.transform.Find("taskrate").GetComponent<Text>();

            // Both button groups are direct children of the row, so DayBtnGroup.transform.parent
            // below is the row itself for either kind.
            GameObject PayBtnGroup = go.transform.Find("PayBtns").gameObject;
            GameObject DayBtnGroup = go.transform.Find("DayBtns").gameObject;


            #endregion

            #region ItemType change
            switch (TaskType)
            {
                case 0:
                    GameObject UncompletePart = DayBtnGroup.transform.Find("uncomplete").gameObject;
                    GameObject RecievedPart = DayBtnGroup.transform.Find("recieved").gameObject;
                    Button GetBtn = DayBtnGroup.transform.Find("GetBtn").GetComponent<Button>();
                    PayBtnGroup.SetActive(false);
                    DayBtnGroup.SetActive(true);
                    // Exactly one of the three flags is true, so exactly one of the uncomplete,
                    // received and get parts is shown.
                    bool completed = item.taskState == TaskItem.TaskState.Complete;
                    bool cangetReward = item.taskState == TaskItem.TaskState.CanGet;
                    bool uncompleted = item.taskState == TaskItem.TaskState.Progressing;
                    UncompletePart.SetActive(uncompleted);
                    RecievedPart.SetActive(completed);
                    GetBtn.gameObject.SetActive(cangetReward);
                    if (cangetReward)
                    {
                        // GetListener reuses or adds the click listener on the button; CanGet rows
                        // move to the top and Complete rows to the bottom.
                        EventTriggerListener Listener = GetListener(DayBtnGroup, "GetBtn");
                        Listener.onClick += OnGetBtn;
                        DayBtnGroup.transform.parent.SetAsFirstSibling();
                    }
                    if (completed)
                    {
                        DayBtnGroup.transform.parent.SetAsLastSibling();
                    }
                    break;
                case 1:
                    Button PayGetBtn = PayBtnGroup.transform.Find("GetBtn").GetComponent<Button>();
                    Button PayGotoBtn = PayBtnGroup.transform.Find("GoComplete").GetComponent<Button>();
                    GameObject PayRecieved = PayBtnGroup.transform.Find("recieved").gameObject;
                    PayBtnGroup.SetActive(true);
                    DayBtnGroup.SetActive(false);
                    // Top-up rows show the get button for CanGet, the go button for Progressing
                    // and the received mark for Complete.
                    bool paycompleted = item.taskState == TaskItem.TaskState.Complete;
                    bool paycangetReward = item.taskState == TaskItem.TaskState.CanGet;
                    bool payuncompleted = item.taskState == TaskItem.TaskState.Progressing;
                    PayGetBtn.gameObject.SetActive(paycangetReward);
                    PayGotoBtn.gameObject.SetActive(payuncompleted);
                    PayRecieved.SetActive(paycompleted);
                    if (paycangetReward)
                    {
                        EventTriggerListener Listener = GetListener(PayBtnGroup, "GetBtn");
                        Listener.onClick += OnGetBtn;
                        DayBtnGroup.transform.parent.SetAsFirstSibling();
                    }
                    if (paycompleted)
                    {
                        DayBtnGroup.transform.parent.SetAsLastSibling();
                    }
                    if (payuncompleted)
                    {
                        // The go button of a Progressing top-up row opens the diamond shop through
                        // OnGoBtn.
                        EventTriggerListener Listener = GetListener(PayBtnGroup, "GoComplete");
                        Listener.onClick += OnGoBtn;
                    }

                    break;
                default:

                    break;
            }
            #endregion

            #region ItemInfoChange

            string resName = string.Format("Sprites/taskIcon{0}", item.iconID);
            Icon.sprite = Utils.GetResourceByPath<Sprite>(resName);

            float fillAmount = 0;
            // The bar shows curTarget over taskTarget, so 3 of 5 gives 0.6; it is full when
            // taskTarget is 0 or less or when taskReward equals 2.
            if (item.taskTarget > 0 && item.taskReward != 2)
            {
                fillAmount = (float)item.curTarget / item.taskTarget;
            }
            else
            {
                fillAmount = 1;
            }

            line.fillAmount = fillAmount;
            // The reward shows as "x" plus the amount and progress as "cur/target", for example
            // "x500" and "3/5".
            moneyValue.text = string.Format("x{0}", item.taskReward);
            Tiltle.text = item.taskDoc;
            string rateStr = string.Format("{0}/{1}", item.curTarget, item.taskTarget);
            rate.text = rateStr;

            #endregion
        }

        /// <summary>
        /// 设置任务的排序
        /// </summary>
        private void SetTaskItemOrder()
        {
            // Reads the one character after the last underscore in each row name: 0 (Complete)
            // moves the row last, 1 (CanGet) first, and 2 (Progressing) leaves it in place. A
            // non-digit is skipped, any other digit logs an error, and a null entry ends the pass.
            foreach (GameObject item in taskItemList)
            {
                if (item == null) return;
                int orderType;
                string typeStr = item.name.Substring(item.name.LastIndexOf("_") + 1, 1);
                bool parse = int.TryParse(typeStr, out orderType);               
                if (parse)
                {
                    switch (orderType)
                    {
                        case 0:
                            item.transform.SetAsLastSibling();
                            break;
                        case 1:
                            item.transform.SetAsFirstSibling();
                            break;
                        case 2:
                            break;
                        default:
                            Debug.LogError(string.Format("数据有误！"));
                            break;
                    }
                }
            }
        }
        #endregion
        #region 绑定按钮时间 继承自IPointerClickHandle
        private EventTriggerListener GetListener(GameObject go, string ButtonPath)
        {
            // Looks for an EventTriggerListener on the button or its children, and adds one to the
            // button only when none is found.
            var Listener = go.transform.Find(ButtonPath).GetComponentInChildren<EventTriggerListener>();
            if (Listener == null)
            {
                return go.transform.Find(ButtonPath).gameObject.AddComponent<EventTriggerListener>();
            }
            else
            {
                return Listener;
            }
        }
        /// <summary>
        /// 充值任务到钻石界面
        /// </summary>
        /// <param name="go"></param>
        private void OnGoBtn(GameObject go)
        {
            // Opens the shop on its diamond page first, then closes this view, which destroys its
            // widgets and clears the cached lists.
            NotifyEnterShopEvent evt = new NotifyEnterShopEvent();
            evt._PageType = ShopPageType.kPageDiamond;
            OnEnterShopEvent(evt);
            this.ActiveBindEvent();
        }

        /// <summary>
        /// 监听进入商城事件
        /// </summary>
        /// <param name="evt"></param>
        private void OnEnterShopEvent(IEvent evt)
        {
            NotifyEnterShopEvent _evt = evt as NotifyEnterShopEvent;
            // Opens or reuses the shop page through ShopContent; the page switch happens only when
            // the result is a ShopView and the event is a NotifyEnterShopEvent.
            ShopView view = _Content.gameController.GetContent<ShopContent>().RequestEnter(null) as ShopView;
            if (view != null && _evt != null)
            {
                view.SwitchPage(_evt._PageType);
            }
        }

        private void OnGetBtn(GameObject go)
        {
            // The clicked object is GetBtn; its parent is the button group, and the next parent is
            // the row whose name carries the task id.
            GameObject item = go.transform.parent.parent.gameObject;
            int taskId = 0;
            //如果Gameobject name 中含是否可领的标记,重命名之前
            int typeSufIndex = item.name.LastIndexOf("_");
            // For example, "12_1" gives "12" and sends a request for task 12; a name whose prefix
            // is not an integer sends nothing.
            string originName = item.name.Substring(0, typeSufIndex);
            bool ok = int.TryParse(originName, out taskId);
            if (!ok) return;
            _Content.GetTaskReward(taskId);
        }

        public override void Refresh()
        {
            base.Refresh();
            // Only sends the list request; the screen is rebuilt when the list event reaches
            // InitListener.
            _Content.GetTaskInfo();
        }
        #endregion
        #region 页面刷新
        /// <summary>
        /// Activates every button, turns the first on and the rest off. Setting isOn fires the
        /// toggle handlers when the value changes, and those resize RightPageArea from the page's
        /// own size, so the final size is applied after the loop.
        /// </summary>
        private void InitButtonsShow()
        {
            Vector2 defaultSize = Vector2.zero;
            if (buttonList != null)
            {
                for (int i = 0; i < buttonList.Count; i++)
                {
                    if (buttonList[i] != null)
                    {
                        buttonList[i].SetActive(true);
                    }
                    if (i == 0)
                    {
                        // The first button is the daily one when daily tasks exist, and the top-up
                        // one otherwise.
                        buttonList[i].GetComponent<Toggle>().isOn = true;

                        Image Icon = RichBehaver.SearchChild<Image>(
                            buttonList[i].transform, "icon");
                        Icon.sprite = Utils.GetResourceByPath<Sprite>(
                            GetButtonSpriteName(buttonList[i].name, true));
                        // The size follows the page of the first button, which is the one shown;
                        // later buttons keep this height.
                        defaultSize = new Vector2(RightPageArea.sizeDelta.x,
                            buttonList[i].name == "充值任务" ? PagePayTaskHight : PageDayTaskHight);
                    }
                    else
                    {
                        buttonList[i].GetComponent<Toggle>().isOn = false;
                        defaultSize = new Vector2(RightPageArea.sizeDelta.x, defaultSize.y);
                    }
                }
            }
            // With no buttons the size becomes zero.
            RightPageArea.sizeDelta = defaultSize;
        }
        /// <summary>
        /// Destroys the cloned buttons and pages, whose rows go with them, then empties all three
        /// widget lists. cleanData true also empties TaskContent's cached lists, as the back button
        /// does, while InitListener passes false to keep the lists it has just received.
        /// </summary>
        private void DestroyWhenQuit(bool cleanData)
        {
            foreach (GameObject item in buttonList)
            {
                if (item != null)
                {
                    GameObject.Destroy(item);
                }
            }
            foreach (GameObject item in pageList)
            {
                if (item != null)
                {
                    GameObject.Destroy(item);
                }
            }
            if (cleanData)
            {
                _Content.DayTaskList.Clear();
                _Content.PayTaskList.Clear();
            }
            taskItemList.Clear();
            pageList.Clear();
            buttonList.Clear();
        }


        private void DestroyItems()
        {
            foreach (GameObject item in buttonList)
            {
                if (item != null)
                {
                    GameObject.Destroy(item);
                }
            }
            foreach (GameObject item in taskItemList)
            {
                if (item != null)
                {
                    GameObject.Destroy(item as GameObject);
                }
            }
            foreach (GameObject item in pageList)
            {
                if (item != null)
                {
                    GameObject.Destroy(item as GameObject);
                }
            }
        }




        #endregion

    }
}
