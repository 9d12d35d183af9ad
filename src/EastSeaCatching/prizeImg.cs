/*
 * Hides this object's parent when that parent is active.
 */
using UnityEngine;

namespace EastSeaCatching
{
    public class prizeImg : MonoBehaviour {

        public void HidePrizeUI()
        {
            if (transform.parent.gameObject.activeSelf)
            {
                transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
