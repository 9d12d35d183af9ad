/*
 * Shows or hides the "BG" child found in Awake. Each method checks activeSelf first, so repeated
 * calls change nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class GameBackUI : SingletonMono<GameBackUI>
    {
        Transform GameBackUIBG;

        void Awake()
        {
            GameBackUIBG = this.transform.Find("BG");
            if (GameBackUIBG == null)
            {
                Debug.LogError("No Such Object");
            }
        }

        public void ShowSelf()
        {
            if (!GameBackUIBG.gameObject.activeSelf)
            {
                GameBackUIBG.gameObject.SetActive(true);
            }
        }

        public void HideSelf()
        {
            if (GameBackUIBG.gameObject.activeSelf)
            {
                GameBackUIBG.gameObject.SetActive(false);
            }
        }
    }
}
