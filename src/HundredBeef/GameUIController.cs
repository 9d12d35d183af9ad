/*
 * Turns game events into client state and UI. Awake subscribes one handler per DataEventID on
 * EventCenter, and OnDestroy unsubscribes the same set. Each handler copies event data into the
 * shared GameConfig singleton, then pushes it to singleton UI managers, the camera, dice, cards
 * and audio. The four game-station handlers rebuild the whole table from one snapshot.
 * BeginDataFun, KaiPaiFun, ResultFun and DengDaiFun each react to a single step. Several handlers
 * read timers such as iFreeTime, iKaiPaiTime or iXiaZhuTime from GameConfig, and in this class
 * only the game-station handlers store those timers.
 */
using UnityEngine;
using System.Collections;
using Tools;
using EventHandleModel;
using HundredBeef;

namespace HundredBeef
{
    public class GameUIController : SingletonMono<GameUIController>
    {
        /// <summary>
        /// Public arrays of Unity asset types are serialized, so these are filled in the Inspector
        /// rather than in code.
        /// </summary>
        public Sprite[] numberSprites;
        public Sprite[] tesuNuSprites;
        public Sprite[] luziImgs;
        public Sprite[] niuNImgs;
        public AudioClip[] niuMusucs;

        /// <summary>
        /// Subscribing in Awake puts the handlers in place before any Start runs, and OnDestroy
        /// undoes it.
        /// </summary>
        void Awake()
        {
            AddListener();
        }

        /// <summary>
        /// The ID-to-handler pairs here must match RemoveListener exactly. A pair added here but
        /// not there leaves EventCenter holding a delegate to this component after it is destroyed.
        /// </summary>
        void AddListener()
        {
            EventCenter.Instance.AddEventListener(DataEventID.GameStationBase, GameStationBaseFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationOpenCard, GameStationOpenCardFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationShowResult, GameStationShowResultFun);
            EventCenter.Instance.AddEventListener(DataEventID.CardPoint, CardPointFun);
            EventCenter.Instance.AddEventListener(DataEventID.ChangeNt, ChangeNtFun);
            EventCenter.Instance.AddEventListener(DataEventID.AwardInfoEx, AwardInfoExFun);
            EventCenter.Instance.AddEventListener(DataEventID.ShangZhuang, ShangZhuangFun);
            EventCenter.Instance.AddEventListener(DataEventID.XiaZhu, XiaZhuFun);
            EventCenter.Instance.AddEventListener(DataEventID.DengDai, DengDaiFun);
            EventCenter.Instance.AddEventListener(DataEventID.Result, ResultFun);
            EventCenter.Instance.AddEventListener(DataEventID.KaiPai, KaiPaiFun);
            EventCenter.Instance.AddEventListener(DataEventID.BeginData, BeginDataFun);
            EventCenter.Instance.AddEventListener(DataEventID.BankCheckOutIn, BankCheckOutInFun);
        }

