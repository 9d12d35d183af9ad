/*
 * Routes game events from the shared EventCenter to the HundredBeef table's UI and to the
 * GameConfig singleton. Awake subscribes one handler per event ID, and OnDestroy unsubscribes the
 * same pairs, so the component only reacts while it exists. Each handler casts the generic event
 * to its concrete type and copies the fields it needs into GameConfig. It then tells the banker
 * list, countdown, user info, bet, card, dice and settlement managers to refresh. The four
 * GameStation handlers load a full table snapshot, including the timer lengths. The later step
 * handlers set iState to fixed codes 21, 22, 23, and 0 or 20, and start countdowns from those
 * stored timers.
 */
using UnityEngine;
using System.Collections;
using EventHandleModel;
using System.Collections.Generic;


namespace HundredBeef
{
    public class HBUIEventController : MonoBehaviour
    {
        private int zhuangID;


        public HBUIEventController()
        {


        }

        void Awake()
        {
            // Subscribing in Awake rather than Start means the handlers are in place before this
            // object's first frame. Unity calls Awake once when the GameObject is active, even if
            // this component starts disabled.
            AddListener();
        }

        void AddListener()
        {
            // Every ID registered here needs a matching RemoveEventListener call in
            // RemoveListener. A missing removal would leave the event center holding a delegate to
            // this destroyed component.
            EventCenter.Instance.AddEventListener(DataEventID.GameStationBase, GameStationBaseFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationOpenCard, GameStationOpenCardFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationShowResult, GameStationShowResultFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.CardPoint, CardPointFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.ChangeNt, ChangeNtFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.AwardInfoEx, AwardInfoExFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.ShangZhuang, ShangZhuangFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.XiaZhu, XiaZhuFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.SuperSet, SuperSetFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.DengDai, DengDaiFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.IsSuperUser, IsSuperUserFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.Result, ResultFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.KaiPai, KaiPaiFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.BeginData, BeginDataFun, false);
            EventCenter.Instance.AddEventListener(DataEventID.BankCheckOutIn, BankCheckOutInFun, false);
        }

        void RemoveListener()
        {
            // Skips all removals when no event center instance is available at teardown, so
            // OnDestroy does not throw.
            if (EventCenter.Instance == null)
            {
                return;
            }

            // Each method group here creates a new delegate, but C# delegates compare equal by
            // target and method. A removal keyed on delegate equality therefore matches the
            // delegate added in AddListener.
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationBaseFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationOpenCard, GameStationOpenCardFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationShowResult, GameStationShowResultFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.CardPoint, CardPointFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.ChangeNt, ChangeNtFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.AwardInfoEx, AwardInfoExFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.ShangZhuang, ShangZhuangFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.XiaZhu, XiaZhuFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.SuperSet, SuperSetFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.DengDai, DengDaiFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.IsSuperUser, IsSuperUserFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.Result, ResultFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.KaiPai, KaiPaiFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.BeginData, BeginDataFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.BankCheckOutIn, BankCheckOutInFun);
        }

        void OnDestroy()
        {

            RemoveListener();
        }

