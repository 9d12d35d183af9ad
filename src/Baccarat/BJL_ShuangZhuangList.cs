/*
 * Keeps the banker-apply button and the current-banker notice in step with server events for the
 * baccarat table. Awake binds the button under the UpUI child and subscribes seven EventCenter
 * events; OnDestroy removes the same seven. Every handler except the NoticeXiaZhu one passes the
 * banker queue and banker station to WaitForRankerDataHandle. That method announces a changed
 * banker and tells the sibling BJL_GameDetail whether to show the apply state. The four
 * game-station handlers also copy round timings into the shared GameConfig, and a click sends a
 * request to GameLogicTable once gold is checked against the configured limit.
 */
using UnityEngine;
using Tools;
using EventHandleModel;
using UnityEngine.UI;
using RoomInterface;


namespace Baccarat
{
    public class BJL_ShuangZhuangList : BJL_UIBehaviour
    {

        private GameObject _ShangZhuangList;
        private GameObject _Content;

        private Button _BtnList;
        private Text _Status;

        [HideInInspector]
        public bool couldShangZhuang = true;

        /// <summary>
        /// Last banker station announced. It starts at -1, so the first real station received
        /// triggers the notice.
        /// </summary>
        private int ZhuangZhuID = -1;

        #region PrivateField

        private Transform RankerListDemo;

        #endregion

        #region UnityFun

        private void Awake()
        {
            // The .gameObject call dereferences the Find result, so Awake needs an UpUI child.
            // RootUI must be set before BindProperty because QueryUINodes searches only under it.
            GameObject uinode = gameObject.transform.Find("UpUI").gameObject;
            this.RootUI = uinode;
            GameObject TopNode = null;
            if (BindProperty("BtnList", out TopNode))
            {
                _BtnList = TopNode.GetComponent<Button>();
                _BtnList.onClick.AddListener(onShangZhuangClick);
                // The label is the Text on the button's child named Text, and setBtnText writes to
                // it.
                _Status = TopNode.transform.Find("Text").GetComponent<Text>();
            }

            AddListener();
        }

        private void AddListener()
        {
            EventCenter.Instance.AddEventListener(DataEventID.ApplyZhuangResult, ApplyZhuangResultFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
            EventCenter.Instance.AddEventListener(DataEventID.NoticeXiaZhu, NoticeXiaZhuFun);
            EventCenter.Instance.AddEventListener(DataEventID.GameResult, GameResultFun);
        }

        private void OnDestroy()
        {
            // With no EventCenter.Instance there is nothing to unsubscribe from, so the removals
            // are skipped.
            if(EventCenter.Instance == null)
            {
                return;
            }
            // Each subscription made in AddListener is removed with its matching handler, so a
            // destroyed component no longer receives these events.
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.ApplyZhuangResult, ApplyZhuangResultFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.NoticeXiaZhu, NoticeXiaZhuFun);
            EventCenter.Instance.RemoveEventListener(DataEventID.GameResult, GameResultFun);
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
        #endregion



        #region EventCenterFun

        private void ApplyZhuangResultFun(IEvent e)
        {
            ApplyZhuangResult_Event evt = e as ApplyZhuangResult_Event;
            WaitForRankerDataHandle(evt.data.byZhuangList, evt.data.iNowNtStation);
        }

        /// <summary>
        /// list is the banker queue (seats, 255 after the last) and i the banker's station. A new
        /// banker is shown; the button asks to step down while this player is banker or queued.
        /// </summary>
        private void WaitForRankerDataHandle(byte[] list, int i = -1)
        {
            // Example: ZhuangZhuID is -1 and i arrives as 3, so ZhuangZhuID becomes 3 and seat 3's
            // notice appears; a later event with i = 3 changes nothing. The assignment happens
            // before the call, so the stored station changes even when ShowZhuangzhuInfo finds no
            // player, and that seat is not announced again on later events.
            if (i != ZhuangZhuID)
                ShowZhuangzhuInfo(ZhuangZhuID = i);
            int mine = GameLogicTable.Instance.MySeatNo;
            // Example with MySeatNo 5: banker 2 with queue {4, 5, 255} finds 5 and gives false;
            // banker 5 gives false; banker 2 with queue {4, 255} gives true.
            ShowApplyBtn(i != mine && System.Array.IndexOf(list, (byte)mine) < 0);
        }

        private void onShangZhuangClick()
        {
            // The gold check runs before anything else. A player below iShangZhuangLimitMoney gets
            // the pop message and no request is sent, whatever couldShangZhuang holds.
            if (BJL_RoleDetail.Instance.haveGold < Tools.HNSingleton<GameConfig>.Instance.iShangZhuangLimitMoney)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足");
                return;
            }


            // The sound plays before the request is built, so it plays regardless of the server's
            // answer.
            AudioClip bet = ResourcesLoader.instance.LoadAudio("UpAndDownRanker");
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(bet, false, .8f);

            C_S_ApplyShangZhuang data = new C_S_ApplyShangZhuang();

            // bShangZhuang is 1 when couldShangZhuang is true and 0 otherwise. The field is public
            // and is not changed anywhere in this class.
            if (couldShangZhuang)
                data.bShangZhuang = 1;
            else
                data.bShangZhuang = 0;

            GameLogicTable.Instance.ApplyToRanker(data);
        }

