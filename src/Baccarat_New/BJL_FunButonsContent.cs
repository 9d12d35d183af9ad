/*
 * Keeps a short local history of round results for the function-buttons panel, newest first, and
 * attaches BJL_FunButtonsView if it is missing. CopyData takes the latest entry from a
 * settlement's history array, pushes it to the front of the list and trims the list back to six
 * items.
 */
using Tools;
using System.Collections.Generic;
namespace Baccarat_New
{
    public class BJL_FunButonsContent : BaseContent
    {

        List<int> _localHistoryData = new List<int>();

        public List<int> LocalHistoryData
        {
            get
            {
                return this._localHistoryData;
            }
            set
            {
                this._localHistoryData = value;
            }
        }

        protected override void AddView()
        {
            base.AddView();
            if (transform.GetComponent<BJL_FunButtonsView>() == null)
            {
                gameObject.AddComponent<BJL_FunButtonsView>();
            }
        }

        public void CopyData(SettleData Gdata)
        {
            CopyHistoryData(Gdata.historyData);
        }


        /// <summary>
        /// Example: [2, 0, 1, -1, -1] inserts 1 at the front, and a full [2, 0, 1, 1] with no -1
        /// inserts its last value, 1. An empty array adds nothing.
        /// </summary>
        void CopyHistoryData(int[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // -1 marks the end of the filled history, so the entry before it is the newest. If
                // -1 comes first, there is no result to add.
                if (data[i] == -1)
                {
                    if (i == 0) break;
                    _localHistoryData.Insert(0, data[i - 1]);
                    // Drops the oldest entry so the list stays at six.
                    if (_localHistoryData.Count > 6)
                    {
                        _localHistoryData.RemoveAt(6);
                    }
                    break;
                }
                else if (i == data.Length - 1)
                {
                    _localHistoryData.Insert(0, data[i]);
                    if (_localHistoryData.Count > 6)
                    {
                        _localHistoryData.RemoveAt(6);
                    }
                    break;
                }
            }
        }
    }
}
