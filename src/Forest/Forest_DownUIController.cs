/*
 * On Awake, adds the history-record component to the HistoryMessage node in the lower panel.
 */
using UnityEngine;
using Tools;

namespace Forest
{
    public class Forest_DownUIController : MonoBehaviour
    {
        void Awake()
        {
            transform.Find("MoveUI/DownUI/HistoryMessage").gameObject.AddComponent<Forest_ShowHistoryRecord>();        
        }
    }
}
