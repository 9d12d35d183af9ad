/*
 * Hides the parent object of this component if it is active; an inactive parent is left alone.
 */
using UnityEngine;

namespace BelveNia {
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
