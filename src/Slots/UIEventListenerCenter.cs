using UnityEngine;

namespace Slots
{
    /// <summary>
    /// Controller for the table's event listeners, added by GameManager; nothing in the game calls into it.
    /// </summary>
    public class UIEventListenerCenter : MonoBehaviour
    {
    }
}
