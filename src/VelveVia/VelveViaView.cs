/*
 * Drives the betting screen of a turntable game. Awake binds scene objects by path, then Init
 * reads the player's logo, name, money and VIP status and subscribes handlers that refresh money,
 * pond, rates, history, chips and the player list from game events. Button presses go to the
 * shared VelveViaContent, which holds the bet type and sends bet requests. Update polls the
 * GameConfig singleton's turnTableState and ChangeState flag to switch the bet controls on or off,
 * and counts TimerTotal down for the countdown text. Pond increases are queued and animated by a
 * coroutine, and chip and money-change effects are tweened clones that are then destroyed.
 */
namespace VelveVia
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using Tools;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;
    using CellInteraction;
    using DG.Tweening;
    using System;
    using RoomInterface;


    public class VelveViaView : UIPageBase
    {
    	/// <summary>
    	/// Fetched from VelveViaController in Init. The chip buttons write betType on it, and the
    	/// clear and repeat buttons send their requests through its RequestBet.
    	/// </summary>
    	VelveViaContent _Content;									//大管家

        /// <summary>
        /// Bound in GameObjectBind and handed to VelveViaController.Instance.betInfoBar, so the
        /// controller works on this same instance.
        /// </summary>
        VelveViaBetInfoBar _BetInfoBar;							//用户下注信息面板

    	/// <summary>
    	/// Changed only through bet events: players are added, removed and shown placing chips by
    	/// AddPlayer, RemovePlayer and UpdatBet.
    	/// </summary>
    	private PlayerInfoBar _PlayerInfoBar;					//用户信息面板

        private Button ButtonExit;								//退出房间按钮
    	private Button ButtonHelp;								//画面游戏帮助按钮
    	private Button ButtonRank;								//金鲨排行榜按钮
    	private Button ButtonClear;								//清除下注按钮
    	private Button ButtonRepeat;							//继续下注按钮
        /// <summary>
        /// Index i lines up with BetType.betType{i}, with chips[i] and with
        /// GameConfig.iBetValue[i], so the three arrays must stay the same length and order.
        /// </summary>
        private Button[] ButtonBet;								//支持投注的六个档次按钮
        /// <summary>
        /// The eleven area buttons are only switched interactable or not in this class, and no
        /// click listener is attached to them here.
        /// </summary>
        private Button ButtonBetArea0;							//投注区域0（猴子）
        private Button ButtonBetArea1;							//投注区域1（狮子）
        private Button ButtonBetArea2;							//投注区域2（熊猫）
        private Button ButtonBetArea3;							//投注区域3（兔子）
        private Button ButtonBetArea4;							//投注区域4（老鹰）
        private Button ButtonBetArea5;							//投注区域5（孔雀）
        private Button ButtonBetArea6;							//投注区域6（鸽子）
        private Button ButtonBetArea7;							//投注区域7（燕子）
        private Button ButtonBetArea8;							//投注区域8（银鲨）
        private Button ButtonBetArea9;							//投注区域9（走兽）
        private Button ButtonBetArea10;							//投注区域10（飞禽）
        private Button ButtonLeft;								//历史记录翻页回退按钮
        private Button ButtonRight;								//历史记录翻页前进按钮
    	/// <summary>
    	/// CurrentBetButton is null whenever betting is disabled, because ButtonDisableClick clears
    	/// it and FrontBetButton together.
    	/// </summary>
    	private Button FrontBetButton = null;					//上一次点击的筹码按钮（用于筹码按钮状态切换）
    	private Button CurrentBetButton = null;					//当前点击的筹码按钮（用于按钮状态切换）

    	private Text TextUserName;								//用户昵称
        private Text TextUserMoney;								//用户剩余金额
        private Text TextWinScore;								//用户本局获得的游戏积分
        private Text TextPond;									//当前奖池信息
        private Text TextBetTime;								//倒计时
    	private Text TextAddMoney;					      		//用户在短时间的投注信息
        private Text TextBetTimeTag;							//倒计时备注 
        /// <summary>
        /// Eleven labels, one per bet area, filled by CTVRateResultFuc as the area prefix from
        /// AnimalName followed by the rate.
        /// </summary>
        private Text[] TextRate;								//用户投注倍率
        /// <summary>
        /// The silver label is filled from rate index 8 and the gold label from rate index 11, each
        /// as the value followed by AnimalName[11].
        /// </summary>
        private Text TextSilverFish;
        private Text TextGoldFish; 

        private Scrollbar RecordListScrollBar;					//历史记录滑动条
    	private Image ImageUserLogo;							//玩家logo
    	private Image ImageUserCrown;							//玩家皇冠

    	private GameObject RecordListItem;						//投注区投注事件栏
        private GameObject Start;								//开始下注面板
        /// <summary>
        /// Ten slots, Item0 to Item9, matching the ten entries CTVHistoryResultFuc reads from each
        /// history event.
        /// </summary>
        private GameObject[] History;							//开奖记录办
        /// <summary>
        /// Templates that are cloned for flying chips. Their labels are kept equal to the chip
        /// button labels by CTVBetValueChangeResultFuc.
        /// </summary>
        public GameObject[] chips;								//筹码
    	
        private Transform RecordListRoot;						//投注区投注事件信息根节点
    	/// <summary>
    	/// Parents for flying chip clones, one per bet area. A clear event destroys every child
    	/// under all eleven.
    	/// </summary>
    	public Transform[] ChipList;    								//十一个投注区筹码列表

    	/// <summary>
    	/// 用户积分数-上一次变量
    	/// </summary>
    	private long frontMoneyNum = 0;

        /// <summary>
        /// 记录条数
        /// </summary>
        private float RecordMount;
        /// <summary>
        /// 当前记录
        /// </summary>
        private float CurrentReocrd = 8f;

        /// <summary>
        /// Collects Time.deltaTime between countdown ticks. The three state branches in Update
        /// share it and reset it to 0 on each tick.
        /// </summary>
        private float currTimer = 0;                                    //当前倒计时
        private float delayTime = 1f;                                     //间隔时间    

        /// <summary>
        /// Entries 0 to 10 are the prefixes for the eleven area rate labels. Entry 11 is the suffix
        /// used on the silver and gold labels.
        /// </summary>
        private string[] AnimalName = new string[] { 
                                                    "猴子X","狮子X","熊猫X",
                                                    "兔子X","老鹰X","孔雀X",
                                                    "鸽子X","燕子X","银鲨X",
                                                    "走兽X","飞禽X","倍"
                                                   };						//投注区标签

    	/// <summary>
    	/// Pond changes are added here by CTVUpdatePondResultFuc, which starts the queue only when
    	/// it is not already running.
    	/// </summary>
    	private AddScoreTaskQuene addScore = new AddScoreTaskQuene();		//奖池飞分缓冲队列



        /// <summary>
        /// Binding must come first, because Init writes to the bound logo, name and crown widgets
        /// and registers handlers that use the other bound widgets.
        /// </summary>
        protected override void Awake()
        {
            //绑定组件
            GameObjectBind();
            //初始化
            Init();
        }

        protected override void Init()
        {
            GameLogicTable.Instance.SendGameInfo();
    		GameLogicTable.Instance.ToString();
            //阻止跳转手机锁屏界面
            Screen.sleepTimeout = -1;
            //绑定大管家
            _Content = VelveViaController.Instance.gsContent;
            // Registers this view on the controller next to the content it has just fetched.
            VelveViaController.Instance.sharkView = this;

            //玩家Logo
            ImageUserLogo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId((int)GameLogicTable.Instance.myInfo.LogoID);
    		//玩家的积分
            _Content.myInfo.iMoney = GameLogicTable.Instance.myInfo.Money;
            //玩家昵称
            TextUserName.text = GameLogicTable.Instance.myInfo.NickName;

            //VIP判定：是否展示皇冠
            if(GameController.Instance.UserContent.RequestPremission(UserInterface.VipPermission.kSpecialShowName))
            {
                ImageUserCrown.enabled = true;
            }
            else
            {
                ImageUserCrown.enabled = false;
            }
            
            // Every handler added here has a matching removal in RemoveListner, which OnDestroy
            // calls.
            AddListener();
        }


        //绑定游戏节点
        protected override void GameObjectBind()
        {
            // All later lookups are relative to the child named Root, so each path string must
            // match the prefab hierarchy exactly.
            Transform root = this.transform.FindChild("Root");
            

            ButtonExit = this.Bind<Button>(root.FindChild("FrontUI/Top/ButtonExit"));
            ButtonHelp = this.Bind<Button>(root.FindChild("FrontUI/Top/ButtonHelp"));
            ButtonRank = this.Bind<Button>(root.FindChild("FrontUI/Top/ButtonRank"));
            TextPond = this.Bind<Text>(root.FindChild("FrontUI/Top/Pond/TextPond"));
            Start = root.FindChild("FrontUI/Mid/Start").gameObject;

            _PlayerInfoBar = this.Bind<PlayerInfoBar>(root.FindChild("FrontUI/Mid/PlayerRoot"));
            ButtonClear = this.Bind<Button>(root.FindChild("FrontUI/Buttom/ButtonClear"));
            ButtonRepeat = this.Bind<Button>(root.FindChild("FrontUI/Buttom/ButtonRepeat"));

            // Six chip buttons found as ButtonChip0 to ButtonChip5. The per-index handlers in
            // EventBind assume exactly six.
            ButtonBet = new Button[6];
            for (int i = 0; i < ButtonBet.Length; i++)
            {
                ButtonBet[i] = this.Bind<Button>(root.FindChild("FrontUI/Buttom/Chips/ButtonChip" + i));
            }
            
            chips = new GameObject[6];
            for (int i = 0; i < chips.Length; i++)
            {
                chips[i] = root.FindChild("FrontUI/Buttom/ChipItem/Chip" + i).gameObject;
            }
            ImageUserCrown = this.Bind<Image>(root.FindChild("FrontUI/Buttom/UserInfo/ImageCrown"));
            ImageUserLogo = this.Bind<Image>(root.FindChild("FrontUI/Buttom/UserInfo/ImageLogo"));
            TextUserName = this.Bind<Text>(root.FindChild(("FrontUI/Buttom/UserInfo/TextName")));
            TextUserMoney = this.Bind<Text>(root.FindChild(("FrontUI/Buttom/UserInfo/TextMoney")));
            TextWinScore = this.Bind<Text>(root.FindChild("FrontUI/Buttom/WinScore/TextWinScore"));
            TextAddMoney = this.Bind<Text>(root.FindChild(("FrontUI/Buttom/UserInfo/TextAddMoney")));



            // TextArea0 to TextArea10, one label per bet area.
            TextRate = new Text[11];
            for (int i = 0; i < TextRate.Length; i++)
            {
                TextRate[i] = this.Bind<Text>(root.FindChild("MiddleUI/Rate/TextArea" + i));
            }
            History = new GameObject[10];
            for (int i = 0; i < History.Length; i++)
            {
                History[i] = root.FindChild("MiddleUI/RecordList/Mask/Content/Item" + i).gameObject;
            }
            // ChipList0 to ChipList10, one chip parent per bet area, the same count as TextRate.
            ChipList = new Transform[11];
            for (int i = 0; i < ChipList.Length; i++)
            {
                ChipList[i] = this.Bind<Transform>(root.FindChild("MiddleUI/ChipList/ChipList" + i));
            }
            ButtonLeft = this.Bind<Button>(root.FindChild("MiddleUI/ButtonLeft"));
            ButtonRight = this.Bind<Button>(root.FindChild("MiddleUI/ButtonRight"));
            TextBetTime = this.Bind<Text>(root.FindChild(("MiddleUI/BetTime/TextbetTime")));
            TextBetTimeTag = this.Bind<Text>(root.FindChild("MiddleUI/BetTime/TextbetTimeTag"));
            TextSilverFish = this.Bind<Text>(root.FindChild(("MiddleUI/TurnGroup/Animals/ImageAnimalBG25/Text")));
            TextGoldFish = this.Bind<Text>(root.FindChild(("MiddleUI/TurnGroup/Animals/ImageAnimalBG21/Text")));


            // The history list content node. Its parent holds the Scrollbar that the paging
            // buttons drive.
            RecordListRoot = this.Bind<Transform>(root.FindChild("MiddleUI/RecordList/Mask/Content"));
            RecordListScrollBar = this.Bind<Scrollbar>(RecordListRoot.parent.FindChild("Scrollbar"));
            // The first child of the content node is kept as the list item reference.
            RecordListItem = RecordListRoot.GetChild(0).gameObject;
            _BetInfoBar = this.Bind<VelveViaBetInfoBar>(root.FindChild("MiddleUI/BetInfo"));
            // Shares the bound bet info bar with the controller.
            VelveViaController.Instance.betInfoBar = _BetInfoBar;
            ButtonBetArea0 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea0"));
            ButtonBetArea1 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea1"));
            ButtonBetArea2 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea2"));
            ButtonBetArea3 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea3"));
            ButtonBetArea4 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea4"));
            ButtonBetArea5 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea5"));
            ButtonBetArea6 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea6"));
            ButtonBetArea7 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea7"));
            ButtonBetArea8 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea8"));
            ButtonBetArea9 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea9"));
            ButtonBetArea10 = this.Bind<Button>(root.FindChild("MiddleUI/BetArea/ButtonArea10"));
        }


    	/// <summary>
    	/// Wires click handlers for the chips, clear, exit, help, rank, repeat and paging buttons.
    	/// Any change here needs the mirror change in EventRemove.
    	/// </summary>
    	protected override void EventBind()
        {
            ButtonBet[0].onClick.AddListener(ButtonBet0Event);
            ButtonBet[1].onClick.AddListener(ButtonBet1Event);
            ButtonBet[2].onClick.AddListener(ButtonBet2Event);
            ButtonBet[3].onClick.AddListener(ButtonBet3Event);
            ButtonBet[4].onClick.AddListener(ButtonBet4Event);
            ButtonBet[5].onClick.AddListener(ButtonBet5Event);
            ButtonClear.onClick.AddListener(ButtonClearEvent);
            ButtonExit.onClick.AddListener(ButtonExitEvent);
            ButtonHelp.onClick.AddListener(ButtonHelpEvent);
            ButtonRank.onClick.AddListener(ButtonRankEvent);
            ButtonRepeat.onClick.AddListener(ButtonRepeatEvent);
            ButtonLeft.onClick.AddListener(ButtonLeftEvent);
            ButtonRight.onClick.AddListener(ButtonRightEvent);
        }

        protected override void EventRemove()
        {
            ButtonBet[0].onClick.RemoveListener(ButtonBet0Event);
            ButtonBet[1].onClick.RemoveListener(ButtonBet1Event);
            ButtonBet[2].onClick.RemoveListener(ButtonBet2Event);
            ButtonBet[3].onClick.RemoveListener(ButtonBet3Event);
            ButtonBet[4].onClick.RemoveListener(ButtonBet4Event);
            ButtonBet[5].onClick.RemoveListener(ButtonBet5Event);
            ButtonClear.onClick.RemoveListener(ButtonClearEvent);
            ButtonExit.onClick.RemoveListener(ButtonExitEvent);
            ButtonHelp.onClick.RemoveListener(ButtonHelpEvent);
            ButtonRank.onClick.RemoveListener(ButtonRankEvent);
            ButtonRepeat.onClick.RemoveListener(ButtonRepeatEvent);
            ButtonLeft.onClick.RemoveListener(ButtonLeftEvent);
            ButtonRight.onClick.RemoveListener(ButtonRightEvent);
        }


        #region 绑定游戏事件与通知

        /// <summary>
        /// 退出事件
        /// </summary>
        private void ButtonExitEvent()
    	{
            // Opens the game options popup with a null argument.
            PopGameSetting.ShowOptions(null);
    	}
        /// <summary>
        /// 清除投注
        /// </summary>
        private void ButtonClearEvent()
        {
            // Plays the bet sound, then asks the content to send bet request code 12. The content
            // decides what that code means.
            GoldSharkAudioManager.instance.PlayBetAudio();
            _Content.RequestBet(12);
        }
        /// <summary>
        ///继续投注
        /// </summary>
        private void ButtonRepeatEvent()
        {
            // Plays the go-on sound, then sends bet request code 11 through the content.
            GoldSharkAudioManager.instance.PlayGoOnAudio();
            _Content.RequestBet(11);
        }
        /// <summary>
        /// 帮助界面
        /// </summary>
        private void ButtonHelpEvent()
    	{
            // The help panel event carries GameConfig.imultiplying.
            RichBehaver.PushEvent(new SecondaryHelpPanelResult(Tools.HNSingleton<GameConfig>.Instance.imultiplying));
    	}
        /// <summary>
        /// 排行榜
        /// </summary>
        private void ButtonRankEvent()
    	{
            RichBehaver.PushEvent(new SecondaryRankPanelResult());
    	}
        /// <summary>
        ///选择投注类型为投注项000
        /// </summary>
        private void ButtonBet0Event()
        {
            // Sets the chip denomination on the shared content. If a different chip was selected
            // before, its animation is reset and it is kept as FrontBetButton. Then every other
            // chip is reset too. The next four handlers follow the same pattern for their own
            // index.
            _Content.betType = BetType.betType0;
    		if (CurrentBetButton != null && CurrentBetButton != ButtonBet[0])
    		{
    			FrontBetButton = CurrentBetButton;
    			FrontBetButton.GetComponent<ButtonClipAnimation>().ResetState();
    		}
    		CurrentBetButton = ButtonBet[0];

    		ResetOtherButton(ButtonBet[0]);
        }
        /// <summary>
        ///选择投注类型为投注项001
        /// </summary>
        private void ButtonBet1Event()
        {
            // Same selection steps for chip 1.
            _Content.betType = BetType.betType1;
            if (CurrentBetButton != null && CurrentBetButton != ButtonBet[1])
            {
                FrontBetButton = CurrentBetButton;
                FrontBetButton.GetComponent<ButtonClipAnimation>().ResetState();
            }
            CurrentBetButton = ButtonBet[1];

            ResetOtherButton(ButtonBet[1]);
        }
        /// <summary>
        ///选择投注类型为投注项002
        /// </summary>
        private void ButtonBet2Event()
        {
            // Same selection steps for chip 2.
            _Content.betType = BetType.betType2;
    		if (CurrentBetButton != null && CurrentBetButton != ButtonBet[2])
    		{
    			FrontBetButton = CurrentBetButton;
    			FrontBetButton.GetComponent<ButtonClipAnimation>().ResetState();
    		}
    		CurrentBetButton = ButtonBet[2];

    		ResetOtherButton(ButtonBet[2]);
        }

        /// <summary>
        ///选择投注类型为投注项003
        /// </summary>
        private void ButtonBet3Event()
        {
            // Same selection steps for chip 3.
            _Content.betType = BetType.betType3;
    		if (CurrentBetButton != null && CurrentBetButton != ButtonBet[3])
    		{
    			FrontBetButton = CurrentBetButton;
    			FrontBetButton.GetComponent<ButtonClipAnimation>().ResetState();
    		}
    		CurrentBetButton = ButtonBet[3];

    		ResetOtherButton(ButtonBet[3]);
        }

        /// <summary>
        ///选择投注类型为投注项004
        /// </summary>
        private void ButtonBet4Event()
        {
            // Same selection steps for chip 4.
            _Content.betType = BetType.betType4;
    		if (CurrentBetButton != null && CurrentBetButton != ButtonBet[4])
    		{
    			FrontBetButton = CurrentBetButton;
    			FrontBetButton.GetComponent<ButtonClipAnimation>().ResetState();
    		}
    		CurrentBetButton = ButtonBet[4];

    		ResetOtherButton(ButtonBet[4]);
        }

        /// <summary>
        ///选择投注类型为投注项005
        /// </summary>
        private void ButtonBet5Event()
        {
            // Same selection steps for chip 5.
            _Content.betType = BetType.betType5;
    		if (CurrentBetButton != null && CurrentBetButton != ButtonBet[5])
    		{
    			FrontBetButton = CurrentBetButton;
    			FrontBetButton.GetComponent<ButtonClipAnimation>().ResetState();
    		}
    		CurrentBetButton = ButtonBet[5];

    		ResetOtherButton(ButtonBet[5]);
        }

        /// <summary>
        /// 其一个选中别的做动画
        /// </summary>
        /// <param name="button">除去的那个</param>
        private void ResetOtherButton(Button button)
        {
            // Resets the animation of every chip except the one passed in. With null, all six are
            // reset, which ButtonDisableClick relies on.
            for (int i = 0; i < ButtonBet.Length; i++)
            {
                if (button != ButtonBet[i])
                {
                    ButtonBet[i].GetComponent<ButtonClipAnimation>().ResetState();
                }
            }
        }

        /// <summary>
        /// 下一条
        /// </summary>
        private void ButtonRightEvent()
        {
            // With fewer than 9 records, everything fits, so the scrollbar stays at 0. Otherwise
            // the bar moves to (cursor + 1) / RecordMount, capped at 1. For RecordMount 10 and
            // cursor 8, clicks give 0.9 then 1.0 with the cursor at 10. A third click keeps the
            // bar at 1 and leaves the cursor at 10.
            if (RecordMount < 9)
            {
                RecordListScrollBar.value = 0;
                return;
            }
            RecordListScrollBar.value = ((CurrentReocrd + 1) / RecordMount) >= 1 ? 1 : (CurrentReocrd + 1) / RecordMount;
            if (CurrentReocrd + 1 > RecordMount)
                return;
            CurrentReocrd++;
        }
        /// <summary>
        /// 上一条
        /// </summary>
        private void ButtonLeftEvent()
        {
            // Moves the bar to (cursor - 1) / RecordMount. If that would take the cursor below 8,
            // the bar snaps to 0 and the cursor stays put. For RecordMount 10, clicks from cursor
            // 10 give 0.9 (cursor 9), then 0.8 (cursor 8), then 0.
            if(RecordMount<9)
            {
                RecordListScrollBar.value =0;
                return;
            }
            RecordListScrollBar.value = (CurrentReocrd - 1)/RecordMount;
            if (CurrentReocrd - 1 < 8)
            {
                RecordListScrollBar.value = 0;
                return;
            }
            CurrentReocrd--;
        }
        #endregion


        #region 绑定User全局事件

        /// <summary>
        /// Registers thirteen handlers on the event center. The order does not matter, but each one
        /// must be removed in RemoveListner.
        /// </summary>
        public void AddListener()
        {
			//玩家积分通知
			AddListenEvent(GameEventID.Property_MyMoney, PropertyMyMoneyResultFuc);
            //玩家赢得积分通知
            AddListenEvent(GameEventID.Property_MyWinSocre, PropertyMyWinScoreResultFuc);
            //奖池金额通知
            AddListenEvent(GameEventID.Property_Pond, PropertyPondResultFuc);
            //强制退出房间游戏
            AddListenEvent(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            //投注倍率通知
            AddListenEvent(GameEventID.CTV_Rate, CTVRateResultFuc);
            //历史记录通知
            AddListenEvent(GameEventID.CTV_History, CTVHistoryResultFuc);
            // 奖池变化通知
            AddListenEvent(GameEventID.CTV_UpdatePond, CTVUpdatePondResultFuc);
            //投注筹码通知，每个区域下注筹码栏要变化（下注结果）
            AddListenEvent(GameEventID.CTV_BetValueChange, CTVBetValueChangeResultFuc);
            // 筹码变更通知
            AddListenEvent(GameEventID.VTV_Chip, VTVChipResultFuc);
            //增加用户通知
            AddListenEvent(GameEventID.CTV_PlayerJionResult, CTVAddPlayerInfoResultFuc);
            //移除用户通知
            AddListenEvent(GameEventID.CTV_PlayerUpResult, CVRemovePlayerInfoResult);
            //更新用户下注情况通知
            AddListenEvent(GameEventID.CTV_UpdateBet, CVUpdateUserBet);
            // 开始下注的通知
            AddListenEvent(GameEventID.CTV_Start, CTVStartResultFuc);

        }
        public void RemoveListner()
        {
            // When the EventCenter singleton instance is null, only a log line is written and no
            // handlers are removed.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
            {
                Debug.Log("EventCenter is null !!!");
                return;
            }
            RemoveListenEvent(GameEventID.Property_MyMoney, PropertyMyMoneyResultFuc);
            //玩家赢得积分通知
            RemoveListenEvent(GameEventID.Property_MyWinSocre, PropertyMyWinScoreResultFuc);
            //奖池金额通知
            RemoveListenEvent(GameEventID.Property_Pond, PropertyPondResultFuc);
            //强制退出房间游戏
            RemoveListenEvent(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            //投注倍率通知
            RemoveListenEvent(GameEventID.CTV_Rate, CTVRateResultFuc);
            //历史记录通知
            RemoveListenEvent(GameEventID.CTV_History, CTVHistoryResultFuc);
            // 奖池变化通知
            RemoveListenEvent(GameEventID.CTV_UpdatePond, CTVUpdatePondResultFuc);
            //投注筹码通知，每个区域下注筹码栏要变化（下注结果）
            RemoveListenEvent(GameEventID.CTV_BetValueChange, CTVBetValueChangeResultFuc);
            // 筹码变更通知
            RemoveListenEvent(GameEventID.VTV_Chip, VTVChipResultFuc);
            //增加用户通知
            RemoveListenEvent(GameEventID.CTV_PlayerJionResult, CTVAddPlayerInfoResultFuc);
            //移除用户通知
            RemoveListenEvent(GameEventID.CTV_PlayerUpResult, CVRemovePlayerInfoResult);
            //更新用户下注情况通知
            RemoveListenEvent(GameEventID.CTV_UpdateBet, CVUpdateUserBet);
            // 开始下注的通知
            RemoveListenEvent(GameEventID.CTV_Start, CTVStartResultFuc);

        }
        /// <summary>
        /// Shows the new money, then compares it with the last baseline. A gain spawns a green plus
        /// popup and a loss a red popup, and no change spawns nothing. For example, a baseline of
        /// 1000 and data of 1500 shows a plus popup for 500.
        /// </summary>
        private void PropertyMyMoneyResultFuc(EventHandleModel.IEvent evt)
        {
            PropertyMyMoneyResult result = evt as PropertyMyMoneyResult;
			TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(result.data);
			long dataFront = 0;
			dataFront = result.data - frontMoneyNum;
			if(frontMoneyNum!=0)
			{
				if(dataFront>0)
				{
					// The TextAddMoney object is used as a template. It is cloned under the same
					// parent, at its position and unit scale, and the clone is then activated.
					GameObject TextTemp = GameObject.Instantiate(TextAddMoney.gameObject);
					TextTemp.transform.parent = TextAddMoney.transform.parent;
					TextTemp.transform.localPosition = TextAddMoney.transform.localPosition;
					TextTemp.transform.localScale = Vector3.one;
					TextTemp.GetComponent<Text>().color = Color.green;
					TextTemp.GetComponent<Text>().text = "+" + UtilsTool.GetMoneyStringByLongWithSymbol(dataFront);
					TextTemp.gameObject.SetActive(true);
					// The clone rises 50 local units over one second and is destroyed when the
					// tween completes, so popups do not pile up.
					TextTemp.transform.DOLocalMoveY(TextAddMoney.transform.localPosition.y + 50, 1f).OnComplete(() =>
                        {
					        TextTemp.transform.localPosition -= new Vector3(0, 50, 0);
					        GameObject.Destroy(TextTemp.gameObject);
                        });
				}
				else if(dataFront<0)
				{
					GameObject TextTemp = GameObject.Instantiate(TextAddMoney.gameObject);
					TextTemp.transform.parent = TextAddMoney.transform.parent;
					TextTemp.transform.localPosition = TextAddMoney.transform.localPosition;
					TextTemp.transform.localScale = Vector3.one;
					TextTemp.GetComponent<Text>().color = Color.red;
					// No plus prefix is added on the loss branch. The text is whatever the
					// formatter returns for the negative delta.
					TextTemp.GetComponent<Text>().text =  UtilsTool.GetMoneyStringByLongWithSymbol(dataFront);
					TextTemp.gameObject.SetActive(true);
					TextTemp.transform.DOLocalMoveY(TextAddMoney.transform.localPosition.y + 50, 1f).OnComplete(() =>
                        {
					        TextTemp.transform.localPosition -= new Vector3(0, 50, 0);
					        GameObject.Destroy(TextTemp.gameObject);
                        });
				}

			}
			// The next baseline is read from the shared content's iMoney, not from the event's
			// value.
			frontMoneyNum = _Content.myInfo.iMoney;
        }

        private void PropertyMyWinScoreResultFuc(EventHandleModel.IEvent evt)
        {
            PropertyMyWinSocreResult result = evt as PropertyMyWinSocreResult;
			// The win score is always shown with a leading plus sign.
			TextWinScore.text = "+" + result.data.ToString();
        }

        private void PropertyPondResultFuc(EventHandleModel.IEvent evt)
        {
            PropertyPondSocreResult result = evt as PropertyPondSocreResult;
			// Writes the pond directly. The animated pond coroutine also writes TextPond, and the
			// last write wins.
			TextPond.text = result.data.ToString();
        }

        /// <summary>
        /// Quits only when the event's game name id matches the current room connection's nameId.
        /// If that comparison throws, the view quits anyway.
        /// </summary>
        private void OnQuitGameEvent(EventHandleModel.IEvent evt)
        {
            NotifyCallGameQuitEvent gameQuitEvt = evt as NotifyCallGameQuitEvent;
            try
            {
                if (gameQuitEvt != null && gameQuitEvt.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(gameQuitEvt.NextState);
                }
            }
            catch (Exception)
            {
                QuitGame(gameQuitEvt.NextState);
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        private void QuitGame(BLMGameRunState state)
        {
            // The room content handles leaving the game and calls DestroyThisGame back, passing
            // along the next run state.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }

        /// <summary>
        /// 销毁自己
        /// </summary>
        private void DestroyThisGame()
        {
            // Tears down the logic table and the controller singleton.
            GameLogicTable.Instance.DestroySelf();
            VelveViaController.DestroyInstance();
        }
        #endregion

        #region 绑定Game全局事件
        /// <summary>
        /// Rates 0 to 10 become area labels, as AnimalName[i] followed by the value. For example, a
        /// rate of 6 at index 0 shows AnimalName[0] then 6. Index 11 becomes the gold label as the
        /// value followed by AnimalName[11].
        /// </summary>
        private void CTVRateResultFuc(EventHandleModel.IEvent evt)
        {
            CTVRateResult result = evt as CTVRateResult;
            for (int i = 0; i < result._data.Length; i++)
            {
                if (i <= 10)
                {
                    TextRate[i].text = AnimalName[i] + result._data[i];
                }
                else if (i == 11)
                {
                    TextGoldFish.text = result._data[i] + AnimalName[i];
                }
                else
                {
                    TextRate[i - 1].text = AnimalName[i] + result._data[i];
                }
            }
            // The silver label reuses the rate at index 8, so it always matches area 8's label.
            TextSilverFish.text = result._data[8] + AnimalName[11];
        }

        /// <summary>
        /// Reads exactly ten entries. An entry of -1 hides that slot. Any other entry is used as an
        /// index into LocalImageManager's animalSmall sprites, and each shown slot adds one to
        /// RecordMount for the paging buttons. The paging cursor is not reset here.
        /// </summary>
        private void CTVHistoryResultFuc(EventHandleModel.IEvent evt)
        {
            CTVHistoryResult result = evt as CTVHistoryResult;
            RecordMount = 0;
             for (int i = 0; i < 10; i++)
             {
                 if(result._data[i] == -1)
                 {
                     History[i].SetActive(false);
                     continue;
                 }
                 History[i].SetActive(true);
                 History[i].transform.FindChild("ImageAnimal").GetComponent<Image>().sprite = LocalImageManager.Instance.animalSmall[result._data[i]];
                 RecordMount++;
             }
        }


        private void CTVUpdatePondResultFuc(EventHandleModel.IEvent evt)
        {
            CTVUpdatePondResult result = evt as CTVUpdatePondResult;
            // Each pond change becomes a task that calls AddScoreFuc with the event's two values.
            addScore.AddTask(AddScoreFuc, result._data1,result._data2);
            if (!addScore.IsRunning)
			{
				addScore.StartTask();
			}
        }

        /// <summary>
        /// Stores the chip denominations in GameConfig, where ReturnChipGo later reads them. Each
        /// value is written to the matching chip button and chip template, so at most six values
        /// are expected.
        /// </summary>
        private void CTVBetValueChangeResultFuc(EventHandleModel.IEvent evt)
        {
            CTVBetValueChangeResult result = evt as CTVBetValueChangeResult;
            
             Tools.HNSingleton<GameConfig>.Instance.iBetValue = result._data;
             for (int i = 0; i < result._data.Length; i++)
             {
                 ButtonBet[i].transform.GetChild(0).GetComponent<Text>().text =UtilsTool.GetMoneyStringByLongWithSymbol(result._data[i]);
                 chips[i].transform.GetChild(0).GetComponent<Text>().text = UtilsTool.GetMoneyStringByLongWithSymbol(result._data[i]);
             }
        }

        private void CTVAddPlayerInfoResultFuc(EventHandleModel.IEvent evt)
        {
            CTVAddPlayerResult result = evt as CTVAddPlayerResult;
            _PlayerInfoBar.AddPlayer(result.data);
        }


        private void CVRemovePlayerInfoResult(EventHandleModel.IEvent evt)
        {
            CTVRemovePlayerResult result = evt as CTVRemovePlayerResult;
            _PlayerInfoBar.RemovePlayer(result.data);
        }
        private void CVUpdateUserBet(EventHandleModel.IEvent evt)
        {
            CTVUpdateUserBetResult result = evt as CTVUpdateUserBetResult;
			
			// Bet types 11 and above are ignored. So are bet values that match no chip
			// denomination. Otherwise the player bar is told the user, the area and the chip
			// index.
			if(result._type>=11)
			{
				return;
			}
            int go = ReturnChipGo(result.betValue);
			if(go==-1)
			{
				return;
			}
            _PlayerInfoBar.UpdatBet(result.userID, result._type, go);
        }

        /// <summary>
        /// Narrows the value to int, then checks it against iBetValue slots 0 to 5 in order. The
        /// first match wins, so a duplicated denomination maps to the lower index, and no match
        /// returns -1. With denominations {100, 500, ...}, a bet of 500 returns 1.
        /// </summary>
        private int ReturnChipGo(long betValue)
        {
            int value = (int) betValue; 

            if(value == HNSingleton<GameConfig>.Instance.iBetValue[0])
            {
                return 0;
            }
            if(value == HNSingleton<GameConfig>.Instance.iBetValue[1])
            {
                return 1;
            }
            if(value == HNSingleton<GameConfig>.Instance.iBetValue[2])
            {
                return 2;
            }
            if(value == HNSingleton<GameConfig>.Instance.iBetValue[3])
            {
                return 3;
            }
            if(value == HNSingleton<GameConfig>.Instance.iBetValue[4])
            {
                return 4;
            }
            if(value == HNSingleton<GameConfig>.Instance.iBetValue[5])
            {
                return 5;
            }
            return -1;
        }

        private void CTVStartResultFuc(EventHandleModel.IEvent evt)
        {
            CTVStartResult result = evt as CTVStartResult;
            // The start panel is shown while the event's flag is true and hidden otherwise.
            Start.SetActive(result._data);
        }

		private void VTVChipResultFuc(EventHandleModel.IEvent evt)
        {
			VTVChipResult result = evt as VTVChipResult;
			// A clear destroys every child of all eleven chip parents. Unity's Destroy only takes
			// effect at the end of the frame, so childCount and GetChild stay valid while the loop
			// runs.
			if(result._clear)
			{
				for(int i=0;i<ChipList.Length;i++)
				{
					for(int j=0;j<ChipList[i].childCount;j++)
					{
						GameObject.Destroy(ChipList[i].GetChild(j).gameObject);
					}
				}
				return;
			}
			
			// The player's own chips start at the world position of the chip button they used.
			// Other players' chips start at the position sent in the event. Parenting first keeps
			// the world position, so the later world-space assignment sets the start point.
			if(result._isSelf)
			{
				GameObject temp = GameObject.Instantiate(chips[result._betType]);
				temp.transform.parent = ChipList[result._area];
                temp.transform.localScale = Vector3.one;
				temp.transform.position = ButtonBet[result._betType].transform.position;
				temp.SetActive(true);
                
                // The clone glides within ±42.5 units of the area centre over 0.5 seconds while
                // shrinking to 0.7. It is destroyed when the move completes, so the chip is only
                // shown in flight.
                temp.transform.DOLocalMove(new UnityEngine.Vector3(UnityEngine.Random.Range(-42.5f, 42.5f), UnityEngine.Random.Range(-42.5f, 42.5f), 0), 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
							GameObject.Destroy(temp);
                });
                temp.transform.DOScale(0.7f, 0.5f);
			}
			else
			{
				GameObject temp = GameObject.Instantiate(chips[result._betType]);
				temp.transform.parent = ChipList[result._area];
                temp.transform.localScale = Vector3.one;
				temp.transform.position = result._pos;
				temp.SetActive(true);
                temp.transform.DOLocalMove(new UnityEngine.Vector3(UnityEngine.Random.Range(-42.5f, 42.5f), UnityEngine.Random.Range(-42.5f, 42.5f), 0), 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
					GameObject.Destroy(temp);
                });
                temp.transform.DOScale(0.7f, 0.5f);
			}
        }
        #endregion

        #region 其他


        /// <summary>
        /// 奖池飞分
        /// </summary>
        /// <param name="pondMoney">当前积分</param>
        /// <param name="fPond">本来积分</param>
        private void AddScoreFuc(long pondMoney, long fPond)
        {
            // Starts one pond animation coroutine for each queued task.
            StartCoroutine( UpdatePondScore(pondMoney,fPond));
        }

        

        /// <summary>
        /// 平滑更新积分
        /// </summary>
        /// <param name="pondMoney">当前积分</param>
        /// <param name="fPond">本来积分</param>
        /// <returns></returns>
        private IEnumerator UpdatePondScore(long pondMoney,long fPond)
        {
            // The step is the difference divided by 150, rounded up when it does not divide
            // evenly. From 1000 to 1301, the difference is 301, so the step is 2 + 1 = 3. Each
            // step waits 0.02 seconds and clamps at the target. The loop also stops once the
            // summed step time passes 3, about 150 steps. Equal values exit at once and leave the
            // text unchanged.
            long pondShow = fPond;
            long perMoney = 0;
            if ((pondMoney - pondShow)%150 ==0)
            {
                perMoney = ((pondMoney - pondShow) / 150);
            }else
            {
                perMoney = ((pondMoney - pondShow) / 150)+1;    
            }
            float time = 0;
            while (time <= 3 && pondShow != pondMoney)
            {
                pondShow += perMoney;
                if (pondShow >pondMoney)
                {
                    pondShow = pondMoney;
                }
                TextPond.text = pondShow.ToString();
                // Time counts step lengths, not real elapsed time, so frame hitches lengthen the
                // animation without cutting it short.
                time += 0.02f;
                yield return new WaitForSeconds(0.02f);
            }
            
        }

        /// <summary>
        /// Maps BetType.betType0 to betType5 to 0 to 5. Any other value, including BetType.NULL,
        /// gives 6.
        /// </summary>
        private int ReturnBetValue(BetType type)
        {
            switch(type)
            {
                case BetType.betType0:
                    return 0;
                case BetType.betType1:
                    return 1;
                case BetType.betType2:
                    return 2;
                case BetType.betType3:
                    return 3;
                case BetType.betType4:
                    return 4;
                case BetType.betType5:
                    return 5;
                default:
                    return 6;
            }
        }

        #endregion


        #region GameSound

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }
        #endregion


        /// <summary>
        /// Unsubscribes the global handlers so the event center no longer calls into this destroyed
        /// view.
        /// </summary>
        void OnDestroy()
        {
            RemoveListner();
        }

	
        /// <summary>
        /// 事件通知启用
        /// </summary>
        private void ButtonEnableClick()
        {
            // Selects chip 0 in the EventSystem and runs its handler, so each betting phase starts
            // with the first denomination chosen. Then it enables all chips, all eleven areas,
            // clear and repeat.
            EventSystem current = EventSystem.current;
            current.SetSelectedGameObject(ButtonBet[0].gameObject);

            ButtonBet0Event();
			ButtonBet[0].interactable = true;
            ButtonBet[1].interactable = true;
            ButtonBet[2].interactable = true;
            ButtonBet[3].interactable = true;
            ButtonBet[4].interactable = true;
            ButtonBet[5].interactable = true;
            ButtonBetArea0.interactable = true;
            ButtonBetArea1.interactable = true;
            ButtonBetArea2.interactable = true;
            ButtonBetArea3.interactable = true;
            ButtonBetArea4.interactable = true;
            ButtonBetArea5.interactable = true;
            ButtonBetArea6.interactable = true;
            ButtonBetArea7.interactable = true;
            ButtonBetArea8.interactable = true;
            ButtonBetArea9.interactable = true;
            ButtonBetArea10.interactable = true;
            ButtonClear.interactable = true;
            ButtonRepeat.interactable = true;
        }
        /// <summary>
        /// 事件通知关闭
        /// </summary>
        private void ButtonDisableClick()
        {
            // Clears the bet type on the controller's content, which is the same object Init
            // stored in _Content. It also drops the EventSystem selection, resets all chip
            // animations and forgets both selected buttons, so the next enable starts fresh.
            VelveViaController.Instance.gsContent.betType = BetType.NULL;
            EventSystem current = EventSystem.current;
            current.SetSelectedGameObject(null);
            ResetOtherButton(null);
            if(CurrentBetButton!=null)
			{
				CurrentBetButton.GetComponent<ButtonClipAnimation>().ResetState();
			}
			CurrentBetButton = null;
			FrontBetButton = null;
            ButtonBet[0].interactable = false;
            ButtonBet[1].interactable = false;
            ButtonBet[2].interactable = false;
            ButtonBet[3].interactable = false;
            ButtonBet[4].interactable = false;
            ButtonBet[5].interactable = false;
            ButtonBetArea0.interactable = false;
            ButtonBetArea1.interactable = false;
            ButtonBetArea2.interactable = false;
            ButtonBetArea3.interactable = false;
            ButtonBetArea4.interactable = false;
            ButtonBetArea5.interactable = false;
            ButtonBetArea6.interactable = false;
            ButtonBetArea7.interactable = false;
            ButtonBetArea8.interactable = false;
            ButtonBetArea9.interactable = false;
            ButtonBetArea10.interactable = false;
            ButtonClear.interactable = false;
            ButtonRepeat.interactable = false;
        }

        /// <summary>
        /// ChangeState false means a new turntable state is waiting. State 1 enables the bet
        /// controls, and states 0, 2, 3 and 4 disable them. The flag is then set, so each switch
        /// runs once. Any other state leaves the flag unset and is checked again every frame.
        /// </summary>
        void Update()
        {
            #region 按钮事件变更

            if (!HNSingleton<GameConfig>.Instance.ChangeState)
            {
                if (HNSingleton<GameConfig>.Instance.turnTableState == 0)
                {
                    ButtonDisableClick();
                    HNSingleton<GameConfig>.Instance.ChangeState = true;
                }else if(HNSingleton<GameConfig>.Instance.turnTableState == 1)
                {
                    ButtonEnableClick();
                    HNSingleton<GameConfig>.Instance.ChangeState = true;
                }else if(HNSingleton<GameConfig>.Instance.turnTableState == 2)
                {
                    ButtonDisableClick();
                    HNSingleton<GameConfig>.Instance.ChangeState = true;
                }else if(HNSingleton<GameConfig>.Instance.turnTableState == 3)
                {
                    ButtonDisableClick();
                    HNSingleton<GameConfig>.Instance.ChangeState = true;
                }
                else if (HNSingleton<GameConfig>.Instance.turnTableState == 4)
                {
                    ButtonDisableClick();
                    HNSingleton<GameConfig>.Instance.ChangeState = true;
                }
            }
            #endregion

            #region 时间变更

            // Runs every frame before the state branches. A negative TimerTotal or state 2 shows 0
            // with the in-progress tag.
            if(HNSingleton<GameConfig>.Instance.TimerTotal<0||HNSingleton<GameConfig>.Instance.turnTableState == 2)
            {
                TextBetTime.text = "0";
                TextBetTimeTag.text = "游戏进行中";
            }

            // During betting, every TimerInterval seconds the total drops by one interval. At 2 or
            // below it is forced to 0, the tag turns to the end-of-betting text and the controls
            // are disabled. With a total of 5 and an interval of 1, the ticks show 4 and 3, then
            // betting closes. The disable call repeats on each later tick while the state stays 1.
            if (HNSingleton<GameConfig>.Instance.turnTableState == 1)
            {
                currTimer += Time.deltaTime;
                if (currTimer > HNSingleton<GameConfig>.Instance.TimerInterval)
                {
                    HNSingleton<GameConfig>.Instance.TimerTotal -= HNSingleton<GameConfig>.Instance.TimerInterval;
                    if (HNSingleton<GameConfig>.Instance.TimerTotal <= 2)
                    {
                        HNSingleton<GameConfig>.Instance.TimerTotal = 0;
                    }
                    if(HNSingleton<GameConfig>.Instance.TimerTotal <= 2)
                    {
                        TextBetTime.text = "0";
                        TextBetTimeTag.text = "结束下注";
                        ButtonDisableClick();
                    }
                    else
                    {
                        TextBetTimeTag.text = "开始下注";
                    }
                    TextBetTime.text = HNSingleton<GameConfig>.Instance.TimerTotal.ToString();
                    currTimer = 0;
                }
            }
            // Before a round, the countdown is clamped at 0 and the about-to-start tag stays up.
            if (HNSingleton<GameConfig>.Instance.turnTableState == 0)
            {
                currTimer += Time.deltaTime;
                if (currTimer > HNSingleton<GameConfig>.Instance.TimerInterval)
                {
                    HNSingleton<GameConfig>.Instance.TimerTotal -= HNSingleton<GameConfig>.Instance.TimerInterval;
                    if (HNSingleton<GameConfig>.Instance.TimerTotal <= 0)
                    {
                        HNSingleton<GameConfig>.Instance.TimerTotal = 0;
                    }
                    
                    TextBetTime.text = HNSingleton<GameConfig>.Instance.TimerTotal.ToString();
                    TextBetTimeTag.text = "游戏即将开始";
                    if (HNSingleton<GameConfig>.Instance.TimerTotal <= 0)
                    {
                        TextBetTime.text = "0";
                        TextBetTimeTag.text = "游戏即将开始";
                    }
                    currTimer = 0;
                }
            }
            // States 3 and 4 share the settlement countdown. When it reaches 0, the tag switches
            // to the result text.
            if (HNSingleton<GameConfig>.Instance.turnTableState == 4 || HNSingleton<GameConfig>.Instance.turnTableState == 3)
            {
                currTimer += Time.deltaTime;
                if (currTimer > HNSingleton<GameConfig>.Instance.TimerInterval)
                {
                    HNSingleton<GameConfig>.Instance.TimerTotal -= HNSingleton<GameConfig>.Instance.TimerInterval;
                    if (HNSingleton<GameConfig>.Instance.TimerTotal <= 0)
                    {
                        HNSingleton<GameConfig>.Instance.TimerTotal = 0;
                    }

                    TextBetTime.text = HNSingleton<GameConfig>.Instance.TimerTotal.ToString();
                    TextBetTimeTag.text = "游戏正在结算";
                    if (HNSingleton<GameConfig>.Instance.TimerTotal <= 0)
                    {
                        TextBetTime.text = "0";
                        TextBetTimeTag.text = "结算结果";
                    }
                    currTimer = 0;
                }
            }
            #endregion

        }


    }

}
