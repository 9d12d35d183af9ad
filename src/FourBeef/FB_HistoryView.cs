/*
 * Fills a scrolling history list. For each record it clones the HistoryDemo template into the same
 * content parent and sets the row's background, time, hand value and money text. The shared finder
 * is re-rooted to each clone to look up its labels, so it is left pointing at the last clone
 * afterwards. Each call appends rows, and nothing here removes earlier ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FourBeef;

namespace FourBeef
{
    public class FB_HistoryView : MonoBehaviour {
        private FBTools_FindGameObject Instance;
        private GameObject HistoryDemo;
        private GameObject HistoryPanel;
        private Image BG;
        private Text timeText;
        private Text NiuNo;
        private Text Money;

        private void Awake()
        {
            FindChildren();
        }

        private void FindChildren()
        {
            HistoryPanel = transform.Find("HistoryRecord").gameObject;
            Instance = FBTools_FindGameObject.GetInstance;
            // The template path is relative to HistoryRecord, so the root is set to the panel
            // first.
            Instance.SetRootUI(HistoryPanel.transform);
            HistoryDemo = Instance.FindSingleObject("HistoryList/Viewport/Content/HistoryDemo").gameObject;
        }

        private void SetHistoryDemo(List<FB_HistoryItem> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                GameObject go = Instantiate(HistoryDemo);
                go.transform.parent = HistoryDemo.transform.parent;
                go.name = "Demo";

                Instance.SetRootUI(go.transform);
                BG = Instance.FindComponet<Image>("BG");
                timeText = Instance.FindComponet<Text>("Time");
                Money = Instance.FindComponet<Text>("Money");
                NiuNo = Instance.FindComponet<Text>("NiuNo");

                // Rows alternate between History0 and History1 by index parity.
                string spriteName = "History" + (i % 2).ToString();
                BG.sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite(spriteName, 0);
                timeText.text = data[i].RecordTime;
                // Hand values carry a 1000 offset, so 1006 displays as bull 6.
                NiuNo.text = "牛" + (data[i].NiuNum - 1000).ToString();
                long MoneyChange = data[i].MoneyChange;
                Money.text = UtilsTool.GetMoneyStringByLongWithSymbol(MoneyChange);
                // Positive changes are shown in green, while zero and losses are shown in red.
                if (MoneyChange > 0)
                {
                    Money.color = new Color32(186, 239, 116, 255);
                }
                else
                {
                    Money.color = new Color(255,0,0);
                }
                go.gameObject.SetActive(true);
            }
        }
        public void SetHistoryRecord(List<FB_HistoryItem> data)
        {
            SetHistoryDemo(data);
        }

        public void IsShowHistoryPanel(bool IsShow)
        {
            if(HistoryPanel != null)
            {
                HistoryPanel.SetActive(IsShow);
            }
            else
            {
                Debug.LogError("HistoryPanel为空");
            }
        }
    }
}
