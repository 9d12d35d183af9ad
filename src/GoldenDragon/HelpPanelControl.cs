/*
 * Pages a help image through helpSprites with a left and a right button, using the field i as the
 * current page. Page 0 shows the beilvPanel overlay and disables the left button, and page 2
 * disables the right one, so the buttons keep i within 0 to 2; helpSprites needs at least three
 * entries.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace GoldenDragon
{
    public class HelpPanelControl : MonoBehaviour
    {
        public static HelpPanelControl instance;
        public GameObject helpGameObject;
        public Sprite[] helpSprites;
        public Button leftBtn;
        public Button rightBtn;
        public GameObject beilvPanel;
        /// <summary>
        /// Current page, starting at 0 to match the disabled left button and visible beilvPanel set
        /// in Awake.
        /// </summary>
        int i;
        private void Awake()
        {
            instance = this;
            leftBtn.interactable = false;
            beilvPanel.SetActive(true);
        }
        public void ShowSelf()
        {
            helpGameObject.SetActive(true);
        }
        public void HideSelf()
        {
            helpGameObject.SetActive(false);
        }
        /// <summary>
        /// 左键
        /// </summary>
        public void LeftBtnFun()
        {
            i--;
            helpGameObject.GetComponent<Image>().sprite = helpSprites[i];
            // Returning to the first page brings back the overlay and locks the left button.
            if (i == 0)
            {
                leftBtn.interactable = false;
                beilvPanel.SetActive(true);
            }
            rightBtn.interactable = true;
        }
        /// <summary>
        /// 右键
        /// </summary>
        public void RightBtnFun()
        {
            i++;
            helpGameObject.GetComponent<Image>().sprite = helpSprites[i];
            // Example: from page 1 a right click moves to page 2, shows helpSprites[2] and locks
            // the right button.
            if (i == 2)
            {
                rightBtn.interactable = false;
            }
            // As i was at least 0 before the increment, it is at least 1 here, so this branch
            // always hides the overlay.
            if (i!=0)
            {
                beilvPanel.SetActive(false);
            }
            leftBtn.interactable = true;
        }
        private void Update()
        {

        }
    }
}
