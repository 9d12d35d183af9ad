/*
 * Shows the latest twelve results of a 50-entry road history as check marks in three rows of
 * twelve cells, with a count per row, and lets the player page that twelve-cell window back and
 * forth. Each of five game events hands a fresh LuziData array to ShowLuzi. ShowLuzi stores the
 * array, shares it through BJL_RoundTrend._innerData, finds the last filled entry and draws the
 * window ending there. ClickToLeft and ClickToRight then move luzi_index one entry at a time and
 * redraw from the stored array through ShowLuziEx. Awake must resolve every child object before
 * any event arrives, since drawing reads only the cached cells and texts.
 */
using UnityEngine.UI;

namespace Baccarat
{
    using System;
    using UnityEngine;
    using Tools;
    using EventHandleModel;

    public class LuziInfoUI : MonoBehaviour
    {
        /// <summary>
        /// Each row's text shows how many of the 50 entries carry the result that row marks; this
        /// one counts result 1, the result marked in LuziBrankListUIs.
        /// </summary>
        private Text RankerStaticText;
        /// <summary>
        /// Counts result 0, the result marked in LuziFreeListUIs.
        /// </summary>
        private Text FreeStaticText;
        /// <summary>
        /// Counts result 2, the result marked in LuziFlatListUIs.
        /// </summary>
        private Text FlatStaticText;

