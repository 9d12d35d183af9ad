/*
 * Wires the game screen's buttons to their handlers and keeps the automatic ready request going.
 * Awake looks up every button through the shared finder and then attaches click listeners. Most
 * handlers either send a request through FBNetWorkMessageHandler or pass a show or hide call to
 * the FB_GameFacade singleton, and several then hide their own buttons. Update reads
 * FB_GameDataProxy every frame and, while auto-play is on, sends one ready request for each ready
 * phase. The public IsShow methods show or hide the zhuang, prepare and card/tip buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using HundredBeef;
using Tools;
using System;

namespace FourBeef
{
    /// <summary>
    /// 绑定游戏界面的按钮（设置，音乐，退出）
    /// </summary>
    public class FB_ButtonsFunc : MonoBehaviour
    {
        Button Setting;
        Button History;
        /// <summary>
        /// Not under this object: it is the background of the history record window under the
        /// parent's TopUI, and clicking it closes the history panel.
        /// </summary>
        Button CloseHistory;
        Button Rules;
        GameObject SettingPanel;

        Button MusicSetting;
        Button Quit;

        Button AutoPlay;
        Button AskZhuang;
        Button NoZhuang;
        Button Prepare;
        Button ShowCard;
        Button ShowTip;
        
        #region 生命周期
        private void Awake()
        {
            // FindButtons must run first, because AddListenr reads every button field it fills.
            FindButtons();
            AddListenr();
        }
        /// <summary>
        /// Latch for the auto-ready request: 0 means not yet sent in the current ready phase and 1
        /// means sent.
        /// </summary>
        int SendTime;
        void Update()
        {
            // 下局自动准备，如果不将此条件添加为真，则自动准备按钮一直按，游戏开始的时候没牌可用
            if(FBTools_SingletonMono<FB_GameDataProxy>.GetInstance.AutoPlay && FBTools_SingletonMono<FB_GameDataProxy>.GetInstance.currentState == GameState.GS_GAME_READY)
            {
                // Without the latch, a request would go out on every frame of the ready state.
                // Example: auto-play is on and the state becomes READY, so one request is sent and
                // later READY frames skip it. The state then moves on, SendTime drops to 0, and
                // the next READY phase sends again.
                if(SendTime == 0)
                {
                    S_C_UserAskReady userAskReady = new S_C_UserAskReady();
                    userAskReady.byStation = FBNetWorkMessageHandler.Instance.MySeatNo;
                    userAskReady.isReady = Convert.ToByte(1);
                    FBNetWorkMessageHandler.Instance.PlayerPrepare(userAskReady);
                    SendTime = 1;
                }
            }

            // This check runs whether or not auto-play is on, and after the send, so a latch just
            // set in a ready frame stays at 1.
            if(FBTools_SingletonMono<FB_GameDataProxy>.GetInstance.currentState != GameState.GS_GAME_READY)
            {
                SendTime = 0;
            }
        }
        #endregion

        /// <summary>
        /// 获得所有的Button
        /// </summary>
        private void FindButtons()
        {
            var findManager = FBTools_SingletonMono<FBTools_FindGameObject>.GetInstance;
            findManager.SetRootUI(transform);
            Setting = findManager.FindComponet<Button>("UpUI/Setting");
            History = findManager.FindComponet<Button>("UpUI/History");
            Rules = findManager.FindComponet<Button>("UpUI/Rules");
            
            MusicSetting = findManager.FindComponet<Button>("UpUI/OptionPanel/MusicSetting");
            Quit = findManager.FindComponet<Button>("UpUI/OptionPanel/Quit");

            AutoPlay = findManager.FindComponet<Button>("FunctionButtons/AutoPlay");
            AskZhuang = findManager.FindComponet<Button>("FunctionButtons/AskZhuang");
            NoZhuang = findManager.FindComponet<Button>("FunctionButtons/NoZhuang");
            Prepare = findManager.FindComponet<Button>("FunctionButtons/Prepare");
            ShowCard = findManager.FindComponet<Button>("FunctionButtons/ShowCard");
            ShowTip = findManager.FindComponet<Button>("FunctionButtons/ShowTip");

            SettingPanel = transform.Find("UpUI/OptionPanel").gameObject;
            // Re-roots the shared finder at the parent so that TopUI can be reached, and leaves
            // the finder rooted there after Awake.
            findManager.SetRootUI(transform.parent);
            CloseHistory = findManager.FindComponet<Button>("TopUI/PopUpWindow/HistoryRecord/BG");
        }

        /// <summary>
        /// 按钮添加回调事件
        /// </summary>
        private void AddListenr()
        {
            Setting.onClick.AddListener(OnSettingClick);
            History.onClick.AddListener(OnHistoryClick);
            CloseHistory.onClick.AddListener(OnCloseHistoryClick);
            Rules.onClick.AddListener(OnRulesClick);

            MusicSetting.onClick.AddListener(OnMusicSettingClick);
            Quit.onClick.AddListener(OnQuitClick);

            AutoPlay.onClick.AddListener(OnAutoPlayClick);
            AskZhuang.onClick.AddListener(OnAskZhuangClick);
            NoZhuang.onClick.AddListener(OnNoZhuangClick);
            Prepare.onClick.AddListener(OnPrepareClick);
            ShowCard.onClick.AddListener(OnShowCardClick);
            ShowTip.onClick.AddListener(OnShowTipClick);
        }

        #region 回调函数
        /// <summary>
        /// 设置按钮事件
        /// </summary>
        void OnSettingClick()
        {
            if (SettingPanel.activeSelf)
                SettingPanel.SetActive(false);
            else
            {
                SettingPanel.SetActive(true);
            }
        }

        /// <summary>
        /// 历史战绩按钮事件
        /// </summary>
        void OnHistoryClick()
        {
            FBTools_SingletonMono<FB_GameFacade>.GetInstance.IsShowHistoryPanel(true);
        }

        void OnCloseHistoryClick()
        {
            FBTools_SingletonMono<FB_GameFacade>.GetInstance.IsShowHistoryPanel(false);
        }

        /// <summary>
        /// 游戏规则按钮事件
        /// </summary>
        void OnRulesClick()
        {
            // Toggles the rules panel by asking the facade whether it is active and requesting the
            // opposite.
            if(FBTools_SingletonMono<FB_GameFacade>.GetInstance.IsRulesActive())
            {
                FBTools_SingletonMono<FB_GameFacade>.GetInstance.IsShowRulesPanel(false);

            }
            else
            {
                FBTools_SingletonMono<FB_GameFacade>.GetInstance.IsShowRulesPanel(true);
            }
        }

        /// <summary>
        /// 音乐设置按钮事件
        /// </summary>
        void OnMusicSettingClick()
        {
            UISoundSetting.Instance.ShowSoundSettingPanel();
            SettingPanel.SetActive(false);
        }
        /// <summary>
        /// 退出按钮事件
        /// </summary>
        void OnQuitClick()
        {
            // Passes DestroyThisGame as the callback for the room's quit call, together with the
            // InRoom run state. The callback only hides the option panel.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, BLMGameRunState.InRoom);
        }
        void DestroyThisGame()
        {
            SettingPanel.SetActive(false);
        }

        /// <summary>
        /// 自动游戏按钮事件
        /// </summary>
        void OnAutoPlayClick()
        {
            // The tint is chosen from the value before the toggle. Turning auto-play on sets the
            // (19, 255, 59) tint, and turning it off restores white. Update reads the flipped flag
            // below to start auto-ready.
            if (FBTools_SingletonMono<FB_GameDataProxy>.GetInstance.AutoPlay)
                AutoPlay.gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255); 
            else
                AutoPlay.gameObject.GetComponent<Image>().color = new Color32(19, 255, 59, 255); 
            FBTools_SingletonMono<FB_GameDataProxy>.GetInstance.AutoPlay = !FBTools_SingletonMono<FB_GameDataProxy>.GetInstance.AutoPlay;
        }

        /// <summary>
        /// 要求坐庄按钮事件
        /// </summary>
        void OnAskZhuangClick()
        {
            // Sends the zhuang request for index 0 from FB_UserDataProxy, then hides both zhuang
            // buttons so the prompt cannot be answered twice.
            S_C_UserAskZhuangs userzhuang = new S_C_UserAskZhuangs();
            userzhuang.byStation = FBTools_SingletonMono<FB_UserDataProxy>.GetInstance.GetServerNo(0);
            FBNetWorkMessageHandler.Instance.PlayerAskZhuang(userzhuang);
            IsShowTwoZhuangBtn(false);
        }

        /// <summary>
        /// 不要求坐庄按钮事件
        /// </summary>
        void OnNoZhuangClick()
        {
            // Declining sends nothing to the server.
            IsShowTwoZhuangBtn(false);
        }

        /// <summary>
        /// 准备按钮事件
        /// </summary>
        void OnPrepareClick()
        {
            // Does by hand what Update does for auto-ready: sends isReady 1, hides Prepare and
            // shows the prepare text for index 0.
            S_C_UserAskReady userAskReady = new S_C_UserAskReady();
            userAskReady.byStation = FBTools_SingletonMono<FB_UserDataProxy>.GetInstance.GetServerNo(0);
            userAskReady.isReady = Convert.ToByte(1);
            FBNetWorkMessageHandler.Instance.PlayerPrepare(userAskReady);
            IsShowPrepareButton(false);
            FBTools_SingletonMono<FB_GameFacade>.GetInstance.IsShowPrepareText(true, 0);
        }

        /// <summary>
        /// 点击出牌的时候触发的事件
        /// </summary>
        void OnShowCardClick()
        {
            // The server request goes out first, then the local view shows the cards and the
            // complete image at index 0.
            S_C_UserTanPai userTanPai = new S_C_UserTanPai();
            userTanPai.byStation = FBTools_SingletonMono<FB_UserDataProxy>.GetInstance.GetServerNo(0);
            FBNetWorkMessageHandler.Instance.PlayerTanPai(userTanPai);
            FBTools_SingletonMono<FB_GameFacade>.GetInstance.ShowCard();
            FBTools_SingletonMono<FB_GameFacade>.GetInstance.ShowCompleteImage(0, true);
            IsShowCardAndTipBtn(false);
        }


        /// <summary>
        /// 提示按钮事件
        /// </summary>
        void OnShowTipClick()
        {
            // Only the Tip button is hidden, so Show Card stays available after a hint.
            int[] bullnum = FBTools_SingletonMono<FB_UserDataProxy>.GetInstance.GetUserNiuNum();
            int[] cardindex = FBTools_SingletonMono<FB_UserDataProxy>.GetInstance.GetCardIndex();
            FBTools_SingletonMono<FB_GameFacade>.GetInstance.ShowCardsNiu(bullnum, cardindex, false);
            ShowTip.gameObject.SetActive(false);
        }
        #endregion

        #region 按钮显示控制
        /// <summary>
        /// Show Card and Tip always change together; calling this with no argument hides both.
        /// </summary>
        public void IsShowCardAndTipBtn(bool isshow = false)
        {
            ShowCard.gameObject.SetActive(isshow);
            ShowTip.gameObject.SetActive(isshow);
        }

        /// <summary>
        /// Calling this with no argument hides both zhuang buttons.
        /// </summary>
        public void IsShowTwoZhuangBtn(bool isShow = false)
        {
            AskZhuang.gameObject.SetActive(isShow);
            NoZhuang.gameObject.SetActive(isShow);
        }

        public void IsShowPrepareButton(bool isShow = false)
        {
            Prepare.gameObject.SetActive(isShow);
        }

        #endregion
    }
}
