/*
 * Manages a shared dimmed background. A ShowBlackBG event shows the background when data is 1 and
 * hides it for any other value. Clicking the background closes one page from couldClosePage,
 * working from the end of the array, so later entries count as the top page. The background hides
 * itself only when the last open page closes. OnDestroy removes the event listener.
 */
using EventHandleModel;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class BlackBGShow : MonoBehaviour
    {

        public Button blackBg;
        public GameObject[] couldClosePage;
        private GameObject lastActivePage;
        private GameObject firstActivePage;
        void Awake()
        {
            if (blackBg!=null)
            {
                blackBg.onClick.AddListener(CloseOnPage);
            }

            EventCenter.Instance.AddEventListener(GameEvent.ShowBlackBG, DealShowBlackBg);

        }

        private void DealShowBlackBg(IEvent evt)
        {
            SHOW_BLACK_BG blackBg = evt as SHOW_BLACK_BG;
            this.blackBg.gameObject.SetActive(blackBg.data == 1);
        }

        

        private void CloseOnPage()
        {
            // Two scans find the highest and lowest active entries. For example, with pages 0 and
            // 2 open, a click closes page 2 only; the next click finds page 0 as both and closes
            // it along with the background. When no page is active, both fields keep their values
            // from the previous click.
            for (int i= couldClosePage.Length-1;i>-1;i--)
            {
                if (couldClosePage[i].activeSelf)
                {
                    lastActivePage = couldClosePage[i];
                    break;
                }
            }
            for (int i = 0; i < couldClosePage.Length; i++)
            {
                if (couldClosePage[i].activeSelf)
                {
                    firstActivePage = couldClosePage[i];
                    break;
                }
            }
            if (lastActivePage == firstActivePage && lastActivePage!=null)
            {
                lastActivePage.SetActive(false);
                blackBg.gameObject.SetActive(false);
            }
            else if(lastActivePage!=null)
            {
                lastActivePage.SetActive(false);
            }

        }

        void OnDestroy()
        {
            if (EventCenter.Instance!=null)
            {
                EventCenter.Instance.RemoveEventListener(GameEvent.ShowBlackBG, DealShowBlackBg);
            }
            couldClosePage = null;
        }
    }
}
