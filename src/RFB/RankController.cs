/*
 * Shows the day and week profit rankings. Records arrive one per event into two lists: a
 * mysteriousCode of 1 starts a fresh list, and 2 marks the end and draws that list. SetPage writes
 * the top three records into the fixed first, second and third slots, with the first also feeding
 * champion. The remaining records go into cloned rows kept in rankObjList, and clones are created
 * or hidden so their count fits the data. The two toggles switch which list is drawn.
 */
using System;
using System.Collections.Generic;
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;


namespace RFB
{
    public class RankController : MonoBehaviour
    {
        public GameObject rankPage;
        public RankItemShow first;
        public RankItemShow second;
        public RankItemShow third;
        public RankItemShow champion;
        public GameObject demo;
        private Color brightColor = new Color32(219,185,100,255);//219 185 100
        private Color darkColor = new Color32(151,110,50,255);//151,110,50
        public Text topTip;
        public Text championTip;
        public Toggle dayBtn;
        public Toggle wekBtn;

        public Text dayBtnLab;

        public Text wekBtnLab;

        public GameObject dayChampionTxt;

        public GameObject wekChampionTxt;

        private List<RankInfo> dayRankInfoList=new List<RankInfo>();
        private List<RankInfo> wekRankInfoList = new List<RankInfo>();
        private List<RankItemShow> rankObjList = new List<RankItemShow>();
        public GameObject noMsgTips;
        public Button returnBtn;

        void Awake()
        {
            EventCenter.Instance.AddEventListener(GameEvent.AddDayRankRecord, DealAddDayRankRecord);
            EventCenter.Instance.AddEventListener(GameEvent.AddWekRankRecord, DealAddWekRankRecord);

            if (dayBtn!=null)
            {
                dayBtn.onValueChanged.AddListener(OnDayBtnChange);
            }
            if (wekBtn!=null)
            {
                wekBtn.onValueChanged.AddListener(OnWekBtnChange);
            }
            if (returnBtn!=null)
            {
                returnBtn.onClick.AddListener(CloseThisPage);
            }

        }

        /// <summary>
        /// Closing sends SHOW_BLACK_BG(0) so the shared background hides with the page. Nothing
        /// happens when rankPage is unset.
        /// </summary>
        private void CloseThisPage()
        {
            if (rankPage!=null)
            {
                rankPage.SetActive(false);
                EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(0));
            }
        }

        private void OnWekBtnChange(bool isOn)
        {
            if (isOn)
            {
                SetPage(false);
            }
        }

        private void OnDayBtnChange(bool isOn)
        {
            if (isOn)
            {
                SetPage(true);
            }
        }

        void OnDestroy()
        {
            if (EventCenter.Instance!=null)
            {
                EventCenter.Instance.RemoveEventListener(GameEvent.AddDayRankRecord, DealAddDayRankRecord);
                EventCenter.Instance.RemoveEventListener(GameEvent.AddWekRankRecord, DealAddWekRankRecord);

            }
            dayRankInfoList.Clear();
            wekRankInfoList.Clear();
            rankObjList.Clear();
            dayRankInfoList = null;
            wekRankInfoList = null;
            rankObjList = null;

        }

        private void DealAddWekRankRecord(IEvent evt)
        {
            ADD_WEKRANK_RECORD wekMsg = evt as ADD_WEKRANK_RECORD;
            // The record carrying code 1 is kept after the clear, and the one carrying 2 is added
            // before drawing, so both ends of a batch are in the list.
            if (wekMsg.data.mysteriousCode == 1)
            {
                wekRankInfoList.Clear();
            }
            wekRankInfoList.Add(wekMsg.data);
            if (wekMsg.data.mysteriousCode == 2)
            {
                //数据传输完毕
                SetPage(false);
            }
        }

        private void DealAddDayRankRecord(IEvent evt)
        {
            ADD_DAYRANK_RECORD dayMsg = evt as ADD_DAYRANK_RECORD;
            if (dayMsg.data.mysteriousCode == 1)
            {
                dayRankInfoList.Clear();
            }
            dayRankInfoList.Add(dayMsg.data);
            if (dayMsg.data.mysteriousCode == 2)
            {
                //数据传输完毕
                SetPage(true);
            }
        }