        public void showList(bool Show)
        {
            // Unity's bool conversion treats an unset or destroyed object as false, so this does
            // nothing in that case.
            if (_ShangZhuangList)
                _ShangZhuangList.SetActive(Show);
        }

        public void setBtnText(string title)
        {
            // _Status and _BtnList are bound in Awake from UpUI/BtnList; without that button these
            // throw.
            _Status.text = title;
        }

        public void setBtnEnable(bool bEnable)
        {
            // Toggles only the Button component, so a disabled button stops reacting to clicks
            // while its GameObject stays visible.
            _BtnList.enabled = bEnable;
        }

        private void GameStationWaitNextFun(IEvent e)
        {
            GameStationBase_Event evt = e as GameStationBase_Event;
            // Banker state is refreshed before the timings are stored. iFreeTime, iKaiPaiTime,
            // iShowWinTime and iXiaZhuTime live in the shared GameConfig, so later readers see the
            // values from the most recent station event.
            WaitForRankerDataHandle(evt.data.byZhuangList, evt.data.iNtStation);
            Tools.HNSingleton<GameConfig>.Instance.iFreeTime = evt.data.iFreeTime;
            Tools.HNSingleton<GameConfig>.Instance.iKaiPaiTime = evt.data.iKaiPaiTime;
            Tools.HNSingleton<GameConfig>.Instance.iShowWinTime = evt.data.iShowWinTime;
            Tools.HNSingleton<GameConfig>.Instance.iXiaZhuTime = evt.data.iXiaZhuTime;
        }

        private void GameStationBetFun(IEvent e)
        {
            GameStationBet_Event evt = e as GameStationBet_Event;
            // Same steps as GameStationWaitNextFun, applied to the bet-phase payload.
            WaitForRankerDataHandle(evt.data.byZhuangList, evt.data.iNtStation);
            Tools.HNSingleton<GameConfig>.Instance.iFreeTime = evt.data.iFreeTime;
            Tools.HNSingleton<GameConfig>.Instance.iKaiPaiTime = evt.data.iKaiPaiTime;
            Tools.HNSingleton<GameConfig>.Instance.iShowWinTime = evt.data.iShowWinTime;
            Tools.HNSingleton<GameConfig>.Instance.iXiaZhuTime = evt.data.iXiaZhuTime;
        }

