/*
 * One row of the quest list. It copies a quest message into its fields, picks one of three looks
 * from the quest state, and sends a claim when its button is pressed. Every enabled row listens to
 * the same reward-reply event and keeps only replies with its own task id, so many rows can wait
 * at once. A successful claim adds to the player's money, marks the row complete and stops
 * listening until the row is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;
using HallEvent;
using EventHandleModel;

namespace HallUI
{
    public class QuestItem : MonoBehaviour
    {
        /// <summary>
        /// Values mirror the taskState byte on the wire, so the byte can be compared directly.
        /// </summary>
        public enum QuestState
        {
            complate = 0,
            canGet = 1,
            progressing = 2,
            invalid=255
        }

        public int questId;
        public string questTitle;
        public string questContent;
        public int rewardGold;
        public int questType;
        public int questTarget;
        public int curTarget;
        public int questReward;
        public QuestState state;

        #region UI
        public Transform IconRoot;
        public Text TextReward;
        public Text TextContent;
        public Button ButtonGetReward;
        public UISlider Slider;
        public Text TextComplate;
        #endregion
        #region event
        #endregion
        #region init


        public void InitDate(ClientPlat.MSG_SC_QUEST_ITEM taskItem)
        {
            // A row whose taskState is 255 keeps its earlier fields and look.
            if (taskItem.taskState == 255)
            {
                return;
            }
            this.questId = taskItem.taskId;
            this.questType = taskItem.taskType;
            this.questTitle = Tools.HNNetToolKit.Instance.SbyteArrayToString(taskItem.taskName);
            this.questContent = Tools.HNNetToolKit.Instance.SbyteArrayToString(taskItem.taskDoc);
            this.questTarget = taskItem.taskTarget;
            this.curTarget = taskItem.curTarget;
            this.questReward = taskItem.taskReward;
            // A state other than 0, 1 or 2 leaves the previous state in place, so ResetView shows
            // that state's look again.
            if (taskItem.taskState == 0)
            {
                this.state = QuestState.complate;
            }
            else if (taskItem.taskState == 1)
            {
                this.state = QuestState.canGet;
            }
            else if (taskItem.taskState == 2)
            {
                this.state = QuestState.progressing;
            }
            ResetView();
        }
        #endregion
        #region UI init
        void Awake()
        {
            // Children are found by fixed names; if the object lacks any of them, GetComponent is
            // called on null and throws.
            IconRoot = transform.Find("Icon");
            TextReward = transform.Find("TextReward").GetComponent<Text>();
            TextContent = transform.Find("TextDescription").GetComponent<Text>();
            ButtonGetReward = transform.Find("Button").GetComponent<Button>();
            Slider = transform.Find("Slider").GetComponent<UISlider>();
            TextComplate = transform.Find("TextComplate").GetComponent<Text>();
        }

        void OnEnable()
        {
            // Both listeners are added on each enable and removed on disable, so a reused row does
            // not collect duplicate handlers.
            ButtonGetReward.onClick.AddListener(OnClick);
            EventCenter.Instance.AddEventListener(HNHallEventID.Quest_GetReward_Event, OnRecieveClickEvt);
        }

        void OnDisable()
        {
            ButtonGetReward.onClick.RemoveAllListeners();
            RemoveBind();
        }

        void RemoveBind()
        {
            if (EventCenter.Instance != null)
            {
                EventCenter.Instance.RemoveEventListener(HNHallEventID.Quest_GetReward_Event, OnRecieveClickEvt);
            }
        }

        void ResetView()
        {
            // The reward text is the amount followed by a currency suffix. Only the progressing
            // look feeds the slider, with the current and target counts.
            TextReward.text = questReward + "金币";
            TextContent.text = questContent;
            switch (state)
            {
                case QuestState.canGet:
                    ButtonGetReward.gameObject.SetActive(true);
                    Slider.gameObject.SetActive(false);
                    TextComplate.gameObject.SetActive(false);
                    break;
                case QuestState.progressing:
                    ButtonGetReward.gameObject.SetActive(false);
                    Slider.gameObject.SetActive(true);
                    TextComplate.gameObject.SetActive(false);
                    Slider.InitData(curTarget, questTarget);
                    break;
                case QuestState.complate:
                    ButtonGetReward.gameObject.SetActive(false);
                    Slider.gameObject.SetActive(false);
                    TextComplate.gameObject.SetActive(true);
                    break;
                // invalid leaves the widgets exactly as they were.
                default:
                    break;
            }

        }

        public void OnClick()
        {
            // Only sends the claim; the row changes when the reply event comes back.
            ClientPlat.QuestSocket.Instance.GetQuestReward(this.questId);
        }

        /// <summary>
        /// A failed reply for this task leaves the row as it was, so the reward can be claimed again.
        /// </summary>
        void OnRecieveClickEvt(IEvent evt)
        {
            var recieveEvt = evt as HallEvent.QuestGetRewardEvent;
            if (recieveEvt.taskId != this.questId || !recieveEvt.result)
            {
                return;
            }

            // The reward is added to the stored money. The code then raises HNBankOpenEvent and
            // shows the reward window and a short message.
            GameController.Instance.UserContent.Detail.Money += recieveEvt.reward;
            this.state = QuestState.complate;
            ResetView();
            EventCenter.Instance.TriggerEvent(new HallEvent.HNBankOpenEvent());
            PopRewardWindow001.Instance.SetRewardDetail(recieveEvt.reward, 0);

            string message = "你收到了金币x" + recieveEvt.reward;
            PopMessageView.Instance.ShowPopMessage(message, 1f);
            // Unbinding stops this row from reacting to later replies, even for its own task id,
            // until it is disabled and enabled again.
            RemoveBind();
        }
        #endregion

    }
}