        private void SetPage(bool isDayRank)
        {
            setTipShow(isDayRank);
            setBtnShow(isDayRank);
            List<RankInfo> rankInfoList = isDayRank ? dayRankInfoList : wekRankInfoList;
            // An empty list shows noMsgTips and leaves the existing rows and slots untouched.
            if (rankInfoList == null || rankInfoList.Count < 1)
            {
                noMsgTips.SetActive(true);
                return;
            }
            noMsgTips.SetActive(false);
            // countOfObj counts the three fixed slots plus the clones. With 7 records and 2 clones
            // there are 5 slots and diff is 2, so two clones are made and the loop covers all 7
            // records. With 5 records and 6 clones, diff is -4: clones 5 down to 2 are hidden, and
            // records 3 and 4 go to clones 0 and 1.
            int countOfData = rankInfoList.Count;
            int countOfObj = rankObjList.Count + 3;
            int diffOfObj = countOfData - countOfObj;
            // When rows fall short, the count is taken again after CreateObj so each new clone
            // fills; a null demo means records past the old count stay unshown.
            int countOflegalShowObj = diffOfObj >= 0 ? countOfObj : countOfData;
            if (diffOfObj > 0)
            {
                CreateObj(diffOfObj);
                countOflegalShowObj = Math.Min(countOfData, rankObjList.Count + 3);
            }
            else if(diffOfObj<0)
            {
                HideUnuseObj(-diffOfObj);
            }
            for (int i=0;i< countOflegalShowObj; i++)
            {
                // The first slot and champion are written only when both are set. Index reads stay
                // in range because countOflegalShowObj never exceeds countOfData.
                if (first != null && i == 0 && champion!=null)
                {
                    first.SetData(rankInfoList[0]);
                    champion.SetData(rankInfoList[0]);
                }
                if (second != null && i == 1)
                {
                    second.SetData(rankInfoList[1]);
                }
                if (third != null && i == 2)
                {
                    third.SetData(rankInfoList[2]);
                }
                if (i >= 3)
                {
                    rankObjList[i-3].SetData(rankInfoList[i]);
                }
            }
            // Slots two and three are hidden when fewer records exist; the first slot is not
            // hidden by this method.
            if (second != null && countOfData < 2)
            {
                second.HideSelf();
            }
            if (third != null && countOfData < 3)
            {
                third.HideSelf();
            }
        }

        private void setBtnShow(bool isDayRank)
        {
            // Assigning isOn raises onValueChanged when the value changes. A switch made here can
            // therefore re-enter SetPage with the same flag through OnDayBtnChange or
            // OnWekBtnChange.
            if (dayBtn!=null)
            {
                dayBtn.isOn = isDayRank;
            }
            if (wekBtn!=null)
            {
                wekBtn.isOn = !isDayRank;
            }
            if (dayBtnLab!=null)
            {
                dayBtnLab.color = isDayRank ? brightColor : darkColor;
            }
            if (wekBtnLab!=null)
            {
                wekBtnLab.color = !isDayRank ? brightColor : darkColor; ;
            }
        }

        private void HideUnuseObj(int dValue)
        {

            // Hides from the end of the list backwards and stops at index 0 even when dValue is
            // larger than the list.
            int MaxObjIndex = rankObjList.Count - 1;
            for (int i=0;i< dValue && MaxObjIndex - i >= 0;i++)
            {
                rankObjList[MaxObjIndex - i].HideSelf();
            }

        }

        private void CreateObj(int dValue)
        {
            
            for (int i=0;i< dValue;i++)
            {
                // A null from CreateItem (no demo) is skipped, so fewer rows than requested may be
                // added.
                RankItemShow rankItem = CreateItem();
                if (rankItem!=null)
                {
                    rankObjList.Add(rankItem);
                }
            }
        }

        private RankItemShow CreateItem()
        {
            if (demo==null)
            {
                return null;
            }
            // Clones sit beside demo under the same parent and start inactive.
            GameObject tempTran = GameObject.Instantiate(demo);
            tempTran.transform.SetParent(demo.transform.parent);
            tempTran.transform.localScale = Vector3.one;
            tempTran.gameObject.SetActive(false);
            RankItemShow rankShow = tempTran.GetComponent<RankItemShow>();
            return rankShow;
        }

        private void setTipShow(bool isDayRank)
        {
            if (topTip!=null)
            {
                topTip.text = isDayRank ? "今日盈利金额" : "本周盈利金额";
            }
            if (dayChampionTxt!=null)
            {
                dayChampionTxt.SetActive(isDayRank);
            }
            if (wekChampionTxt!=null)
            {
                wekChampionTxt.SetActive(!isDayRank);
            }
        }

        /// <summary>
        /// Draws whichever list is currently held, without waiting for new records.
        /// </summary>
        public void ShowRankPage( bool showDayList)
        {
            SetPage(showDayList);
        }
    }
}