        /// <summary>
        /// Loads a table snapshot: the configuration fields shared by all four GameStation
        /// handlers, the banker queue, the current banker seat, the remaining countdown and the
        /// game state code. It ends with the banker list expanded. Unlike the other three snapshot
        /// handlers, it does not store iZhongZhu or call HideNiuNumberUI.
        /// </summary>
        void GameStationBaseFun(IEvent e)
        {
            TagGameStation_Base_Event ev = e as TagGameStation_Base_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = ev.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = ev.data.bCardShapeBase;
            // Runs after bCardShapeBase is written, so a refresh that reads GameConfig sees this
            // event's value. The same order holds in the other three snapshot handlers.
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = ev.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = ev.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = ev.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = ev.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = ev.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = ev.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = ev.data.i64ChoumaValue;

            // ZhuangList and iNowZhuang are written before SetZhuangName runs, for the same
            // reason.
            Singleton<GameConfig>.GetInstance.ZhuangList = ev.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = ev.data.iNowNtStation;
            var user = GameLogicTable.Instance.GetUserByDeskStation(ev.data.iNowNtStation);

            SingletonMono<HBBankerListUI>.GetInstance.SetZhuangName();
            // The countdown starts from the event's remaining time, not from a full timer length
            // in GameConfig as the later step handlers do.
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(ev.data.iRemaindTime);
            SingletonMono<HBUserInfoMgr>.GetInstance.SetUserInfoData();
            // The state code is copied from the event as sent, while the step handlers below write
            // fixed codes.
            Singleton<GameConfig>.GetInstance.iState = ev.data.byGameStaion;
            Singleton<HBBankerListUIMgr>.GetInstance.SetBankerListUIData(ev.data.idzhuangstation);
            SingletonMono<HBBankerListUI>.GetInstance.ShowList(true);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        /// <summary>
        /// Does the same snapshot as GameStationBaseFun plus the iZhongZhu total. It then collapses
        /// the banker list and calls HideNiuNumberUI. Finally it hands the whole event, not just
        /// its data, to HBBetModeMgr, after every GameConfig field has been written.
        /// </summary>
        void GameStationBetFun(IEvent e)
        {
            TagGameStation_Bet_Event ev = e as TagGameStation_Bet_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = ev.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = ev.data.bCardShapeBase;
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = ev.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = ev.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = ev.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = ev.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = ev.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = ev.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = ev.data.i64ChoumaValue;
            Singleton<GameConfig>.GetInstance.iZhongZhu = ev.data.iZhongZhu;

            Singleton<GameConfig>.GetInstance.ZhuangList = ev.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = ev.data.iNowNtStation;
            SingletonMono<HBBankerListUI>.GetInstance.SetZhuangName();
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(ev.data.iRemaindTime);
            SingletonMono<HBUserInfoMgr>.GetInstance.SetUserInfoData();
            Singleton<GameConfig>.GetInstance.iState = ev.data.byGameStaion;
            Singleton<HBBankerListUIMgr>.GetInstance.SetBankerListUIData(ev.data.idzhuangstation);
            SingletonMono<HBBankerListUI>.GetInstance.ShowList(false);
            SingletonMono<HBNiuNumberUI>.GetInstance.HideNiuNumberUI();
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
            Singleton<HBBetModeMgr>.GetInstance.SetBetModeData(ev);
        }

        /// <summary>
        /// Does the same snapshot again. It finishes with SetPaiModeDataReload, which receives the
        /// event's data, instead of the SetPaiModeData call used by KaiPaiFun.
        /// </summary>
        void GameStationOpenCardFun(IEvent e)
        {
            TagGameStation_OpenCard_Event ev = e as TagGameStation_OpenCard_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = ev.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = ev.data.bCardShapeBase;
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = ev.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = ev.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = ev.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = ev.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = ev.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = ev.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = ev.data.i64ChoumaValue;
            Singleton<GameConfig>.GetInstance.iZhongZhu = ev.data.iZhongZhu;
            Singleton<GameConfig>.GetInstance.ZhuangList = ev.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = ev.data.iNowNtStation;
            SingletonMono<HBBankerListUI>.GetInstance.SetZhuangName();
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(ev.data.iRemaindTime);
            SingletonMono<HBUserInfoMgr>.GetInstance.SetUserInfoData();
            Singleton<GameConfig>.GetInstance.iState = ev.data.byGameStaion;
            Singleton<HBBankerListUIMgr>.GetInstance.SetBankerListUIData(ev.data.idzhuangstation);
            SingletonMono<HBBankerListUI>.GetInstance.ShowList(false);
            SingletonMono<HBNiuNumberUI>.GetInstance.HideNiuNumberUI();
            Singleton<HBPaiModeMgr>.GetInstance.SetPaiModeDataReload(ev.data);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        /// <summary>
        /// Snapshot handler for the result step: it shows the banker list expanded and fills the
        /// settlement panel at once from the event. It passes 0 as the second argument, where the
        /// delayed path in WaitToShowJieSuan passes SelfZongXiaZhu.
        /// </summary>
        void GameStationShowResultFun(IEvent e)
        {
            TagGameStation_ShowResult_Event ev = e as TagGameStation_ShowResult_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = ev.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = ev.data.bCardShapeBase;
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = ev.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = ev.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = ev.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = ev.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = ev.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = ev.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = ev.data.i64ChoumaValue;
            Singleton<GameConfig>.GetInstance.iZhongZhu = ev.data.iZhongZhu;
            Singleton<GameConfig>.GetInstance.ZhuangList = ev.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = ev.data.iNowNtStation;
            SingletonMono<HBBankerListUI>.GetInstance.SetZhuangName();
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(ev.data.iRemaindTime);
            SingletonMono<HBUserInfoMgr>.GetInstance.SetUserInfoData();
            Singleton<GameConfig>.GetInstance.iState = ev.data.byGameStaion;
            Singleton<HBBankerListUIMgr>.GetInstance.SetBankerListUIData(ev.data.idzhuangstation);
            SingletonMono<HBBankerListUI>.GetInstance.ShowList(true);
            Singleton<HBSettleUIMgr>.GetInstance.SetSettleMentUIData(ev.data.iUserFen, 0, ev.data.iUserCurrentMoney, ev.data.iZhuangFen, 0);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
            SingletonMono<HBNiuNumberUI>.GetInstance.HideNiuNumberUI();
        }

        void CardPointFun(IEvent e)
        {
            SEND_CARD_POSITION_Event ev = e as SEND_CARD_POSITION_Event;

            // Reduces the event's integer to a position with % 5, then passes position + 1 to
            // PlayDic, giving 1 to 5 for non-negative input. For example, 7 gives position 2 and
            // PlayDic(3), and 10 gives position 0 and PlayDic(1). In C#, a negative input keeps
            // its sign, so -3 stays -3.
            Singleton<GameConfig>.GetInstance.iSendCardPosition = ev.data % 5;
            SingletonMono<HBDiceMode>.GetInstance.PlayDic(Singleton<GameConfig>.GetInstance.iSendCardPosition + 1);
        }
        void ChangeNtFun(IEvent e)
        {
            CHANGE_NT_Event ev = e as CHANGE_NT_Event;
        }

        void AwardInfoExFun(IEvent e)
        {
            AwardInfo_Event ev = e as AwardInfo_Event;

            var user = GameLogicTable.Instance.GetUserByDeskStation(ev.data.iUser_Id);
        }

        /// <summary>
        /// Refreshes only the banker queue. SetBankerListUIData receives the list directly, so it
        /// does not depend on GameConfig. SetApplayXiaZhuangUIData runs only after ZhuangList has
        /// been stored.
        /// </summary>
        void ShangZhuangFun(IEvent e)
        {
            SHANG_ZHUANG_Event ev = e as SHANG_ZHUANG_Event;
            Singleton<HBBankerListUIMgr>.GetInstance.SetBankerListUIData(ev.data.dzhuangstation);
            Singleton<GameConfig>.GetInstance.ZhuangList = ev.data.dzhuangstation;
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        /// <summary>
        /// Stores the event's max note and iZhongZhu total before the error check, so both are kept
        /// even when the bet is refused.
        /// </summary>
        void XiaZhuFun(IEvent e)
        {
            TagXiaZhu_Event ev = e as TagXiaZhu_Event;
            Singleton<GameConfig>.GetInstance.i64MaxNote = ev.data.iMaxZhu;
            Singleton<GameConfig>.GetInstance.iZhongZhu = ev.data.iZhongZhu;
            // Error code 3 shows a pop-up and skips the bet-mode update. Any other code, including
            // ones not tested here, goes to HBBetModeMgr as a normal bet. The code is read from
            // data_new, while the bet values come from data.
            if (ev.data_new.iError == 3)
            {
                PopMessageView.Instance.ShowPopMessage("当前区域下注已满！请下注其它区域");
            }
            else
            {
                Singleton<HBBetModeMgr>.GetInstance.SetBetModeData(ev.data);
            }

        }

        void SuperSetFun(IEvent e)
        {
            TagSuperSet_Event ev = e as TagSuperSet_Event;
        }
        /// <summary>
        /// Enters the waiting step. It clears isCanShowBetMuch until WaitToShowBetMuch sets it
        /// again and stores the banker queue and current banker. It then picks a state code,
        /// restarts the countdown from the stored free time and hides the settlement panel.
        /// </summary>
        void DengDaiFun(IEvent e)
        {
            DENG_DAI_Event ev = e as DENG_DAI_Event;
            
            Singleton<GameConfig>.GetInstance.isCanShowBetMuch = false;
            Singleton<GameConfig>.GetInstance.ZhuangList = ev.data.dzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = ev.data.iZhuang;
            SingletonMono<HBBankerListUI>.GetInstance.SetZhuangName();
            // State 0 only when iZhuang is -1 and iZhuangBaShu is 0. For example, iZhuang -1 with
            // iZhuangBaShu 2, or iZhuang 3 with 0, both give 20.
            if (ev.data.iZhuangBaShu == 0 && ev.data.iZhuang == -1)
            {
                Singleton<GameConfig>.GetInstance.iState = 0;
            }
            else
            {
                Singleton<GameConfig>.GetInstance.iState = 20;
            }
            // iFreeTime comes from the last GameStation snapshot; before one arrives, it holds
            // whatever GameConfig already had.
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iFreeTime);//等待时间
            SingletonMono<HBSettleUI>.GetInstance.HideSettleMentUI();
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
            Singleton<HBBankerListUIMgr>.GetInstance.SetBankerListUIData(ev.data.dzhuangstation);
            SingletonMono<HBBankerListUI>.GetInstance.ShowList(true);
        }

        void IsSuperUserFun(IEvent e)
        {
            TagSuperUser_Event ev = e as TagSuperUser_Event;
        }
        /// <summary>
        /// Handles the result step. It clears iZhongZhu and the bet money display, triggers
        /// GameResult on the cards, and sets state 23 with a countdown from iJieSuanTime. Last, it
        /// hands the event to a coroutine that delays the settlement panel.
        /// </summary>
        void ResultFun(IEvent e)
        {
            tagResult_Event ev = e as tagResult_Event;

            Singleton<GameConfig>.GetInstance.iZhongZhu = 0;
            SingletonMono<HBBetMoneyUI>.GetInstance.BetMoneyQingKongInfo();
            SingletonMono<HBPaiMode>.GetInstance.GameResult();
            SingletonMono<HBNiuNumberUI>.GetInstance.HideNiuNumberUI();
            Singleton<GameConfig>.GetInstance.iState = 23;
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iJieSuanTime);//等待时间
            SingletonMono<HBBankerListUI>.GetInstance.ShowList(true);
            // Started by name, so Unity finds WaitToShowJieSuan by its string and passes the event
            // as its one argument. Renaming the method without changing this string stops the
            // coroutine from starting. Unity also stops it if this GameObject is deactivated or
            // destroyed during the wait.
            StartCoroutine("WaitToShowJieSuan", ev);
        }
        /// <summary>
        /// Removes card and coin objects at once, then fills the settlement panel after 3 seconds.
        /// SelfZongXiaZhu is read at that later moment, not when the result arrived.
        /// </summary>
        private IEnumerator WaitToShowJieSuan(tagResult_Event eve)
        {
            SingletonMono<HBPaiMode>.GetInstance.DeletPaiList();
            SingletonMono<HBBetMode>.GetInstance.DeletCoinList();
            yield return new WaitForSeconds(3);
            Singleton<HBSettleUIMgr>.GetInstance.SetSettleMentUIData(eve.data.iUserFen, Singleton<GameConfig>.GetInstance.SelfZongXiaZhu, eve.data.iUserCurrentMoney, eve.data.iZhuangFen, 0);
            var audio = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/GameOver");
            HNAudioManager.Instance.Play(audio, false, 0.8f);
        }

        /// <summary>
        /// Opening step: sets state 22 and restarts the countdown from the stored iKaiPaiTime. It
        /// then stops the dice started by CardPointFun and passes the card data to HBPaiModeMgr.
        /// </summary>
        void KaiPaiFun(IEvent e)
        {
            KAI_PAI_Event ev = e as KAI_PAI_Event;
            Singleton<GameConfig>.GetInstance.iState = 22;
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iKaiPaiTime);//等待时间
            SingletonMono<HBDiceMode>.GetInstance.StopDic();
            Singleton<HBPaiModeMgr>.GetInstance.SetPaiModeData(ev.data);
        }

