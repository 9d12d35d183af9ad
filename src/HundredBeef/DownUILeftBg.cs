/*
 * Slides this panel with DOTween over 0.5 seconds: local x goes to -250 to show it, -780 to hide
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class DownUILeftBg : SingletonMono<DownUILeftBg>
    {
        public void ShowDownUILeftBG()
        {
            this.transform.DOLocalMoveX(-250, 0.5f);
        }

        public void HideDownUILeftBG()
        {
            this.transform.DOLocalMoveX(-780, 0.5f);
        }
    }
}