        /// <summary>
        /// Twelve cells per row, filled in Awake from children ok_0 to ok_11. Cell 11 shows the
        /// entry at luzi_index and lower cells show earlier entries. Each cell's child "gou" is
        /// toggled on to mark a result.
        /// </summary>
        private Image[] LuziBrankListUIs = new Image[12];
        private Image[] LuziFreeListUIs = new Image[12];
        private Image[] LuziFlatListUIs = new Image[12];
        /// <summary>
        /// Data index of the entry drawn in cell 11; the click handlers move it only within 11 to
        /// luzi_index_length.
        /// </summary>
        private int luzi_index;
        /// <summary>
        /// Index of the last entry whose result is 0, 1 or 2, set by ShowLuzi, or 0 when no entry
        /// qualifies.
        /// </summary>
        private int luzi_index_length;
        /// <summary>
        /// Array from the latest event, which paging redraws from. Both indices start at 0, so
        /// clicks before the first event only play the edge sound.
        /// </summary>
        private LuziData[] LuziDataList;
        /// <summary>
        /// Particle effects that are re-enabled on each successful page move in that direction.
        /// </summary>
        private Transform leftBtnClickEff;
        private Transform rightBtnClickEff;
        void Awake()
        {
            Transform temp = null;
            // These lookups depend on the exact child paths LuziRankList/ok_0 to ok_11, with the
            // same pattern for the Free and Flat rows.
            for (int i = 0; i < 12;i++ )
            {
                temp = this.transform.Find("LuziRankList/ok_" + i);
                if (temp == null)
                {
                    Debug.LogError("No Such Object");
                }
                LuziBrankListUIs[i] = temp.GetComponent<Image>();
                if (LuziBrankListUIs[i] == null)
                {
                    Debug.LogError("No Such  Component");
                }
            }

            for (int i = 0; i < 12; i++)
            {
                temp = this.transform.Find("LuziFreeList/ok_" + i);
                if (temp == null)
                {
                    Debug.LogError("No Such Object");
                }
                LuziFreeListUIs[i] = temp.GetComponent<Image>();
                if (LuziFreeListUIs[i] == null)
                {
                    Debug.LogError("No Such  Component");
                }
            }
            for (int i = 0; i < 12; i++)
            {
                temp = this.transform.Find("LuziFlatList/ok_" + i);
                if (temp == null)
                {
                    Debug.LogError("No Such Object");
                }
                LuziFlatListUIs[i] = temp.GetComponent<Image>();
                if (LuziFlatListUIs[i] == null)
                {
                    Debug.LogError("No Such  Component");
                }
            }
            //rankNum
            temp = this.transform.Find("RankStatis_Text");
            if (temp == null)
            {
                Debug.LogError("No Such Object");
            }
            RankerStaticText = temp.GetComponent<Text>();
            if (RankerStaticText == null)
            {
                Debug.LogError("No Such  Component");
            }
            //freeNum
            temp = this.transform.Find("FreeStatis_Text");
            if (temp == null)
            {
                Debug.LogError("No Such Object");
            }
            FreeStaticText = temp.GetComponent<Text>();
            if (FreeStaticText == null)
            {
                Debug.LogError("No Such  Component");
            }

            //flatNum
            temp = this.transform.Find("FlatStatis_Text");
            if (temp == null)
            {
                Debug.LogError("No Such Object");
            }
            FlatStaticText = temp.GetComponent<Text>();
            if (FlatStaticText == null)
            {
                Debug.LogError("No Such  Component");
            }
            // Both effect objects are found by name here and toggled later by ClickToLeft and
            // ClickToRight.
            leftBtnClickEff = this.transform.Find("Particle System_muxie_left");
            if (leftBtnClickEff == null)
            {
                Debug.LogError("No Such Object");
            }
            rightBtnClickEff = this.transform.Find("Particle System_muxie_right");
            if(rightBtnClickEff==null)
            {
                Debug.LogError("No Such Object");
            }

          
            // Subscribing last means the cells and texts are already cached when any handler can
            // draw.
            AddListener();
        }

       
        /// <summary>
        /// Routes five game events to handlers that each redraw the road from the event's
        /// TLuziData.
        /// </summary>
        void AddListener()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.GameStationBase, GameStationWaitNextFun, false);

            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun, false);

            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.GameResult, GameResultFun, false);
 
        }

        void RemoveListener()
        {
            // Skips removal when the EventCenter singleton reports no instance.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);

            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.GameResult, GameResultFun);
        }

        void OnDestroy()
        {
            RemoveListener();
        }


        void GameStationWaitNextFun(EventHandleModel.IEvent e)
        {
            GameStationBase_Event ev = e as GameStationBase_Event;
            // ShowLuzi replaces this 0 with the index of the last filled entry, so each of these
            // handlers ends up showing the newest results.
            luzi_index = 0;
            ShowLuzi(luzi_index, ev.data.TLuziData);
           
        }


        void GameStationBetFun(EventHandleModel.IEvent e)
        {
            GameStationBet_Event ev = e as GameStationBet_Event;
            luzi_index = 0;
            ShowLuzi(luzi_index, ev.data.TLuziData);
           
        }

        void GameStationSendCardFun(EventHandleModel.IEvent e)
        {
            GameStationSendCard_Event ev = e as GameStationSendCard_Event;
            luzi_index = 0;
            ShowLuzi(luzi_index, ev.data.TLuziData);
           
        }

        void GameStationShowWinFun(EventHandleModel.IEvent e)
        {
            GameStationShowWin_Event ev = e as GameStationShowWin_Event;
            luzi_index = 0;
            ShowLuzi(luzi_index, ev.data.TLuziData);
            
        }
        void GameResultFun(EventHandleModel.IEvent e)
        {
            GameResult_Event ev = e as GameResult_Event;
            luzi_index = 0;
            ShowLuzi(luzi_index, ev.data.TLuziData);
        }


        /// <summary>
        /// Moves the window one entry toward newer results, up to luzi_index_length. Example: if
        /// the last filled index is 30 and one left click moved the window to 29, a right click
        /// returns it to 30 and draws entries 19 to 30. At 30, only the pagebtn sound plays.
        /// </summary>
        public void ClickToRight()
        {
            if (luzi_index < luzi_index_length)
            {
                luzi_index++;
                ShowLuziEx(luzi_index, LuziDataList);
                // Deactivating the effect first means SetActive(true) re-enables it even when it
                // is still active from the previous click.
                if(rightBtnClickEff.gameObject.activeSelf)
                {
                    rightBtnClickEff.gameObject.SetActive(false);
                }
                rightBtnClickEff.gameObject.SetActive(true);
                AudioClip audioClip2 = ResourcesLoader.instance.LoadAudio("pageOver");
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioClip2, false, 0.8f);
            }
            else
            {
                AudioClip audioClip3 = ResourcesLoader.instance.LoadAudio("pagebtn");
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioClip3, false, 0.8f);
            }
        }


        /// <summary>
        /// Moves toward older results only while luzi_index is above 11, so the twelve entries that
        /// ShowLuziEx walks back from index never reach below 0. Example: at 11 the window covers
        /// entries 0 to 11, and a further left click plays only pagebtn.
        /// </summary>
        public void ClickToLeft()
        {
            if (luzi_index > 11)
            {
                luzi_index--;
                ShowLuziEx(luzi_index, LuziDataList);
                if(leftBtnClickEff.gameObject.activeSelf)
                {
                    leftBtnClickEff.gameObject.SetActive(false);
                }
                leftBtnClickEff.gameObject.SetActive(true);
                AudioClip audioClip2 = ResourcesLoader.instance.LoadAudio("pageOver");
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioClip2, false, 0.8f);
            }
            else
            {
                AudioClip audioClip3 = ResourcesLoader.instance.LoadAudio("pagebtn");
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(audioClip3, false, 0.8f);
            }
        }

        /// <summary>
        /// Redraws the twelve cells for the window ending at index, then recounts the rows. It has
        /// no early stop, so it reads luziData[index - 11] through luziData[index]; both click
        /// handlers only pass 11 or more.
        /// </summary>
        private void ShowLuziEx(int index, LuziData[] luziData)
        {
          
            LuziDataList = luziData;
            int temp = index;

            for (int i = 11; i >= 0; i--)
            {
                // Result mapping, shared with ShowLuzi: 0 marks the Free row, 1 the Brank row, 2
                // the Flat row, and any other value clears all three cells of that column.
                if (luziData[temp].byWinResult == 0)
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(true);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                }
                else if (luziData[temp].byWinResult == 1)
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(true);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                }
                else if (luziData[temp].byWinResult == 2)
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(true);
                }
                else
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                }
              
                temp--;
            }
           
            int luzi_player_num = 0;
            int luzi_banker_num = 0;
            int luzi_flat_num = 0;
            // The counts run over all 50 entries, not just the window, so the totals stay the same
            // while paging.
            for (int i = 0; i < 50; i++)
            {
                if (luziData[i].byWinResult == 0)
                {
                    luzi_banker_num += 1;
                }
                else if (luziData[i].byWinResult == 1)
                {
                    luzi_player_num += 1;
                }
                else if (luziData[i].byWinResult == 2)
                {
                    luzi_flat_num += 1;
                }
            }
            this.RankerStaticText.text = string.Empty + luzi_player_num;
            this.FreeStaticText.text = string.Empty + luzi_banker_num;
            this.FlatStaticText.text = string.Empty + luzi_flat_num;
        }

        /// <summary>
        /// Draws the newest twelve results of a fresh array. It stores the array for paging and for
        /// BJL_RoundTrend, then places the window's end at the last filled entry.
        /// </summary>
        private void ShowLuzi(int index, LuziData[] luziData)
        {


            LuziDataList = luziData;
            // Shares the same array with BJL_RoundTrend through its static field.
            BJL_RoundTrend._innerData = LuziDataList;
            //先找个有数据的位置来显示，不能将空数据显示出来
            for (int i = 49; i >= 0; i--)
            {
                // The loop leaves i at the last entry with result 0, 1 or 2, or at 0 when no entry
                // qualifies; entries 0 to 49 are read, so the data must hold at least 50.
                luzi_index_length = i;
                if (luziData[i].byWinResult == 0 ||
                    luziData[i].byWinResult == 1 ||
                    luziData[i].byWinResult == 2)
                {
                    break;
                }
            }

           

            // Example: if only entries 0 to 4 are filled, luzi_index becomes 4, and cells 11 down
            // to 7 show entries 4 down to 0.
            luzi_index = luzi_index_length;
            int temp = luzi_index;
          
            for (int i = 11; i >= 0; i--)
            {

                if (luziData[temp].byWinResult == 0)
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(true);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                }
                else if (luziData[temp].byWinResult == 1)
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(true);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                }
                else if (luziData[temp].byWinResult == 2)
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(true);
                }
                else
                {
                    LuziBrankListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFreeListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                    LuziFlatListUIs[i].transform.Find("gou").gameObject.SetActive(false);
                }
              
                temp--;

                // Once entry 0 has been drawn, the cells to its left are cleared and the loop
                // stops. In the example above, cells 6 to 0 end up empty.
                if (temp < 0)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        LuziBrankListUIs[j].transform.Find("gou").gameObject.SetActive(false);
                        LuziFreeListUIs[j].transform.Find("gou").gameObject.SetActive(false);
                        LuziFlatListUIs[j].transform.Find("gou").gameObject.SetActive(false);
                    }
                    break;
                }
            }
           
            int luzi_player_num=0;
            int luzi_banker_num = 0;
            int luzi_flat_num = 0;
            // Entries with any value other than 0, 1 or 2, such as empty slots, are counted in no
            // total.
            for (int i = 0; i < 50;i++ )
            {
                if (luziData[i].byWinResult == 0)
                {
                    luzi_banker_num += 1;
                }
                else if (luziData[i].byWinResult == 1)
                {
                    luzi_player_num += 1;
                }
                else if (luziData[i].byWinResult == 2)
                {
                    luzi_flat_num += 1;
                }
                
            }
            // Each row's text gets the count of the result that row marks, so the Brank row's text
            // shows the count of result 1.
            this.RankerStaticText.text = string.Empty + luzi_player_num;
            this.FreeStaticText.text = string.Empty + luzi_banker_num;
            this.FlatStaticText.text = string.Empty + luzi_flat_num;
        }

        void SetEnable(bool isShow)
        {
           
        }
    }

}
