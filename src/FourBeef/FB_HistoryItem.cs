/*
 * One round's record for this player: the time text, money change, hand value and whether they
 * were banker. The constructor fills all four fields.
 */
using UnityEngine;

namespace FourBeef
{
    public class FB_HistoryItem
    {
        public string RecordTime;
        public long MoneyChange;
        public bool IsZhuang;
        public int NiuNum;

        public FB_HistoryItem() { }

        public FB_HistoryItem(string time,long moneyChange,int NiuNum,bool isZhuang)
        {
            this.RecordTime = time;
            this.MoneyChange = moneyChange;
            this.NiuNum = NiuNum;
            this.IsZhuang = isZhuang;
        }
    }
}
