/*
 * On Awake, attaches the chip row, the twelve bet-area buttons and the utility buttons to their
 * nodes under MoveUI/MiddleUI. The bet-area and utility components read the chip row's Instance
 * when their buttons are clicked.
 */
using UnityEngine;
using Tools;

namespace Forest
{
    public class Forest_MiddleUIController : MonoBehaviour
    {
        void Awake()
        {
            transform.Find("MoveUI/MiddleUI/Chips").gameObject.AddComponent<Forest_BetButton>();
            transform.Find("MoveUI/MiddleUI/BetArea/BetButton").gameObject.AddComponent<Forest_BetAnimal>();
            transform.Find("MoveUI/MiddleUI/Buttons").gameObject.AddComponent<Forest_BetOtherFunction>();        
        }
        private void Update()
        {
        }
    }
}