        private void GameStationSendCardFun(IEvent e)
        {
            GameStationSendCard_Event evt = e as GameStationSendCard_Event;
            // Same steps again for the send-card payload; the show-win handler below repeats them
            // for its own payload.
            WaitForRankerDataHandle(evt.data.byZhuangList, evt.data.iNtStation);
            Tools.HNSingleton<GameConfig>.Instance.iFreeTime = evt.data.iFreeTime;
            Tools.HNSingleton<GameConfig>.Instance.iKaiPaiTime = evt.data.iKaiPaiTime;
            Tools.HNSingleton<GameConfig>.Instance.iShowWinTime = evt.data.iShowWinTime;
            Tools.HNSingleton<GameConfig>.Instance.iXiaZhuTime = evt.data.iXiaZhuTime;
        }
        private void GameStationShowWinFun(IEvent e)
        {
            GameStationShowWin_Event evt = e as GameStationShowWin_Event;
            WaitForRankerDataHandle(evt.data.byZhuangList, evt.data.iNtStation);
            Tools.HNSingleton<GameConfig>.Instance.iFreeTime = evt.data.iFreeTime;
            Tools.HNSingleton<GameConfig>.Instance.iKaiPaiTime = evt.data.iKaiPaiTime;
            Tools.HNSingleton<GameConfig>.Instance.iShowWinTime = evt.data.iShowWinTime;
            Tools.HNSingleton<GameConfig>.Instance.iXiaZhuTime = evt.data.iXiaZhuTime;
        }

        private void NoticeXiaZhuFun(IEvent e)
        {
            NoticeXiaZhu_Event evt = e as NoticeXiaZhu_Event;
        }

        private void ShowZhuangzhuInfo(int deskNo)
        {
            // Returns without a notice when GetUserByDeskStation yields no player for the station.
            RoomPlayer user = GameLogicTable.Instance.GetUserByDeskStation(deskNo);
            if (user == null)
                return;
            // The message is the fixed prefix followed by the nickname and user ID, e.g. nickname
            // P1 and ID 1024 give the prefix then "P1,ID:1024".
            string des = "本局庄家是：" + user.NickName + ",ID:" + user.UserID.ToString();
            PopMessageView.Instance.ShowPopMessage(des, 1f);
        }


        private void GameResultFun(IEvent e)
        {
            GameResult_Event evt = e as GameResult_Event;
            // Reads iNowNtStation, the same field ApplyZhuangResult uses, rather than iNtStation.
            WaitForRankerDataHandle(evt.data.byZhuangList, evt.data.iNowNtStation);
        }

        #endregion

        #region ExpandFun

        private void RankerListData()
        {
            // Clears the list by destroying every sibling of the RankerListDemo template under its
            // parent while keeping the template. Destroy is deferred to the end of the frame, so
            // the loop can destroy while it iterates.
            foreach (Transform child in RankerListDemo.parent)
            {
                if (child == RankerListDemo)
                {

                    continue;
                }
                Destroy(child.gameObject);
            }
        }

        private void ShowRankerListUI(string name, string money)
        {
            // Each row is a clone of the template, filled through its name and money children,
            // then placed beside the template.
            GameObject rankerlistDemo = GameObject.Instantiate<GameObject>(RankerListDemo.gameObject);
            rankerlistDemo.transform.Find("name").GetComponent<Text>().text = name;
            rankerlistDemo.transform.Find("money").GetComponent<Text>().text = money;
            rankerlistDemo.transform.parent = RankerListDemo.parent;
            // Setting transform.parent keeps world position, rotation and scale, so z is zeroed
            // and scale reset to one afterwards to fit the row into the list.
            rankerlistDemo.transform.localPosition = new Vector3(rankerlistDemo.transform.localPosition.x, rankerlistDemo.transform.localPosition.y, 0);
            rankerlistDemo.transform.localScale = Vector3.one;
            rankerlistDemo.SetActive(true);

        }

        private void ShowApplyBtn(bool isShowApplyBtn)
        {
            // The decision is passed to the BJL_GameDetail component on the same GameObject.
            BJL_GameDetail gamedetailScript = base.GetComponent<BJL_GameDetail>();
            gamedetailScript.ShowState(isShowApplyBtn);
        }
        #endregion
    }
}
