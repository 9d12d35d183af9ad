/*
 * Runs the task window. Each time it is enabled it clears old rows, listens on EventCenter for
 * quest events and asks TaskSocket for the task list. The list event builds one row per task from
 * a template, showing a claim button or progress text by state, and stores the task id in the
 * row's name. Clicking a claim button parses that name back into an id and sends a reward request.
 * The reward event then adds the gold to the player's money and hides the claimed row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientPlat;
using HallEvent;
using Common;
using EventHandleModel;
using DG.Tweening;
using Tools;

namespace HallUI
{
    public class TaskControl : MonoBehaviour {
        private ScrollRect rect;
        private RectTransform itemTemplate;
        private GameObject selectTaskItem;

        private Image imageBlur;//背景虚拟颜色
        private Sprite blurBK;//背景虚拟颜色
        public Button ReturnBtn;
        /// <summary>
        /// Setting BlurBK also applies the sprite to the background image, which Awake must already
        /// have found.
        /// </summary>
        public Sprite BlurBK {
            get { return blurBK; }
            set {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }
        // Use this for initialization

        void Awake() {
            rect = this.transform.Find("WindowPanel/ScrollView").GetComponent<ScrollRect>();
            itemTemplate = rect.content.Find("Template") as RectTransform;
            imageBlur = this.transform.Find("Bkitems/Bk").GetComponent<Image>();
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);
            ReturnBtn = this.transform.Find("Button").GetComponent<Button>();
            ReturnBtn.onClick.AddListener(Close);
        }
        void OnEnable() {
            TextTipView.Instance.ShowTip("正在初始化", true);
            this.gameObject.transform.Find("WindowPanel").localScale = Vector3.zero;
            imageBlur.GetComponent<Button>().interactable = false;
            // Walks children from last down to index 1, destroying every one not named like the
            // template; the child at index 0 is never examined, so the template is expected to sit
            // first.
            for (int i = (itemTemplate.parent.childCount - 1); i > 0; i--) {
                if (itemTemplate.parent.GetChild(i).name != itemTemplate.name) {
                    itemTemplate.parent.GetChild(i).gameObject.SetActive(false);
                    GameObject.Destroy(itemTemplate.parent.GetChild(i).gameObject);
                }
            }
            // Listeners are added before the request is sent, and OnDisable removes them, keeping
            // one registration per open window.
            AddListener();
            HNSingleton<TaskSocket>.Instance.GetTaskList();
            // The background button stays non-interactive until the 0.5-second open animation
            // ends, so a click cannot close the window mid-animation.
            this.gameObject.transform.Find("WindowPanel").DOScale(1, 0.5f).OnComplete(() => {
                imageBlur.GetComponent<Button>().interactable = true;
            });
        }

        void AddListener() {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Quest_Recieved_Event, InitListener);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Quest_GetReward_Event, GetRewaradCallBack);
        }
        void OnDisable() {
            if ((HNBehaviourSingleton<EventCenter>.Instance) != null) {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Quest_Recieved_Event, InitListener);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Quest_GetReward_Event, GetRewaradCallBack);
            }
        }

        void Close() {
            this.gameObject.transform.DOScale(0, 0.5f).OnComplete(() => {
                this.gameObject.SetActive(false);
                // Scale is restored after deactivation so the next open starts at full size;
                // OnEnable only rescales WindowPanel.
                this.gameObject.transform.localScale = Vector3.one;//恢复大小
            });
        }

        void Start() {

        }
        void Update() {

        }
        void InitListener(IEvent evt) {
            if (TextTipView.Instance.isShowing) {
                TextTipView.Instance.Hide();
            }
            List<TaskItem> items = (evt as HNHallTaskEvent).taskItems;
            for (int i = 0; i < items.Count; i++) {
                CreatTaskItem(items[i]);
            }
        }

        void CreatTaskItem(TaskItem item) {
            GameObject go = GameObject.Instantiate(itemTemplate.gameObject) as GameObject;
            go.transform.SetParent(itemTemplate.parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);

            go.transform.Find("Title").GetComponent<Text>().text = item.taskName;
            go.transform.Find("Description").GetComponent<Text>().text = item.taskDoc;
            go.transform.Find("RewardText").GetComponent<Text>().text = "奖励：" + "金币" + "x" + item.taskReward;
            if (item.taskState == TaskItem.TaskState.CanGet) {
                go.transform.Find("Target").gameObject.SetActive(false);
                go.transform.Find("BuyButton").gameObject.SetActive(true);
            }
            else if (item.taskState == TaskItem.TaskState.Progressing) {
                go.transform.Find("Target").gameObject.SetActive(true);
                go.transform.Find("BuyButton").gameObject.SetActive(false);
                // Progress shows as current over target, so 3 of 10 reads 当前进度：3/10; tasks in any
                // other state get a hidden row.
                go.transform.Find("Target").GetComponent<Text>().text = "当前进度：" + item.curTarget + "/" + item.taskTarget;
            }
            else {
                go.SetActive(false);
            }

            // An existing EventTriggerListener on or under BuyButton is reused, and BtnGetReward
            // is added to it on each row build.
            EventTriggerListener etl = go.transform.Find("BuyButton").GetComponentInChildren<EventTriggerListener>();
            if (etl == null) {
                etl = go.transform.Find("BuyButton").gameObject.AddComponent<EventTriggerListener>();
            }
            etl.onClick += BtnGetReward;
            // The row name carries the task id, so task 12 gets the name "12" for BtnGetReward to
            // parse.
            go.name = item.taskId + "";
        }

        public void BtnGetReward(GameObject go) {
            // The row is taken as the clicked object's parent, which holds when the listener sits
            // on BuyButton itself; a non-numeric name logs and sends nothing.
            selectTaskItem = go.transform.parent.gameObject;
            string name = selectTaskItem.name;
            int taskId = 0;
            bool isParse = int.TryParse(name, out taskId);
            if (!isParse) {
                Debug.Log("任务名称非法！");
                return;
            }
            HNSingleton<TaskSocket>.Instance.GetTaskReward(taskId);
        }

        public void GetRewaradCallBack(IEvent evt) {
            HNHallTaskGetRewardEvent iEvt = evt as HNHallTaskGetRewardEvent;
            if (!iEvt.result) {
                PopMessageView.Instance.ShowPopMessage("服务器错误,领取失败", 1f);
                return;
            }
            // On success the reward is added to the local money and the row from the latest
            // BtnGetReward click is hidden.
            GameController.Instance.UserContent.Detail.Money += iEvt.reward;
            PersonInfoWindow.Instance.UpdateMoneyShow();
            selectTaskItem.SetActive(false);
            PopMessageView.Instance.ShowPopMessage("获得" + iEvt.reward + "金币", 1f);
        }
    }
}
