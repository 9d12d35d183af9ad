/*
 * Keeps an in-memory list of per-round results: AddRecord wraps its arguments in an FB_HistoryItem
 * and appends it, ClearRecord empties the list, and GetHistoryList returns the list itself, so
 * callers see later changes and can modify it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FourBeef
{
    public class FB_HistoryItemProxy : FBTools_SingletonMono <FB_HistoryItemProxy>
    {

        private List<FB_HistoryItem> historyList = new List<FB_HistoryItem>();

        public FB_HistoryItemProxy()
        {
        }

        public void AddRecord(string time, long moneyChange, int NiuNum, bool isZhuang)
        {
            FB_HistoryItem item = new FB_HistoryItem(time, moneyChange, NiuNum, isZhuang);
            historyList.Add(item);
        }

        public void ClearRecord()
        {
            historyList.Clear();
        }


        public List<FB_HistoryItem> GetHistoryList()
        {
            return historyList;
        }
    }
}
