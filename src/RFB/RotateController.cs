/*
 * Runs the jackpot spin over playerIcons. Each step moves one icon to the top of its siblings,
 * sends the previous top icon to the back and plays a tick sound. ShowCG is a coroutine the caller
 * must start. When it finishes, it hides blackBG and raises SHOW_JACKPOT_NUM with the given
 * amount.
 */
using System.Collections;
using UnityEngine;
using EventHandleModel;


namespace RFB
{
    public class RotateController : MonoBehaviour
    {
        public Transform[] playerIcons;
        public GameObject blackBG;
        private Transform nowLastTrans;
        private WaitForSeconds shortDelta = new WaitForSeconds(0.05f);
        private WaitForSeconds midDelta = new WaitForSeconds(0.4f);
        private WaitForSeconds longDelta = new WaitForSeconds(0.6f);
        private int playerCount;

        void Awake()
        {
            playerCount = playerIcons.Length;
        }

        public IEnumerator ShowCG(long num)
        {
            // Unity's integer Random.Range excludes the maximum, so RandomCicle gives 2 or 3 fast
            // passes and RandomEnd is always 2.
            int RandomCicle = Random.Range(2, 4);
            int RandomStart = Random.Range(1, playerCount);
            int RandomEnd = Random.Range(2, 3);
            if (blackBG!=null)
            {
                blackBG.SetActive(true);
            }

            // The spin runs slow steps from RandomEnd to the end, then fast full passes, then slow
            // steps below RandomEnd, so it stops on playerIcons[RandomEnd - 1]. With five icons:
            // 2, 3 and 4 slow, 0 to 4 fast two or three times, then 0 and 1 slow.
            for (int i=RandomEnd;i< playerCount; i++)
            {
                if (playerIcons[i]!=null)
                {
                    playerIcons[i].transform.SetAsLastSibling();
                    SetLastTransform(playerIcons[i].transform);
                    AudioPlayer.PlaySound("revolve_caichi");
                    yield return longDelta;
                }
            }

            for (int j = 0; j < RandomCicle; j++)
            {
                for (int i = 0; i < playerCount; i++)
                {
                    playerIcons[i].transform.SetAsLastSibling();
                    SetLastTransform(playerIcons[i].transform);
                    AudioPlayer.PlaySound("revolve_caichi");
                    yield return shortDelta;
                }
            }
            
            for (int i = 0; i < RandomEnd; i++)
            {
                playerIcons[i].transform.SetAsLastSibling();
                SetLastTransform(playerIcons[i].transform);
                AudioPlayer.PlaySound("revolve_caichi");
                yield return longDelta;
            }
            EndCG();
            EventCenter.Instance.TriggerEvent(new SHOW_JACKPOT_NUM(num));
        }

        public void EndCG()
        {
            StopCoroutine(ShowCG(0));
            blackBG.SetActive(false);
          
        }

        void SetLastTransform(Transform tran)
        {
            // The first call only records the icon. Later calls move the previous top icon to the
            // front of the sibling order before recording the new one.
            if (nowLastTrans==null)
            {
                nowLastTrans = tran;
                return;
            }
            nowLastTrans.SetAsFirstSibling();
            nowLastTrans = tran;
        }
    }
}