        void RemoveListener()
        {
            // Returns early when EventCenter.Instance is null, so the RemoveEventListener calls
            // below cannot throw a NullReferenceException during teardown.
            if (EventCenter.Instance == null) return;

            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationBaseFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationOpenCard, GameStationOpenCardFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationShowResult, GameStationShowResultFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.CardPoint, CardPointFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.ChangeNt, ChangeNtFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.AwardInfoEx, AwardInfoExFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.ShangZhuang, ShangZhuangFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.XiaZhu, XiaZhuFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.DengDai, DengDaiFun);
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
        /// Each handler casts with as, so an event of another type under this ID yields null and
        /// eve.data throws. Here the event must be a TagGameStation_Base_Event. This handler writes
        /// every setting into GameConfig first, then refreshes all panels and moves the camera
        /// along path 1. Unlike the other three station handlers, it stores no iZhongZhu.
        /// </summary>
        void GameStationBaseFun(IEvent e)
        {
            TagGameStation_Base_Event eve = e as TagGameStation_Base_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = eve.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = eve.data.bCardShapeBase;
            // SetCardShapeBase takes no argument and runs only after bMaxBase and bCardShapeBase
            // have been stored from this snapshot.
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = eve.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = eve.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = eve.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = eve.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = eve.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = eve.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = eve.data.i64ChoumaValue;
            Singleton<GameConfig>.GetInstance.ZhuangList = eve.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = eve.data.iNowNtStation;
            

            // The panel updates come after all GameConfig writes, so any of them that reads
            // GameConfig sees this snapshot's values.
            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(eve.data.iRemaindTime);
            Singleton<UserInfoUIMgr>.GetInstance.SetUserInfoData();
            Singleton<StateUIMgr>.GetInstance.SetStateUIData(eve.data.byGameStaion);
            // The second argument is the literal 0 in every station handler. The last two
            // arguments are the snapshot's i64NtWin and iZhuangBaShu.
            Singleton<BankerInfoUIMgr>.GetInstance.SetBankerInfoUIData(eve.data.iNowNtStation, 0, eve.data.i64NtWin, eve.data.iZhuangBaShu);
            Singleton<GamesNumUIMgr>.GetInstance.SetGamesNumUIData(eve.data.iGameCount, eve.data.iGameBeen);
            Singleton<LuziInfoUIMgr>.GetInstance.SetLuziInfoUIData(eve.data.iResultInfo);
            Singleton<BankerListUIMgr>.GetInstance.SetBankerListUIData(eve.data.idzhuangstation);
            SingletonMono<CameraMove_3D>.GetInstance.CameraMoveByPath(1);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        /// <summary>
        /// Same sequence as GameStationBaseFun, except it also stores iZhongZhu and moves the
        /// camera along path 0 instead of 1.
        /// </summary>
        void GameStationBetFun(IEvent e)
        {
            TagGameStation_Bet_Event eve = e as TagGameStation_Bet_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = eve.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = eve.data.bCardShapeBase;
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = eve.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = eve.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = eve.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = eve.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = eve.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = eve.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = eve.data.i64ChoumaValue;
            Singleton<GameConfig>.GetInstance.iZhongZhu = eve.data.iZhongZhu;
            Singleton<GameConfig>.GetInstance.ZhuangList = eve.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = eve.data.iNowNtStation;

            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(eve.data.iRemaindTime);
            Singleton<UserInfoUIMgr>.GetInstance.SetUserInfoData();
            Singleton<StateUIMgr>.GetInstance.SetStateUIData(eve.data.byGameStaion);
            Singleton<BankerInfoUIMgr>.GetInstance.SetBankerInfoUIData(eve.data.iNowNtStation, 0, eve.data.i64NtWin, eve.data.iZhuangBaShu);
            Singleton<GamesNumUIMgr>.GetInstance.SetGamesNumUIData(eve.data.iGameCount, eve.data.iGameBeen);
            Singleton<LuziInfoUIMgr>.GetInstance.SetLuziInfoUIData(eve.data.iResultInfo);
            Singleton<BankerListUIMgr>.GetInstance.SetBankerListUIData(eve.data.idzhuangstation);
            SingletonMono<CameraMove_3D>.GetInstance.CameraMoveByPath(0);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        /// <summary>
        /// Same effect as GameStationBetFun; only the event type it casts to differs.
        /// </summary>
        void GameStationOpenCardFun(IEvent e)
        {
            TagGameStation_OpenCard_Event eve = e as TagGameStation_OpenCard_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = eve.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = eve.data.bCardShapeBase;
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = eve.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = eve.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = eve.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = eve.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = eve.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = eve.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = eve.data.i64ChoumaValue;
            Singleton<GameConfig>.GetInstance.iZhongZhu = eve.data.iZhongZhu;
            Singleton<GameConfig>.GetInstance.ZhuangList = eve.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = eve.data.iNowNtStation;

            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(eve.data.iRemaindTime);
            Singleton<UserInfoUIMgr>.GetInstance.SetUserInfoData();
            Singleton<StateUIMgr>.GetInstance.SetStateUIData(eve.data.byGameStaion);
            Singleton<BankerInfoUIMgr>.GetInstance.SetBankerInfoUIData(eve.data.iNowNtStation, 0, eve.data.i64NtWin, eve.data.iZhuangBaShu);
            Singleton<GamesNumUIMgr>.GetInstance.SetGamesNumUIData(eve.data.iGameCount, eve.data.iGameBeen);
            Singleton<LuziInfoUIMgr>.GetInstance.SetLuziInfoUIData(eve.data.iResultInfo);
            Singleton<BankerListUIMgr>.GetInstance.SetBankerListUIData(eve.data.idzhuangstation);
            SingletonMono<CameraMove_3D>.GetInstance.CameraMoveByPath(0);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        /// <summary>
        /// Like GameStationBetFun, with one extra call to SetSettleMentUIData before the camera
        /// moves.
        /// </summary>
        void GameStationShowResultFun(IEvent e)
        {
            TagGameStation_ShowResult_Event eve = e as TagGameStation_ShowResult_Event;

            Singleton<GameConfig>.GetInstance.bMaxBase = eve.data.bMaxBase;
            Singleton<GameConfig>.GetInstance.bCardShapeBase = eve.data.bCardShapeBase;
            SingletonMono<HBBeishuUI>.GetInstance.SetCardShapeBase();
            Singleton<GameConfig>.GetInstance.iFreeTime = eve.data.iFreeTime;
            Singleton<GameConfig>.GetInstance.iKaiPaiTime = eve.data.iKaiPaiTime;
            Singleton<GameConfig>.GetInstance.iXiaZhuTime = eve.data.iXiaZhuTime;
            Singleton<GameConfig>.GetInstance.i64ShangZhuangLimit = eve.data.i64ShangZhuangLimit;
            Singleton<GameConfig>.GetInstance.i64MaxNote = eve.data.i64MaxNote;
            Singleton<GameConfig>.GetInstance.i64RectNoteMax = eve.data.i64RectNoteMax;
            Singleton<GameConfig>.GetInstance.i64ChoumaValue = eve.data.i64ChoumaValue;
            Singleton<GameConfig>.GetInstance.iZhongZhu = eve.data.iZhongZhu;
            Singleton<GameConfig>.GetInstance.ZhuangList = eve.data.idzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = eve.data.iNowNtStation;

            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(eve.data.iRemaindTime);
            Singleton<UserInfoUIMgr>.GetInstance.SetUserInfoData();
            Singleton<StateUIMgr>.GetInstance.SetStateUIData(eve.data.byGameStaion);
            Singleton<BankerInfoUIMgr>.GetInstance.SetBankerInfoUIData(eve.data.iNowNtStation, 0, eve.data.i64NtWin, eve.data.iZhuangBaShu);
            Singleton<GamesNumUIMgr>.GetInstance.SetGamesNumUIData(eve.data.iGameCount, eve.data.iGameBeen);
            Singleton<LuziInfoUIMgr>.GetInstance.SetLuziInfoUIData(eve.data.iResultInfo);
            Singleton<BankerListUIMgr>.GetInstance.SetBankerListUIData(eve.data.idzhuangstation);
            // Fills the settlement panel with iUserFen and iZhuangFen, passing 0 for the second
            // and fourth arguments.
            Singleton<SettleMentUIMgr>.GetInstance.SetSettleMentUIData(eve.data.iUserFen, 0, eve.data.iZhuangFen, 0);
            SingletonMono<CameraMove_3D>.GetInstance.CameraMoveByPath(0);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        void CardPointFun(IEvent e)
        {
            SEND_CARD_POSITION_Event eve = e as SEND_CARD_POSITION_Event;
            // For non-negative data this stores 0..4 and PlayDic receives that value plus one. For
            // example, data 7 stores 7 % 5 = 2 and calls PlayDic(3). A negative value keeps its
            // sign under C# %, so -2 stores -2 and calls PlayDic(-1).
            Singleton<GameConfig>.GetInstance.iSendCardPosition = eve.data % 5;
            SingletonMono<HBDiceMode>.GetInstance.PlayDic(Singleton<GameConfig>.GetInstance.iSendCardPosition + 1);
        }

        void ChangeNtFun(IEvent e)
        {
            CHANGE_NT_Event eve = e as CHANGE_NT_Event;
            // Shows a fixed note whenever a ChangeNt event arrives.
            SingletonMono<NoteUI>.GetInstance.Note("玩家换庄了");
        }

        void AwardInfoExFun(IEvent e)
        {
            AwardInfo_Event eve = e as AwardInfo_Event;

            // Looks up the player by desk station using iUser_Id. When no player is found, the
            // award note is skipped without any message.
            RoomInterface.RoomPlayer player = GameLogicTable.Instance.GetUserByDeskStation(eve.data.iUser_Id);

            if (player == null) return;

            // The nickname fills {0} and iAwardMoney fills {1}. For example, 5000 is formatted
            // into the text as 5000.
            SingletonMono<NoteUI>.GetInstance.Note(string.Format("{0}中得{1}大奖！", player.NickName, eve.data.iAwardMoney));
        }

        //上庄
        void ShangZhuangFun(IEvent e)
        {
            SHANG_ZHUANG_Event eve = e as SHANG_ZHUANG_Event;
            // The list panel is set from the event first, then GameConfig.ZhuangList.
            // SetApplayXiaZhuangUIData runs last, after both hold the new list.
            Singleton<BankerListUIMgr>.GetInstance.SetBankerListUIData(eve.data.dzhuangstation);
            Singleton<GameConfig>.GetInstance.ZhuangList = eve.data.dzhuangstation;
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
        }

        //下注（改变注码值）
        void XiaZhuFun(IEvent e)
        {
            TagXiaZhu_Event eve = e as TagXiaZhu_Event;
            // iMaxZhu is stored as i64MaxNote and iZhongZhu is stored before the whole data object
            // is forwarded to BetModeMgr.
            Singleton<GameConfig>.GetInstance.i64MaxNote = eve.data.iMaxZhu;
            Singleton<GameConfig>.GetInstance.iZhongZhu = eve.data.iZhongZhu;
            Singleton<BetModeMgr>.GetInstance.SetBetModeData(eve.data);
        }

        void DengDaiFun(IEvent e)
        {
            DENG_DAI_Event eve = e as DENG_DAI_Event;
            // Cleared here; within this class only WaitToShowBetMuch sets it true again, 3 s after
            // BeginDataFun.
            Singleton<GameConfig>.GetInstance.isCanShowBetMuch = false;

            Singleton<GameConfig>.GetInstance.ZhuangList = eve.data.dzhuangstation;
            Singleton<GameConfig>.GetInstance.iNowZhuang = eve.data.iZhuang;
            // Selects state 0 when iZhuangBaShu is 0 and state 20 for any other value, so 3 gives
            // 20.
            if (eve.data.iZhuangBaShu == 0)
                Singleton<StateUIMgr>.GetInstance.SetStateUIData(0);
            else
                Singleton<StateUIMgr>.GetInstance.SetStateUIData(20);
            // The countdown uses iFreeTime stored by the last game-station event, not a value
            // carried by this event.
            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iFreeTime);
            SingletonMono<HBSettleUI>.GetInstance.HideSettleMentUI();
            SingletonMono<BetMode>.GetInstance.DeletCoinList();
            Singleton<BankerInfoUIMgr>.GetInstance.SetBankerInfoUIData(eve.data.iZhuang, 0, eve.data.iNtWin, eve.data.iZhuangBaShu);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();
            Singleton<BankerListUIMgr>.GetInstance.SetBankerListUIData(eve.data.dzhuangstation);
            // Passes false here, while BeginDataFun passes true.
            SingletonMono<DownUIController>.GetInstance.DownUILeftUIOn_OffClicked(false);
        }

        //开奖结果
        void ResultFun(IEvent e)
        {
            tagResult_Event eve = e as tagResult_Event;

            // iZhongZhu is reset to 0 before any result display runs.
            Singleton<GameConfig>.GetInstance.iZhongZhu = 0;

            SingletonMono<BetMoneyUI>.GetInstance.BetMoneyQingKongInfo();

            SingletonMono<HBPaiMode>.GetInstance.GameResult();

            SingletonMono<HBNiuNumberUI>.GetInstance.HideNiuNumberUI();

            SingletonMono<CameraMove_3D>.GetInstance.CameraMoveByPath(1);

            Singleton<StateUIMgr>.GetInstance.SetStateUIData(23);

            // iJieSuanTime is not assigned in this class, so the countdown uses whatever value
            // GameConfig already holds.
            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iJieSuanTime);

            // Started by name, so the string must stay equal to the method name. Unity passes eve
            // as the single argument, and the coroutine ends early if this object is disabled or
            // destroyed before 3 s pass.
            StartCoroutine("WaitToShowJieSuan", eve);


        }

        IEnumerator WaitToShowJieSuan(tagResult_Event eve)
        {
            // A fixed 3 s wait that does not depend on iJieSuanTime.
            yield return new WaitForSeconds(3.0f);

            // SelfZongXiaZhu is read after the delay, not at the moment the result arrived.
            Singleton<SettleMentUIMgr>.GetInstance.SetSettleMentUIData(eve.data.iUserFen, Singleton<GameConfig>.GetInstance.SelfZongXiaZhu, eve.data.iZhuangFen, 0);

            Singleton<LuziInfoUIMgr>.GetInstance.SetLuziInfoUIData(eve.data.iResultInfo);

            // iNowZhuang is read after the delay, so a value stored by another handler during
            // those 3 s is the one shown. The fourth argument is always 0 here.
            Singleton<BankerInfoUIMgr>.GetInstance.SetBankerInfoUIData(Singleton<GameConfig>.GetInstance.iNowZhuang, 0, eve.data.iNtWin, 0);

            // Cards are deleted only after the settlement, result history and banker panels have
            // been filled.
            SingletonMono<HBPaiMode>.GetInstance.DeletPaiList();

            AudioClip Audio = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/GameOver");

            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Audio, false, 0.8f);
        }


        void KaiPaiFun(IEvent e)
        {
            KAI_PAI_Event eve = e as KAI_PAI_Event;

            // Sets state 22 and a countdown from the stored iKaiPaiTime before the card data is
            // handed to PaiModeMgr.
            Singleton<StateUIMgr>.GetInstance.SetStateUIData(22);
            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iKaiPaiTime);
            Singleton<PaiModeMgr>.GetInstance.SetPaiModeData(eve.data);

            // The dice are stopped after the cards have been set.
            SingletonMono<HBDiceMode>.GetInstance.StopDic();

        }


