/*
 * Shows the start-bet, end-bet and no-bet banners. Update watches RFB_GameData: on entering the
 * Bet state it plays the start banner once and starts a countdown from countTime[1]. When the
 * countdown reaches one second or less it plays the end banner once, and leaving Bet clears both
 * flags for the next round. ShowCG activates the matching banner, restarts the tweens tagged IN
 * with a fade-in, holds one second, then restarts the tweens tagged OUT with a fade-out. The fade
 * lengths come from tween durations read by SetTime.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace RFB
{
    public class TipCGController : MonoBehaviour
    {
        /// <summary>
        /// 提示界面
        /// </summary>
        public GameObject bg;
        public GameObject startBet;
        public GameObject endBet;
        public GameObject noBet;
        public GameObject panel;
        private List<DOTweenAnimation> animList = new List<DOTweenAnimation>();
        private string inIDName = "IN";
        private string outIDName = "OUT";
        private WaitForSeconds showTime = new WaitForSeconds(1);
        private WaitForSeconds waitTime = new WaitForSeconds(2);
        private GameState showMeState = GameState.Bet;
        private float inCGTime = -1F;
        private float outCGTime = -1F;
        private int betTime = 0;
        private bool hasShowStart = false;
        private bool hasShowEnd = false;
        private float timer = 0.0F;

        void Awake()
        {
            animList.AddRange(panel.transform.GetComponentsInChildren<DOTweenAnimation>());
            panel.SetActive(false);
        }

        private void SetTime()
        {
            // Durations are read once. With fewer than two animations both stay -1 and are passed
            // to the fades unchanged.
            if (inCGTime != -1 || animList.Count < 2)
            {
                return;
            }
            for (int i = 0; i < animList.Count; i++)
            {
                if (inCGTime != -1 && outCGTime != -1)
                {
                    return;
                }
                if (animList[i] != null)
                {
                    // Any animation whose id is not IN supplies the out duration, and the scan
                    // stops once both durations are known. A list with no IN animation is scanned
                    // again on every call.
                    if (animList[i].id == inIDName)
                    {
                        inCGTime = animList[i].duration;
                    }
                    else
                    {
                        outCGTime = animList[i].duration;
                    }
                }
            }
        }

        public IEnumerator ShowCG(ShowTips kind)
        {
            // Only the no-bet banner waits two seconds before appearing.
            if (kind == ShowTips.NoBet)
            {
                yield return waitTime;
            }
            SetTime();
            // Banners are put back at their local origin so each show starts from the same place,
            // wherever a previous tween left them.
            RestPos();
            SetObjActive(kind);
            ShowCGByID(inIDName);
            PlayEffectSound(kind);
            DoFadeing(kind, true);
            yield return showTime;
            ShowCGByID(outIDName);
            DoFadeing(kind, false);
        }

        void PlayEffectSound(ShowTips kind)
		{
			switch (kind)
			{
			case ShowTips.StartBet:
				AudioPlayer.PlaySound("bet_start");
				break;
			case ShowTips.EndBet:
				AudioPlayer.PlaySound("bet_end");
				break;
			case ShowTips.NoBet:
				AudioPlayer.PlaySound("regret");
                    break;
                default:
                    break;
            }
        }

        private void DoFadeing(ShowTips kind, bool fadeIn)
        {
            Transform trans = GetParent(kind);
            if (fadeIn)
            {
                DoFade.DoFadeIn(trans, inCGTime);
            }
            else
            {
                DoFade.DoFadeOut(trans, outCGTime);
            }
        }

        private Transform GetParent(ShowTips kind)
        {
            switch (kind)
            {
                case ShowTips.StartBet:
                    return startBet.transform;
                case ShowTips.EndBet:
                    return endBet.transform;
                case ShowTips.NoBet:
                    return noBet.transform;
                default:
                    return startBet.transform;
            }
        }

        private void RestPos()
        {
            startBet.transform.localPosition = Vector3.zero;
            endBet.transform.localPosition = Vector3.zero;
            noBet.transform.localPosition = Vector3.zero;
        }

        private void ShowCGByID(string id)
        {
            // The call goes through the first animation but restarts every tween carrying the id,
            // so one call covers all banners.
            if (animList != null && animList.Count > 0 && animList[0] != null)
            {
                animList[0].DORestartAllById(id);
            }
        }

        private void Rewind()
        {
            foreach (DOTweenAnimation item in animList)
            {
                item.DORewind();
            }
        }

        private void SetObjActive(ShowTips kind)
        {
            if (panel != null)
            {
                panel.SetActive(true);
            }
            else
            {
                return;
            }
            bg.SetActive(true);
            startBet.SetActive(kind == ShowTips.StartBet);
            endBet.SetActive(kind == ShowTips.EndBet);
            noBet.SetActive(kind == ShowTips.NoBet);
        }

        public void HideSelf()
        {
            if (panel!=null)
            {
                panel.SetActive(false);
            }
        }

        void Update()
        {
            if (!RFB_GameData.IsAlive || RFB_GameData.Instance.currentGameState != showMeState)
            {
                hasShowStart = false;
                hasShowEnd = false;
                return;
            }
            if(!hasShowStart)
            {
                StartCoroutine(ShowCG(ShowTips.StartBet));
                // With countTime[1] at 15, the end banner starts about fourteen seconds into the
                // phase, when betTime drops to 1.
                betTime = RFB_GameData.Instance.countTime[1];
                hasShowStart = true;
            }
            timer += Time.deltaTime;
            // Resetting timer to zero drops the fraction past one second, so the count runs
            // slightly slower than real time. timer also keeps its value between rounds, so a
            // round's first decrement can come early.
            if(timer >= 1.0F)
            {
                betTime--;
                timer = 0;
            }
            if(betTime <=1 && !hasShowEnd)
            {
                hasShowEnd =true;
                StartCoroutine(ShowCG(ShowTips.EndBet));
            }
        }
    }
}
