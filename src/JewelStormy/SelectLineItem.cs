/*
 * Shows one line marker's state: selected shows the number and the highlight, and unselected shows
 * only the plain marker.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    public class SelectLineItem : MonoBehaviour
    {
        public Text Num;
        public GameObject Selecting;
        public GameObject unSelect;


        public void onSelect(bool IsSelected)
        {
            if (IsSelected)
            {
                Num.gameObject.SetActive(true);
                Selecting.SetActive(true);
                unSelect.SetActive(false);
            }
            else
            {
                Num.gameObject.SetActive(false);
                Selecting.SetActive(false);
                unSelect.SetActive(true);
            }
        }

        /// <summary>
        /// Updates only the text, so a hidden number keeps its value until the marker is selected.
        /// </summary>
        public void SetNum(int num)
        {
            Num.text = num.ToString();
        }
    }
}
