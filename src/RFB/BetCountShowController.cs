/*
 * Shows the bet totals for the black, red and center areas, with one Text per area for the table
 * total and one for the player's own stake. Arrays are read in black, red, center order. A value
 * above zero shows its label and zero or less hides it. Awake hides all six labels first. A total
 * label toggles itself, while a player label toggles its parent so the prefix and its frame appear
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class BetCountShowController : MonoBehaviour
    {
        public GameObject main;

        public Text totalBlack;
        public Text totalRed;
        public Text totalCenter;

        public Text myBlack;
        public Text myRed;
        public Text myCenter;

        string startMsg = "<color=white>您已下注</color>:";

        void Awake()
        {
            HideAllText();
        }

        void SetSingleTotalText(Text text, long data)
        {
            if (text == null) return;
            // The text is updated even when the label is about to be hidden. Example: 0 hides it,
            // and 500 shows the formatted amount.
            text.text = UtilsTool.GetMoneyStringByLong(data);
            text.gameObject.SetActive(data > 0);
        }

        void SetSingleMyText(Text text , long data)
        {
            if (text == null) return;
            text.text = startMsg + UtilsTool.GetMoneyStringByLong(data);
            // The parent object is toggled rather than the Text, so the container around the label
            // shows or hides with it.
            text.transform.parent.gameObject.SetActive(data > 0);
        }

        public void SetTotalNum(long[] data)
        {
            // Shorter arrays are ignored; longer ones are accepted and only the first three
            // entries are read.
            if (data.Length < ConstData.betAreaCount)
            {
                return;
            }

            SetSingleTotalText(totalBlack, data[0]);
            SetSingleTotalText(totalRed, data[1]);
            SetSingleTotalText(totalCenter, data[2]);
        }

        public void SetMyBetNum(long[] data)
        {
            // Unlike SetTotalNum, this overload needs exactly betAreaCount entries.
            if (data.Length != ConstData.betAreaCount)
            {
                return;
            }

            SetMyBetNum(WinArea.BlackArea, data[0]);
            SetMyBetNum(WinArea.RedArea, data[1]);
            SetMyBetNum(WinArea.CenterArea, data[2]);
        }

        public void SetMyBetNum(WinArea area, long data)
        {
            switch (area)
            {
                case WinArea.BlackArea:
                    SetSingleMyText(myBlack, data);
                    break;
                case WinArea.RedArea:
                    SetSingleMyText(myRed, data);
                    break;
                case WinArea.CenterArea:
                    SetSingleMyText(myCenter, data);
                    break;
                // Any other WinArea value leaves every label unchanged.
                default:
                    break;
            }
        }

        public void HideAllText()
        {
            // Every Text field must be assigned here; unlike the setters, this method does not
            // check for null.
            totalBlack.gameObject.SetActive(false);
            totalRed.gameObject.SetActive(false);
            totalCenter.gameObject.SetActive(false);

            myBlack.transform.parent.gameObject.SetActive(false);
            myRed.transform.parent.gameObject.SetActive(false);
            myCenter.transform.parent.gameObject.SetActive(false);
        }
    }
}
