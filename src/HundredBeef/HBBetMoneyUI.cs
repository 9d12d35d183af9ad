/*
 * Shows the bet amounts on the four areas: the per-area totals and, for the local player, their
 * own amounts. Awake finds each BetArea root with its Totle and Self Text children and blanks
 * them. SetBetMoneyUI shows all four areas and fills the texts, and BetMoneyQingKongInfo blanks
 * and hides everything. A Text's parent object is shown only while its amount is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace HundredBeef
{
    public class HBBetMoneyUI : SingletonMono<HBBetMoneyUI>
    {
        /// <summary>
        /// Index i in each of these arrays is bet area i, 0 to 3.
        /// </summary>
        private Text[] selfNoteTexts = new Text[4];
        private Text[] quyuNoteTexts = new Text[4];
        private Transform[] noteAreas = new Transform[4];

        void Awake()
        {
            Transform t = null;
            for (int i = 0; i < 4; i++)
            {
                // Child paths are fixed, from BetArea0/Totle to BetArea3/Self.
                t = transform.Find("BetArea" + i + "/Totle");
                if (t == null)
                {
                    Debug.LogError("No Such Object");
                }
                quyuNoteTexts[i] = t.GetComponent<Text>();
                quyuNoteTexts[i].text = string.Empty;
                if (quyuNoteTexts[i] == null)
                {
                    Debug.LogError("No Such Component");
                }
                t = transform.Find("BetArea" + i + "/Self");
                if (t == null)
                {
                    Debug.LogError("No Such Object");
                }
                selfNoteTexts[i] = t.GetComponent<Text>();
                selfNoteTexts[i].text = string.Empty;
                if (selfNoteTexts[i] == null)
                {
                    Debug.LogError("No Such Component");
                }
                noteAreas[i] = transform.Find("BetArea" + i);
                if (noteAreas[i] == null)
                {
                    Debug.LogError("No Such Object");
                }
            }
        }

        public void SetBetMoneyUI(long[] userXiaZhu, long[] quyuXiaZhu, bool isSelf)
        {
            for (int i = 0; i < 4; i++)
            {
                // All four area roots are switched on with every update, undoing
                // BetMoneyQingKongInfo.
                noteAreas[i].gameObject.SetActive(true);
            }
            // For other players' bets the player's own amounts stay as they were.
            if (isSelf)
                SetBetMoneyUI_Self(userXiaZhu);
            SetBetMoneyUI_Other(quyuXiaZhu);
        }

        void SetBetMoneyUI_Self(long[] quYuXiaZhu)
        {
            // Only the first four entries are read, so the fifth entry of iUserXiaZhu is ignored
            // here.
            for (int i = 0; i < 4; i++)
            {
                // Zero or less clears the text and hides its parent; e.g. {0, 500, 0, 0} shows
                // only area 1 with 500.
                if (quYuXiaZhu[i] > 0)
                {
                    selfNoteTexts[i].text = quYuXiaZhu[i].ToString();
                    if (!selfNoteTexts[i].transform.parent.gameObject.activeSelf)
                    {
                        selfNoteTexts[i].transform.parent.gameObject.SetActive(true);
                    }
                }
                else
                {
                    selfNoteTexts[i].text = string.Empty;
                    selfNoteTexts[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }

        void SetBetMoneyUI_Other(long[] quYuXiaZhu)
        {
            // Loops to the array's length, so the totals array must hold no more than four
            // entries.
            for (int i = 0; i < quYuXiaZhu.Length; i++)
            {
                if (quYuXiaZhu[i] > 0)
                {
                    quyuNoteTexts[i].text = quYuXiaZhu[i].ToString();
                    if (!quyuNoteTexts[i].transform.parent.gameObject.activeSelf)
                    {
                        quyuNoteTexts[i].transform.parent.gameObject.SetActive(true);
                    }
                }
                else
                {
                    quyuNoteTexts[i].text = string.Empty;
                    quyuNoteTexts[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Blanks the text and hides the label parents and area roots of all four areas; the next
        /// SetBetMoneyUI call shows the roots again.
        /// </summary>
        public void BetMoneyQingKongInfo()
        {
            for (int i = 0; i < 4; i++)
            {
                selfNoteTexts[i].text = string.Empty;
                quyuNoteTexts[i].text = string.Empty;

                selfNoteTexts[i].transform.parent.gameObject.SetActive(false);
                quyuNoteTexts[i].transform.parent.gameObject.SetActive(false);
                noteAreas[i].gameObject.SetActive(false);
            }
        }
    }
}