        void BeginDataFun(IEvent e)
        {
            // The start sound plays before the event is cast or read.
            AudioClip begin = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/beginGame");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(begin, false, 0.8f);

            BEGIN_DATA_Event eve = e as BEGIN_DATA_Event;

            Singleton<GameConfig>.GetInstance.iNowZhuang = eve.data.iNowNtStation;
            Singleton<GameConfig>.GetInstance.i64MaxNote = eve.data.iMaxZhu;

            Singleton<StateUIMgr>.GetInstance.SetStateUIData(21);
            Singleton<CountDownUIMgr>.GetInstance.SetCountDownUIData(Singleton<GameConfig>.GetInstance.iXiaZhuTime);

            SingletonMono<CameraMove_3D>.GetInstance.CameraMoveByPath(0);

            // iNTdata needs at least four entries. Elements 0 and 3 are cast to int, while 1 and 2
            // are passed unchanged, matching the argument order of the other SetBankerInfoUIData
            // calls.
            Singleton<BankerInfoUIMgr>.GetInstance.SetBankerInfoUIData((int)eve.data.iNTdata[0], eve.data.iNTdata[1], eve.data.iNTdata[2], (int)eve.data.iNTdata[3]);
            Singleton<BankerListUIMgr>.GetInstance.SetBankerListUIData(eve.data.iNTlist);
            Singleton<GamesNumUIMgr>.GetInstance.SetGamesNumUIData(eve.data.iGameCount, eve.data.iGameBeen);
            Singleton<HBBankerActionUIMgr>.GetInstance.SetApplayXiaZhuangUIData();

            // Passes true here; DengDaiFun passes false.
            SingletonMono<DownUIController>.GetInstance.DownUILeftUIOn_OffClicked(true);

            SingletonMono<BeiShuMode>.GetInstance.StopBeiShuEff();

            AudioClip xiazhu = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/xiazhubeijing");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(xiazhu,  false, 0.8f);

            // Each call starts a new 3 s coroutine. If DengDaiFun clears isCanShowBetMuch within
            // that time, the pending coroutine still sets it to true afterwards.
            StartCoroutine("WaitToShowBetMuch", 3f);
        }

        IEnumerator WaitToShowBetMuch(float s)
        {
            yield return new WaitForSeconds(s);
            Singleton<GameConfig>.GetInstance.isCanShowBetMuch = true;
        }

        //银行取出存入
        void BankCheckOutInFun(IEvent e)
        {
            BankCheckOutIn_Event eve = e as BankCheckOutIn_Event;

            // Balances, the note and panels change only for the local user's bank event.
            if (eve.data.dwUserID == GameLogicTable.Instance.myInfo.UserID)
            {
                // Both balances are stored, then the user info and bank panels receive the same
                // values directly from the event.
                Singleton<GameConfig>.GetInstance.currentMoneyRoom = eve.data.moneyInRoom;
                Singleton<GameConfig>.GetInstance.currentMoneyBank = eve.data.moneyInBank;

                SingletonMono<NoteUI>.GetInstance.Note("操作成功！");

                Singleton<UserInfoUIMgr>.GetInstance.SetUserInfoData(eve.data.moneyInRoom);
                SingletonMono<BankUI>.GetInstance.UpdateBankUI(eve.data.moneyInRoom, eve.data.moneyInBank);
            }
        }
    }
}
