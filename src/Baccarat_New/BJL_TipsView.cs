using UnityEngine;
using EventHandleModel;
using UnityEngine.UI;
using Tools;

namespace Baccarat_New
{
    /// <summary>
    /// This is the countdown banner. It counts down once per second, moves a fill bar smoothly, and
    /// plays the timeout sound in the final seconds of betting.
    /// </summary>
    public class BJL_TipsView : RichBehaver
    {
        GameObject tips;
        Image line;
        Text text;

        string context;
        int fullTime;
        int currentTime;

        float timer = 0;
        float timer2 = 0;
        int calculateTimer;


        void Awake()
        {
            BindObjects();
        }

        private void BindObjects()
        {
            tips = SearchChild<Transform>(this.transform, "SmallTips").gameObject;
            line = SearchChild<Image>(this.transform, "SmallTips/line");
            text = SearchChild<Text>(this.transform, "SmallTips/Text");

        }

        public void ShowNextCountTime(GameState state, bool playerHasBet)
        {
            ShowTimeRemind(state, playerHasBet);
        }

        public void ShowCurrentTime(GameState state, bool playerHasBet, int currentTime)
        {
            ShowTimeRemind(state, playerHasBet, currentTime);
        }


        /// <summary>
        /// 隐藏tips
        /// </summary>
        public void HideTips()
        {
            tips.SetActive(false);
        }


        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="state"></param>
        /// <param name="userHasBet"></param>
        /// <param name="currentTime">>0，提示当前状态剩余时间。=-1,提示下一状态的倒计时</param>
        private void ShowTimeRemind(GameState state, bool userHasBet, int currentTime = -1)
        {
            if (currentTime != -1)
            {

                switch (state)
                {
                    case GameState.GS_Free:
                        ShowReminder("休息一下，游戏马上开始", BJL_Gameconfig.Instance.CountingTime[0], currentTime);
                        break;
                    case GameState.GS_Bet:
                        ShowReminder("抓紧时间，赶紧下注", BJL_Gameconfig.Instance.CountingTime[1], currentTime);
                        break;
                    case GameState.GS_Deing:
                        if (!userHasBet)
                        {
                            // A player who has not bet waits out the rest of this phase plus
                            // phases 2 and 3. For example, 5 + 10 + 8 = 23 seconds.
                            int playerWaitTime = currentTime + BJL_Gameconfig.Instance.CountingTime[2] + BJL_Gameconfig.Instance.CountingTime[3];
                            ShowReminder("对局进行中，请稍后", playerWaitTime);
                        }
                        else
                        {
                            tips.SetActive(false);
                        }
                        break;
                    case GameState.GS_Settle:
                        if (!userHasBet)
                        {
                            // Here only the remainder of settle is shown, with no later phases
                            // added.
                            int playerWaitTime = currentTime;
                            ShowReminder("对局进行中，请稍后", playerWaitTime);
                        }
                        else
                        {
                            tips.SetActive(false);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Resetting both timers makes the new phase's countdown start fresh, on the next
                // whole second.
                switch (state)
                {
                    case GameState.GS_Free:
                        timer = 0;
                        timer2 = 0;
                        ShowReminder("休息一下，马上开始", BJL_Gameconfig.Instance.CountingTime[0]);
                        break;
                    case GameState.GS_Bet:
                        timer = 0;
                        timer2 = 0;
                        ShowReminder("抓紧时间，赶紧下注", BJL_Gameconfig.Instance.CountingTime[1]);
                        break;
                    case GameState.GS_Deing:
                        timer = 0;
                        timer2 = 0;
                        if (!userHasBet)
                        {
                            // currentTime is -1 on this branch, so the total is one second shorter
                            // than the sum of the phases.
                            int playerWaitTime = currentTime + BJL_Gameconfig.Instance.CountingTime[2] + BJL_Gameconfig.Instance.CountingTime[3];
                            ShowReminder("对局进行中，请稍后", playerWaitTime);
                        }
                        else
                        {
                            tips.SetActive(false);
                        }
                        break;
                    case GameState.GS_Settle:
                        timer = 0;
                        timer2 = 0;
                        if (!userHasBet)
                        {
                            int playerWaitTime = currentTime + BJL_Gameconfig.Instance.CountingTime[4];
                            ShowReminder("对局进行中，请稍后", playerWaitTime);
                        }
                        else
                        {
                            tips.SetActive(false);
                        }
                        break;
                    default:
                        tips.SetActive(false);
                        break;
                }
            }
        }

        void ShowReminder(string context, int fulltime, int currentTime = -1)
        {
            this.context = context;

            // Two seconds come off the full time because the server keeps them for processing. For
            // example, 15 becomes 13.
            fullTime = fulltime - 2;          //倒计时-2剩余，服务端多2 s 的处理的时间。客户端不准确

            this.currentTime = currentTime;
            //如果显示当前状态倒计时
            if (currentTime != -1)
            {
                text.text = string.Format("{0}:{1}", context, currentTime);
                // fillAmount is taken relative to the shortened full time. A currentTime above it
                // gives a value over 1, and Image clamps that.
                line.fillAmount = (float)currentTime / fullTime;
                calculateTimer = currentTime;
            }
            else
            {
                text.text = string.Format("{0}:{1}", context, fullTime);
                line.fillAmount = 1.0f;
                // Without a current time, the seconds countdown starts from the full time minus 2,
                // the same as the text shows.
                calculateTimer = fulltime - 2;
            }
            tips.SetActive(true);
        }

        private void Update()
        {
            if (this.gameObject.activeSelf)
            {
                timer += Time.deltaTime;
                timer2 += Time.deltaTime;
                if (currentTime != -1)
                {
                    // timer2 runs continuously, so the bar empties smoothly between the
                    // once-per-second text updates.
                    line.fillAmount = (currentTime - timer2) / fullTime;
                }
                else
                {
                    line.fillAmount = (fullTime - timer2) / fullTime;
                }
                // The text changes only once per accumulated second. Leftover fractions are
                // dropped when the timer is reset.
                if (timer >= 1.0f)
                {
                    timer = 0.0f;
                    text.text = string.Format("{0}:{1}", context, --calculateTimer);

                    //提示下注时间要没的声音
                    if (calculateTimer <= 3 && calculateTimer >= 0 && BJL_Gameconfig.Instance.Gamestate == GameState.GS_Bet)
                    {
                        HNBehaviourSingleton<HNAudioManager>.Instance.Play(HNSingleton<ResourceCacheManager>.Instance.GetAudio("timeout"));
                    }
                    else if (BJL_Gameconfig.Instance.Gamestate > GameState.GS_Bet && calculateTimer <= 0)
                    {
                        tips.SetActive(false);
                    }



                    // At -1 an end-of-phase message replaces the count for one tick. It is hidden
                    // at -2.
                    if (calculateTimer < 0 && calculateTimer > -2)
                    {
                        if (BJL_Gameconfig.Instance.Gamestate == GameState.GS_Free)
                        {
                            text.text = "游戏空闲结束，准备下注！";
                        }
                        else if (BJL_Gameconfig.Instance.Gamestate == GameState.GS_Bet)
                        {
                            text.text = "停止下注，准备开牌！";
                        }
                    }
                    else if (calculateTimer <= -2)
                    {
                        tips.SetActive(false);
                        timer2 = 0f;
                    }
                }
            }


            // The A and W keys trigger sample banners. They are active only in the editor.
#if UNITY_EDITOR
            if (Input.GetKeyDown(KeyCode.A))
            {
                ShowReminder("测试数据", 10);
            }
            if (Input.GetKeyDown(KeyCode.W))
            {
                ShowReminder("测试数据", 10, 5);
            }
#endif
        }
    }
}
