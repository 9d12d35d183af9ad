/*
 * Caches the text fields and containers of eight betting areas, then shows or clears the player's
 * own stake and the table total for each area. Awake finds "AreaN/total", "AreaN/mine" and "AreaN"
 * under this object and only then sets the static Intance, so callers must not use it before Awake
 * has run. BetMoneyArea reveals all areas after a delay. The two info methods fill the texts from
 * per-area Int64 arrays, and BetMoneyQingKongInfo empties and hides everything.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace Baccarat
{
    public class BetMoneyUI : MonoBehaviour
    {
        public static BetMoneyUI Intance;
        /// <summary>
        /// All three arrays are indexed by area number 0 to 7, so the arrays passed to the info
        /// methods must be no longer than eight.
        /// </summary>
        private Text[] selfNoteTexts        = new Text[8];
        private Text[] quyuNoteTexts        = new Text[8];
        private Transform[] noteAreas       = new Transform[8];

        void Awake()
        {
            Transform trans = null;
            for(int i = 0; i < 8; ++i)
            {
                //	了解更新区域下注
                trans = this.transform.Find("Area" + i + "/total");
                if(null == trans)
                {
					Debug.LogError("No Such Object");
                }
                
                quyuNoteTexts[i]    = trans.GetComponent<Text>();
                quyuNoteTexts[i].text = string.Empty;
                if(null == quyuNoteTexts[i])
                {
					Debug.LogError("No Such Component");
                }
                
                trans = this.transform.Find("Area" + i + "/mine");
                if(null == trans)
                {
					Debug.LogError("No Such Object");
                }
                
                selfNoteTexts[i]    = trans.GetComponent<Text>();
                selfNoteTexts[i].text = string.Empty;
                if(null == selfNoteTexts[i])
                {
					Debug.LogError("No Such Component");
                }
                
                noteAreas[i]            = this.transform.Find("Area" + i);
                if(null == noteAreas[i])
                {
					Debug.LogError("No Such Object");
                }
            }
            BetMoneyUI.Intance = this;
        }

        public void BetMoneyArea()
        {
            // The coroutine is started by name, and the 3 arrives as s, so the areas appear three
            // seconds later.
            StartCoroutine("WaitShowUI", 3);
        }

        IEnumerator WaitShowUI(float s)
        {
            yield return new WaitForSeconds(s);

            for(int iIndex = 0; iIndex < 8; ++iIndex)
            {
                noteAreas[iIndex].gameObject.SetActive(true);
            }
        }

        public void BetMoneySelfNoteInfo(Int64[] i64UserXiaZhuData)
        {
			for (int iIndex = 0; iIndex < i64UserXiaZhuData.Length; ++iIndex)
			{
				// A positive stake shows the number and activates its area (the text's parent is
				// AreaN). Otherwise only the text is hidden and the area keeps its state: {0, 500}
				// hides area 0's text and shows "500" in area 1.
				if (i64UserXiaZhuData [iIndex] > 0) 
				{
					selfNoteTexts [iIndex].text = i64UserXiaZhuData [iIndex].ToString ();
					this.selfNoteTexts[iIndex].transform.parent.gameObject.SetActive(true);
                    this.selfNoteTexts[iIndex].gameObject.SetActive(true);
				} else {
					selfNoteTexts [iIndex].text = string.Empty;
					this.selfNoteTexts[iIndex].gameObject.SetActive(false);
				}
			}
        }

        public void BetMoneyquyuNoteInfo(Int64[] i64QuYuZhuTrue)
        {
            for(int iIndex = 0; iIndex < i64QuYuZhuTrue.Length; ++iIndex)
            {
                // A zero total only clears the text. It never hides the area, and an area is
                // activated only when it is inactive.
                if (i64QuYuZhuTrue [iIndex] > 0) {
					quyuNoteTexts [iIndex].text = i64QuYuZhuTrue [iIndex].ToString ();

					if(!this.quyuNoteTexts[iIndex].transform.parent.gameObject.activeSelf)
					{
						this.quyuNoteTexts[iIndex].transform.parent.gameObject.SetActive(true);
					}
				} else {
					quyuNoteTexts [iIndex].text = string.Empty;
				}
            }
        }

        //	清空下注显示
        public void BetMoneyQingKongInfo()
        {
            for(int iIndex = 0; iIndex < 8; ++iIndex)
            {
                selfNoteTexts[iIndex].text = string.Empty;
				// These parents are the same AreaN objects as noteAreas, so each area ends up
				// hidden along with its cleared texts.
				this.selfNoteTexts[iIndex].transform.parent.gameObject.SetActive(false);

                quyuNoteTexts[iIndex].text = string.Empty;
				this.quyuNoteTexts[iIndex].transform.parent.gameObject.SetActive(false);

                noteAreas[iIndex].gameObject.SetActive(false);
            }
        }
    }
}
