using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    /// <summary>
    /// 顶部按钮 (help, setting, exit): locked while a round is played.
    /// </summary>
    public class TopButtonControl : MonoBehaviour
    {
        public Button[] Buttons;

        public void SetButtonActive(bool isActive)
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].interactable = isActive;
            }
        }
    }
}
