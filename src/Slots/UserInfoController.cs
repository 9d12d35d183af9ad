using UnityEngine;

namespace Slots
{
    /// <summary>
    /// Controller for the player's info panel, added by GameManager; nothing in the game calls into it.
    /// </summary>
    public class UserInfoController : MonoBehaviour
    {
    }
}