        /// <summary>
        /// Betting step: plays the start sound and stores the banker and the max note. It sets
        /// state 21 with a countdown of the stored iXiaZhuTime, collapses the banker list and plays
        /// the betting music. After 3 seconds it lets isCanShowBetMuch become true.
        /// </summary>
        void BeginDataFun(IEvent e)
        {

            var audio = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/beginGame");
            HNAudioManager.Instance.Play(audio, false, 0.8f);

            BEGIN_DATA_Event ev = e as BEGIN_DATA_Event;

            Singleton<GameConfig>.GetInstance.iNowZhuang = ev.data.iNowNtStation;
            Singleton<GameConfig>.GetInstance.i64MaxNote = ev.data.iMaxZhu;
            // The banker queue comes from iNTlist here, not from the dzhuangstation field the
            // other handlers use.
            Singleton<GameConfig>.GetInstance.ZhuangList = ev.data.iNTlist;
            SingletonMono<HBBankerListUI>.GetInstance.SetZhuangName();
            Singleton<GameConfig>.GetInstance.iState = 21;
            SingletonMono<HBCountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iXiaZhuTime);//等待时间
            Singleton<HBBankerListUIMgr>.GetInstance.SetBankerListUIData(ev.data.iNTlist);
            SingletonMono<HBBankerListUI>.GetInstance.ShowList(false);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();

            var audio2 = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/xiazhubeijing");
            HNAudioManager.Instance.Play(audio2, false, 0.8f);
            // Started by name with 3f as its argument. If DengDaiFun clears the flag before the 3
            // seconds pass, this coroutine still sets it back to true when the wait ends.
            StartCoroutine("WaitToShowBetMuch", 3f);
        }
        private IEnumerator WaitToShowBetMuch(float s)
        {
            yield return new WaitForSeconds(s);
            Singleton<GameConfig>.GetInstance.isCanShowBetMuch = true;
        }
        /// <summary>
        /// Only stores the local user's room and bank amounts; nothing on screen is refreshed here.
        /// </summary>
        void BankCheckOutInFun(IEvent e)
        {
            BankCheckOutIn_Event ev = e as BankCheckOutIn_Event;
            // Events for any other user ID are ignored.
            if (ev.data.dwUserID == GameLogicTable.Instance.myInfo.UserID)
            {
                Singleton<GameConfig>.GetInstance.currentMoneyRoom = ev.data.moneyInRoom;
                Singleton<GameConfig>.GetInstance.currentMoneyBank = ev.data.moneyInBank;
            }
        }

    }

}
