using UnityEngine;

namespace Slots
{
    /// <summary>
    /// Controller for the bet and line texts, added by GameManager; nothing in the game calls into it.
    /// </summary>
    public class TextInfoController : MonoBehaviour
    {
    }
}
