/*
 * Turns server game-state snapshots into history-change notifications. AddView makes sure a
 * BJL_HistoryView sits on the same object. When IsNamal is false, CopyData runs the base copy,
 * then takes the historyData array of the snapshot type that matches the state. It copies that
 * array into a new HistoryRecord and raises a HISTORY_CHANGE_EVENT through the event centre.
 */
using RoomInterface;
using System.Collections.Generic;
using Tools;

namespace Baccarat_New
{
    public class BJL_HistoryContent : BaseContent
    {
        /// <summary>
        /// 历史数据
        /// </summary>
        private List<int> _currentHistory = new List<int>();
        public List<int> CurrentHistory
        {
            get
            {
                return _currentHistory;
            }

            set
            {
                _currentHistory = value;
            }
        }

        protected override void AddView()
        {
            base.AddView();
            // The view is added only when missing, so repeated calls never stack a second view.
            if (transform.GetComponent<BJL_HistoryView>() == null)
            {
                gameObject.AddComponent<BJL_HistoryView>();
            }
        }
        /// <summary>
        /// 赋值图形数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="state"></param>
        /// <param name="IsNamal"></param>
        public void CopyData(object obj, GameState state, bool IsNamal = true)
        {
            base.CopyData(obj, state, IsNamal);
            // History is only pushed when IsNamal is false; with the default true, only the base
            // copy runs.
            if (!IsNamal)
            {
                switch (state)
                {
                    case GameState.GS_Free:
                        GameStation_Free free = obj as GameStation_Free;
                        CopyObjDataToHistory(free.historyData);
                        break;
                    case GameState.GS_Bet:
                        GameStation_Bet bet = obj as GameStation_Bet;
                        CopyObjDataToHistory(bet.historyData);
                        break;
                    case GameState.GS_Deing:
                        GameStation_Deing deing = obj as GameStation_Deing;
                        CopyObjDataToHistory(deing.historyData);
                        break;
                    case GameState.GS_Deal:
                        GameStation_Deal _deal = obj as GameStation_Deal;
                        CopyObjDataToHistory(_deal.historyData);
                        break;
                    case GameState.GS_Settle:
                        // The settle snapshot keeps its history inside settleData, unlike the
                        // other states.
                        GameStation_Settle settle = obj as GameStation_Settle;
                        CopyObjDataToHistory(settle.settleData.historyData);
                        break;
                    // Any other state raises no event.
                    default:
                        break;
                }
            }
        }
        private void CopyObjDataToHistory(int[] data)
        {
            HistoryRecord record = new HistoryRecord();
            // On a length mismatch nothing is copied, but the event is still raised with the
            // record's default contents.
            if (data.Length == record.historyData.Length)
            {
                System.Array.Copy(data, record.historyData, data.Length);
            }
            HISTORY_CHANGE_EVENT e = new HISTORY_CHANGE_EVENT(record);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(e);
        }
    }
}
