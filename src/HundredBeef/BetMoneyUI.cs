/*
 * Shows bet amounts on four fixed betting areas, BetArea0 to BetArea3. Awake caches, for each
 * area, the area's transform, a "Self" text and an "Other" text. SetBetMoneyUI first re-enables
 * all four areas, because BetMoneyQingKongInfo switches them off. It then writes the area totals,
 * and the player's own amounts only when isSelf is true. A positive amount is written as text and
 * its parent node is shown; zero or a negative amount blanks the text and hides the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HundredBeef
{
    public class BetMoneyUI : SingletonMono<BetMoneyUI>
    {
        /// <summary>
        /// These three arrays run in parallel: index i always refers to BetArea i.
        /// </summary>
        UnityEngine.UI.Text[] selfNoteTexts = new UnityEngine.UI.Text[4];
        UnityEngine.UI.Text[] quyuNoteTexts = new UnityEngine.UI.Text[4];
        Transform[] noteAreas = new Transform[4];

        void Awake()
        {
            Transform transform = null;
           
            for (int i = 0; i < 4; i++)
            {
                transform = this.transform.Find("BetArea" + i + "/OtherUI/Other");
                if (transform == null)
                {
                    Debug.LogError("No Such Object");
                }
                // The Text sits on "Other", but its parent "OtherUI" is the node that gets shown
                // or hidden.
                quyuNoteTexts[i] = transform.GetComponent<UnityEngine.UI.Text>();
                if (quyuNoteTexts[i] == null)
                {
                    Debug.LogError("No Such Component");
                }

                transform = this.transform.Find("BetArea" + i + "/SelfUI/Self");
                if (transform == null)
                {
                    Debug.LogError("No Such Object");
                }
                selfNoteTexts[i] = transform.GetComponent<UnityEngine.UI.Text>();
                if (selfNoteTexts[i] == null)
                {
                    Debug.LogError("No Such Component");
                }

                noteAreas[i] = this.transform.Find("BetArea" + i);
                if (noteAreas[i] == null)
                {
                    Debug.LogError("No Such Object");
                }
            }
        }

        /// <summary>
        /// If isSelf is true, userXiaZhu needs at least four entries. quyuXiaZhu is looped over its
        /// own length, so it must have no more than four.
        /// </summary>
        public void SetBetMoneyUI(long[] userXiaZhu, long[] quyuXiaZhu, bool isSelf)
        {
            for (int i = 0; i < 4; i++)
            {
                noteAreas[i].gameObject.SetActive(true);
            }
            // With isSelf false, the self labels keep whatever they showed before.
            if (isSelf)
            {
                SetBetMoneyUI_Self(userXiaZhu);
            }
            SetBetMoneyUI_Other(quyuXiaZhu);
        }

        //设置自己的投注信息
        void SetBetMoneyUI_Self(long[] quYuXiaZhu)
        {
            for (int i = 0; i < 4; i++)
            {
                // For example, 500 becomes "500" and the "SelfUI" parent is shown; 0 blanks the
                // text and hides "SelfUI".
                if (quYuXiaZhu[i] > 0)
                {
                    selfNoteTexts[i].text = quYuXiaZhu[i].ToString();
                    // The parent is only activated when it is inactive, so an amount that is
                    // already visible just gets its text updated.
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

        //设置区域总的投注信息
        void SetBetMoneyUI_Other(long[] quYuXiaZhu)
        {
            for (int i = 0; i < quYuXiaZhu.Length; i++)
            {
                if (quYuXiaZhu[i] > 0)
                {
                    quyuNoteTexts[i].text =  quYuXiaZhu[i].ToString();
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
        /// Blanks and hides both labels and the area itself for all four areas; nothing shows again
        /// until SetBetMoneyUI runs.
        /// </summary>
        public void BetMoneyQingKongInfo()
        {
            for (int i = 0; i < 4; i++)
            {
                this.selfNoteTexts[i].text = string.Empty;
                this.quyuNoteTexts[i].text = string.Empty;
                this.selfNoteTexts[i].transform.parent.gameObject.SetActive(false);
                this.quyuNoteTexts[i].transform.parent.gameObject.SetActive(false);
                noteAreas[i].gameObject.SetActive(false);
            }
        }
    }
}
