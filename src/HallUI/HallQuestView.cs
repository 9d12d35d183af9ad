/*
 * Drives the hall quest panel. Each time the panel is shown, it hides old rows, asks QuestSocket
 * for the quest list and the online-time config, and builds itself from the events that come back.
 * Quest rows arrive one event at a time and are placed in arrival order, reusing hidden grid
 * children before cloning the template. The config fills exactly three QuestRewardItem slots and
 * the online-time slider. Closing the panel only deactivates it, which removes its two listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientPlat;
using System;
using HallEvent;
using EventHandleModel;
using System.Collections.Generic;

namespace HallUI
{
    public class HallQuestView : MonoBehaviour
    {
        List<QuestItem> questItems;
        QuestRewardItem[] rewards;

        /// <summary>
        /// Only the width matters here. Multiplying by the row count sets the content width, and
        /// the height is always set to 0; for example, 3 rows give (1230, 0).
        /// </summary>
        Vector2 cellSize = new Vector2(410, 0);

        #region data
        #endregion

        #region UI
        Image imageBlur;
        Sprite blurBK;
        public Sprite BlurBK
        {
            get { return blurBK; }
            // The setter writes straight to imageBlur, so it must run after Awake has found that
            // image.
            set { blurBK = value; imageBlur.sprite = blurBK; }
        }
        Button ButtonReturn;
        Transform RewardRoot;
        UISlider onLineTimeSlider;
        ScrollRect Scroll;
        Transform QuestTemplate;
        #endregion
        #region unity Cycle
        void Awake()
        {
            ButtonReturn = this.transform.Find("ReturnButton").GetComponent<Button>();
            ButtonReturn.onClick.AddListener(Close);
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            // The background image also has a Button, so tapping outside the panel closes it just
            // like the return button.
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);
            RewardRoot = this.transform.Find("Main/OnLineTime/RewardItems");
            onLineTimeSlider = this.transform.Find("Main/OnLineTime/Slider").GetComponent<UISlider>();
            Scroll = transform.Find("Main/Scroll View").GetComponent<ScrollRect>();
            QuestTemplate = Scroll.content.Find("Grid/QuestTemplate");

            questItems = new List<QuestItem>();

            // The three reward slots are the first three children of RewardRoot, so RewardRoot
            // needs at least three children. A slot without a QuestRewardItem gets one added.
            rewards = new QuestRewardItem[3];
            for (int i = 0; i < 3; i++)
            {
                rewards[i] = RewardRoot.GetChild(i).GetComponent<QuestRewardItem>();
                if (rewards[i] == null)
                {
                    rewards[i] = RewardRoot.GetChild(i).gameObject.AddComponent<QuestRewardItem>();
                }
            }

        }

        /// <summary>
        /// Listeners are added on every enable and removed again in OnDisable, so each handler
        /// stays registered once while the panel is shown.
        /// </summary>
        public void OnEnable()
        {
            EventBind();
            RequestInit();
        }

        void OnDisable()
        {
            if (EventCenter.Instance == null) return;
            EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.Quest_Recieved_Event, OnRecieveQuestInfo);
            EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.OnLine_Config_Event, OnRecieveOnlineConfig);
        }
        #endregion
        #region logic

        void EventBind()
        {
            EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.Quest_Recieved_Event, OnRecieveQuestInfo);
            EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.OnLine_Config_Event, OnRecieveOnlineConfig);
        }

        void RequestInit()
        {
            questItems.Clear();
            questItems = new List<QuestItem>();
            // Every grid child, the template included, is hidden so rows from an earlier showing
            // do not linger. CreatQuestItem shows them again as rows arrive.
            foreach (var tramsform in QuestTemplate.parent)
            {
                (tramsform as Transform).gameObject.SetActive(false);
            }
            // Both requests go out after EventBind, so the replies find the listeners already in
            // place.
            QuestSocket.Instance.RequestQuestList();
            QuestSocket.Instance.GetOnLineConfig();
        }

        void OnRecieveQuestInfo(IEvent evt)
        {
            MSG_SC_QUEST_ITEM item = (evt as HallRecieveQuestEvent).questItem;
            QuestItem itn = CreatQuestItem(item, questItems.Count);
            questItems.Add(itn);
            // Content width grows by one cell per row; for example, 3 rows give 3 × 410 = 1230.
            this.Scroll.content.sizeDelta = cellSize * questItems.Count;
        }

        QuestItem CreatQuestItem(MSG_SC_QUEST_ITEM item, int index)
        {
            GameObject go;
            // Reuses the grid child at the row's index when one exists, which may be the template
            // itself. The template is cloned only past the last child, and the clone is reset to
            // zero position and unit scale.
            if (QuestTemplate.parent.childCount > index)
            {
                go = QuestTemplate.parent.GetChild(index).gameObject;
            }
            else
            {
                go = GameObject.Instantiate(QuestTemplate.gameObject) as GameObject;
                go.transform.SetParent(QuestTemplate.parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
            go.gameObject.SetActive(true);
            QuestItem tlItem = go.GetComponent<QuestItem>();
            if (tlItem == null)
            {
                tlItem = go.AddComponent<QuestItem>();
            }
            tlItem.InitDate(item);
            go.gameObject.SetActive(true);
            return tlItem;
        }

        public void OnRecieveOnlineConfig(IEvent evt)
        {
            MSG_SC_Online_S_CFG config = (evt as OnLineConfigEvent).config;
            for (int i = 0; i < 3; i++)
            {
                // Slot i gets the config id, its index, its gold, its state and ActiveTime[i] as
                // its time label. The state compares AllTime, as time so far, against
                // ActiveTime[i], with ActiveTimeGet[i] as the claimed flag.
                rewards[i].Init(config.id, i, config.rewardGold[i], QuestRewardItem.GetRewardSate(config.ActiveTimeGet[i], config.AllTime, config.ActiveTime[i]), config.ActiveTime[i]);
            }
            onLineTimeSlider.InitData(config.AllTime, config.ActiveTime);
        }

        void Close()
        {
            // Deactivating fires OnDisable, which removes the two EventCenter listeners.
            this.gameObject.SetActive(false);
        }
        #endregion
    }

}
