/*
 * Keeps the round countdown text in the top bar in step with the game phase announced by events.
 * The round-event handlers load Timecount from the matching phase length cached in GameConfig and
 * record the phase through setStep. setStep shows the banker-application list only in the
 * between-rounds phase. Update counts Timecount down once per second, labels it by the current
 * phase and plays a warning sound near the end of betting. Listeners are added in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using EventHandleModel;

namespace Baccarat
{
    public class BJL_GameDetail : BJL_UIBehaviour
    {
        /// <summary>
        /// The current phase chooses the countdown label and whether the banker list is visible.
        /// </summary>
        private BJL_GameStep _Step = BJL_GameStep.kStepUnknow;

        /// <summary>
        /// Seconds left in the current phase; Update counts it down and never takes it below 0.
        /// </summary>
        private int Timecount = 0;

        /// <summary>
        /// Accumulates frame time until a full second has passed.
        /// </summary>
        private float time = 0;

        /// <summary>
        /// This is looked up in Start, so it can be null if BJL_RoleDetail is not on this object
        /// yet; every use checks it first.
        /// </summary>
        private BJL_RoleDetail _roleDetail;

        // Use this for initialization
        void Awake()
        {
            GameObject root = gameObject.transform.Find("UpUI").gameObject;
            RootUI = root;

            GameObject _tick = null;
            if (BindProperty("TimeTick/Text", out _tick))
            {
                _TickText = _tick.GetComponent<Text>();
            }

            // Subscribing in Awake makes the handlers live as soon as the component is added,
            // which happens before BJL_GamePlay.Start asks for game info.
            AddListener();
        }

        Text _TickText;

        void OnDestroy()
        {
            RemoveListener();
        }

        // Use this for initialization
        void Start()
        {
            _roleDetail = gameObject.GetComponent<BJL_RoleDetail>();
        }

        // Update is called once per frame
        void Update()
        {
            // The timer resets to 0 rather than subtracting 1, so any overshoot past a second is
            // dropped and each tick lands on the first frame after a full second.
            time += Time.deltaTime;
            if (time >= 1)//一秒执行一次
            {
                // Timecount stops at 0, but the label is still rewritten each second with 0.
                if (Timecount > 0)
                {
                    Timecount--;
                }
                if (_Step == BJL_GameStep.kWaitXiazhu)
                {
                    _TickText.text = "下注时间剩余:" + Timecount.ToString();
                }
                else if (_Step == BJL_GameStep.kKaipai)
                {
                    _TickText.text = "开牌:" + Timecount.ToString();
                }
                else if (_Step == BJL_GameStep.kJieSuan)
                {
                    _TickText.text = "正在结算:" + Timecount.ToString();
                }
                else if (_Step == BJL_GameStep.kWaitShangzhuang)
                {
                    _TickText.text = "等待上庄:" + Timecount.ToString();
                }
                else if (_Step == BJL_GameStep.kWaitNext)
                {
                    _TickText.text = "游戏即将开始:" + Timecount.ToString();
                }
                else
                {
                    _TickText.text = "游戏等待开始:" + Timecount.ToString();
                }

                // During betting the warning plays on every tick where the count is below 4: at 3,
                // 2, 1, and then each second it stays at 0.
                if (GameConfig.Instance.IsXiaZhuTime && Timecount < 4)
                {
                    //时间小于4秒播放音效
                    AudioClip clip = ResourcesLoader.instance.LoadAudio("music/timeout");
                    HNAudioManager.Instance.Play(clip, false, 0.8f);
                }
                time = 0;
            }
        }

        public void setStep(BJL_GameStep step)
        {
            // Only kWaitNext shows the banker list, and every other phase hides it. A missing
            // BJL_ShuangZhuangList is tolerated.
            _Step = step;

            BJL_ShuangZhuangList list = gameObject.GetComponent<BJL_ShuangZhuangList>();
            if (_Step == BJL_GameStep.kWaitNext)
            {
                if (list != null)
                {
                    list.showList(true);
                }

            }
            else
            {
                if (list != null)
                {
                    list.showList(false);
                }

            }

        }

        /// <summary>
        /// true allows applying and labels the button 上庄; false clears the flag and labels it 下庄.
        /// </summary>
        public void ShowState(bool isApply) {
            BJL_ShuangZhuangList list = this.transform.GetComponent<BJL_ShuangZhuangList>();
            if (isApply)
            {
                list.couldShangZhuang = true;
                list.setBtnText("上庄");
            }
            else
            {
                list.couldShangZhuang = false;
                list.setBtnText("下庄");
            }
        }

        #region add remove eventlistener

        /// <summary>
        /// There are nine subscriptions, each matched in RemoveListener by the same event ID and
        /// method.
        /// </summary>
        void AddListener()
        {
            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBase, new EventHandle(GameStationWaitNextFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBet, new EventHandle(GameStationBetFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationSendCard, new EventHandle(GameStationSendCardFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationShowWin, new EventHandle(GameStationShowWinFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.NoticeXiaZhu, new EventHandle(NoticeXiaZhuFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.SendCard, new EventHandle(SendCardFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.ShowWinAreas, new EventHandle(ShowWinAreasFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameResult, new EventHandle(GameResultFun));

            Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.NoNtStation, new EventHandle(GameStationNoNt));
        }

        void RemoveListener()
        {
            // Returns early when the EventCenter singleton no longer exists, for example when it
            // was destroyed before this component.
            if (Tools.HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.NoticeXiaZhu, NoticeXiaZhuFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.SendCard, SendCardFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.ShowWinAreas, ShowWinAreasFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameResult, GameResultFun);

            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.NoNtStation, GameStationNoNt);
        }

        #endregion

        /// <summary>
        /// With no banker, the label switches to waiting for a banker, and Timecount is left as it
        /// is.
        /// </summary>
        private void GameStationNoNt(IEvent e){
            setStep(BJL_GameStep.kWaitShangzhuang);
        }

        private void GameStationWaitNextFun(IEvent e)
        {
            GameStationBase_Event base_ = e as GameStationBase_Event;
            // The four phase lengths and the banker money limit are cached in GameConfig, so later
            // round events can load Timecount from them.
            GameConfig.Instance.iFreeTime = base_.data.iFreeTime;
            GameConfig.Instance.iKaiPaiTime = base_.data.iKaiPaiTime;
            GameConfig.Instance.iShowWinTime = base_.data.iShowWinTime;
            GameConfig.Instance.iXiaZhuTime = base_.data.iXiaZhuTime;
            // This station turns betting off and moves to kWaitNext without resetting Timecount.
            GameConfig.Instance.IsXiaZhuTime = false;
            GameConfig.Instance.iShangZhuangLimitMoney = base_.data.i64ShangZhuangLimit;
            setStep(BJL_GameStep.kWaitNext);
        }

        private void GameStationBetFun(IEvent e)
        {
            GameStationBet_Event base_ = e as GameStationBet_Event;
            GameConfig.Instance.iFreeTime = base_.data.iFreeTime;
            GameConfig.Instance.iKaiPaiTime = base_.data.iKaiPaiTime;
            GameConfig.Instance.iShowWinTime = base_.data.iShowWinTime;
            GameConfig.Instance.iXiaZhuTime = base_.data.iXiaZhuTime;
            // This station turns betting on and also caches the per-area maximum bet. Timecount is
            // not reset, so the count keeps its previous value until NoticeXiaZhu arrives.
            GameConfig.Instance.IsXiaZhuTime = true;
            GameConfig.Instance.lAreaMaxZhu = base_.data.i64AreaMaxZhu;
            GameConfig.Instance.iShangZhuangLimitMoney = base_.data.i64ShangZhuangLimit;
            setStep(BJL_GameStep.kWaitXiazhu);

        }

        private void GameStationSendCardFun(IEvent e)
        {
            // Unlike the other two station handlers, the send-card and show-win stations only
            // refresh GameConfig and leave _Step and Timecount unchanged.
            GameStationSendCard_Event base_ = e as GameStationSendCard_Event;
            GameConfig.Instance.iFreeTime = base_.data.iFreeTime;
            GameConfig.Instance.iKaiPaiTime = base_.data.iKaiPaiTime;
            GameConfig.Instance.iShowWinTime = base_.data.iShowWinTime;
            GameConfig.Instance.iXiaZhuTime = base_.data.iXiaZhuTime;
            GameConfig.Instance.IsXiaZhuTime = false;
            GameConfig.Instance.lAreaMaxZhu = base_.data.i64AreaMaxZhu;
            GameConfig.Instance.iShangZhuangLimitMoney = base_.data.i64ShangZhuangLimit;
        }

        private void GameStationShowWinFun(IEvent e)
        {
            GameStationShowWin_Event base_ = e as GameStationShowWin_Event;
            GameConfig.Instance.iFreeTime = base_.data.iFreeTime;
            GameConfig.Instance.iKaiPaiTime = base_.data.iKaiPaiTime;
            GameConfig.Instance.iShowWinTime = base_.data.iShowWinTime;
            GameConfig.Instance.iXiaZhuTime = base_.data.iXiaZhuTime;
            GameConfig.Instance.IsXiaZhuTime = false;
            GameConfig.Instance.lAreaMaxZhu = base_.data.i64AreaMaxZhu;
            GameConfig.Instance.iShangZhuangLimitMoney = base_.data.i64ShangZhuangLimit;

        }

        private void NoticeXiaZhuFun(IEvent e)
        {
            NoticeXiaZhu_Event base_ = e as NoticeXiaZhu_Event;
            GameConfig.Instance.lAreaMaxZhu = base_.data.i64AreaMaxZhu;
            // The betting length comes from iXiaZhuTime, cached by an earlier station event; for
            // example, 15 restarts the countdown at 15.
            Timecount = GameConfig.Instance.iXiaZhuTime;
            GameConfig.Instance.IsXiaZhuTime = true;
            if (_roleDetail)
            {

                // The role panel's button is refreshed with the super-user flag and the new
                // betting flag.
                _roleDetail.showSuperBtn(GameConfig.Instance.IsSuperUser, GameConfig.Instance.IsXiaZhuTime);
            }
            setStep(BJL_GameStep.kWaitXiazhu);
        }

        private void SendCardFun(IEvent e)
        {
            SendCard_Event base_ = e as SendCard_Event;
            // Card dealing restarts the countdown at iKaiPaiTime and ends betting.
            Timecount = GameConfig.Instance.iKaiPaiTime;
            GameConfig.Instance.IsXiaZhuTime = false;
            if (_roleDetail)
            {
                _roleDetail.showSuperBtn(GameConfig.Instance.IsSuperUser, GameConfig.Instance.IsXiaZhuTime);
            }
            setStep(BJL_GameStep.kKaipai);
        }

        private void ShowWinAreasFun(IEvent e)
        {
            ShowWinAreas_Event base_ = e as ShowWinAreas_Event;
            Timecount = GameConfig.Instance.iShowWinTime;
            GameConfig.Instance.IsXiaZhuTime = false;
            if (_roleDetail)
            {
                _roleDetail.showSuperBtn(GameConfig.Instance.IsSuperUser, GameConfig.Instance.IsXiaZhuTime);
            }
            // iWinQuYu holds one entry per area, and a value above 0 marks that area as winning.
            ShowArea(base_.data.iWinQuYu);
            //开奖音效
            AudioClip clip = ResourcesLoader.instance.LoadAudio("music/win");
            HNAudioManager.Instance.Play(clip, false, 0.8f);
            // While results are shown, the settling label counts down iShowWinTime seconds.
            _Step = BJL_GameStep.kJieSuan;
            setStep(BJL_GameStep.kJieSuan);
        }

        /// <summary>
        /// Each entry i is paired with xiazhuArea[i]. A winning area always ends up with a newly
        /// added BJL_WinAreaEffect; if it already had one, that component is destroyed and a new
        /// instance is added.
        /// </summary>
        private void ShowArea(int[] areas)
        {
            for (int i = 0; i < areas.Length; i++)
            {
                if (areas[i] > 0)
                {
                    if (IsGetWinEffect(BJL_GamePlay.Instance.xiazhuArea[i]))
                    {
                        BJL_GamePlay.Instance.xiazhuArea[i].gameObject.AddComponent<BJL_WinAreaEffect>();
                    }
                    else
                    {
                        UnityEngine.Object.DestroyObject(BJL_GamePlay.Instance.xiazhuArea[i].GetComponent<BJL_WinAreaEffect>());
                        BJL_GamePlay.Instance.xiazhuArea[i].gameObject.AddComponent<BJL_WinAreaEffect>();
                    }
                }
                else
                {
                    if (!IsGetWinEffect(BJL_GamePlay.Instance.xiazhuArea[i]))
                    {
                        UnityEngine.Object.DestroyObject(BJL_GamePlay.Instance.xiazhuArea[i].GetComponent<BJL_WinAreaEffect>());
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the area has no BJL_WinAreaEffect yet, and false when it already has
        /// one.
        /// </summary>
        private bool IsGetWinEffect(Transform area)
        {
            if (area.GetComponent<BJL_WinAreaEffect>() != null)
            {
                return false;
            }
            return true;
        }

        private void GameResultFun(IEvent e)
        {
            GameResult_Event base_ = e as GameResult_Event;
            // After results, the countdown covers the free time plus 5 seconds under the
            // game-starting label; for example, iFreeTime 10 gives 15.
            Timecount = GameConfig.Instance.iFreeTime + 5;
            GameConfig.Instance.IsXiaZhuTime = false;
            if (_roleDetail)
            {
                _roleDetail.showSuperBtn(GameConfig.Instance.IsSuperUser, GameConfig.Instance.IsXiaZhuTime);
            }
            // The deal-speed flag in GameConfig is cleared ahead of the next round.
            GameConfig.Instance.x_fapaiSpeedflag = 0;
            setStep(BJL_GameStep.kWaitNext);
        }


    }

}
