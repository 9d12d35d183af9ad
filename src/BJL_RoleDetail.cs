/*
 * Keeps the local player's panel on the baccarat table in step with server events: it shows the
 * gold balance, moves a chip for every accepted bet, deals the card images, and shows the
 * settlement panel before clearing the table. Awake binds the UI nodes and subscribes seven
 * handlers to the shared EventCenter, and OnDestroy removes the same handlers. The game-state
 * handlers and the result handler overwrite the balance with the server's figure. Between those
 * events, last_gold is lowered locally by this seat's own bets. Settlement schedules
 * HideSettleMentUI, which removes the cards and chips that SendCards and the bet handler placed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Baccarat;
using EventHandleModel;
using Tools;
using RoomInterface;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

public class BJL_RoleDetail : BJL_UIBehaviour {

    /// <summary>
    /// Static handle to the live panel; it is assigned only at the end of Awake and set back to
    /// null in OnDestroy, so it is null before the first Awake and after destruction.
    /// </summary>
    public static BJL_RoleDetail Instance    = null;
    ///////////// UI ///////////////  
    private Text _gold;     
    /// <summary>
    /// The balance last passed to setGold; GameBetBack subtracts this seat's bets from it so the
    /// text changes at once, until the next server balance overwrites it.
    /// </summary>
    private long last_gold  = 0;
    private Button _super_btn;
     
    /// <summary>
    /// Settlement and super panels are found by child name once in Awake and then reused by the
    /// show and hide methods.
    /// </summary>
    private Transform       SettleMentUItf;
    private Transform       SuperUIMenu;
     
    private void Awake ()
    {
        // Transform.Find returns null for a missing child, so reading .gameObject here throws if
        // "DownUI" is absent.
        GameObject rootUI = gameObject.transform.Find("DownUI").gameObject;
        SettleMentUItf = transform.Find("SettleMentUI");
        SuperUIMenu = transform.Find("SuperUI");
        RootUI       = rootUI;
        GameObject go = null;

        // When BindProperty reports no node, the matching field stays null.
        if (BindProperty("Role/Text", out go))
        {
            _gold = go.GetComponent<Text>();
        }
        if (BindProperty("Role/super_btn", out go))
        {
            _super_btn = go.GetComponent<Button>();
            _super_btn.onClick.AddListener(onSuperBtnClick);
        }
        // Subscribing before Instance is set means handlers can already run from this point.
        AddListener();

        Instance = this;
    }  

    /************************************函数定制************************************/

    //设置玩家头像
    private void setRoleIcon(Sprite spr)
    {
        // The icon Image is bound again on every call rather than cached once.
        GameObject go = null;
        BindProperty("Role/role_icon", out go);
        roleIcon = go.GetComponent<Image>();
        roleIcon.sprite = spr;
    }
	private Image       roleIcon;
    private void ShowHeadIcon(RoomPlayer headInf)
    {
        GameObject go=null;
        BindProperty("Role/role_icon",out go);
        roleIcon = go.GetComponent<Image>();  
        roleIcon.sprite = headInf.HeadIcon;
    }

    /// <summary>
    /// Returns the locally tracked balance, including any own-bet deductions made since the last
    /// server balance.
    /// </summary>
    public long haveGold
    {
        get
        {
            return last_gold;
        }
    }
    
    /// <summary>
    /// onSuperBtnClick
    /// </summary>
    private void onSuperBtnClick()
    { 
        // Only a super user can open the panel; for anyone else the click does nothing.
        if (GameConfig.Instance.IsSuperUser) {
            GameObject SuperView = gameObject.transform.Find("SuperUI").gameObject;
            if (SuperView != null)
            {
                SuperView.SetActive(true);
            }
        }
        
    }
    /// <summary>
    /// showSuperBtn
    /// </summary>
    /// <param name="bShow">bShow</param>
    /// <param name="bClickable">bClickable</param>
    public void showSuperBtn(bool bShow, bool bClickable)
    {
        // Unity's bool conversion of an Object is false when the button was never bound or has
        // been destroyed, so the call is then ignored.
        if (_super_btn)
        {
            _super_btn.gameObject.SetActive(bShow);
            _super_btn.interactable = bClickable;
        }
    } 
    
    #region BJL_UIBehaviour

    private void OnDestroy ()
    {
        RemoveListener();

        Instance = null;
    }

    #endregion
    
    #region Event control

    /// <summary>
    /// Start runs after Awake, so _gold is bound; the cached myInfo money is shown before any state
    /// event arrives.
    /// </summary>
    private void Start ()
    {
        //开始游戏初始化
        setGold(GameLogicTable.Instance.myInfo.Money);
    }

    //设置自己玩家金币
    private void setGold(long money)
    {
		last_gold = money;
		_gold.text = UtilsTool.GetMoneyStringByLong(money);
    }
    
    /// <summary>
    /// Each listener here has a matching RemoveEventListener with the same delegate in
    /// RemoveListener; a new event needs both lines, or the handler outlives this object.
    /// </summary>
    private void AddListener ()
    {
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UserNoteData, GameBetBack);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameResult, GameResultFun);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.SendCard, SendCardFun);
    }

    private void RemoveListener()
    {
        // During scene teardown the event center may already be gone, so nothing is removed.
        if (HNBehaviourSingleton<EventCenter>.Instance == null)
        {
            return;
        }
        HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
        HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);
        HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
        HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
        HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UserNoteData, GameBetBack);
        HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameResult, GameResultFun);
        HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.SendCard, SendCardFun);
    }

    #endregion
   
    /// <summary>等待阶段</summary>
    private void GameStationWaitNextFun(IEvent e)
    {
        // The four state handlers share one shape: if the local player's info is not yet known
        // they do nothing, otherwise they show i64MyMoney from the state snapshot.
        GameStationBase_Event Event = e as GameStationBase_Event;
        //获取自己信息
        RoomPlayer _mydata = GameLogicTable.Instance.GetMySelfRoomPlayerInfo();
        if (_mydata == null)
            return;
        setGold(Event.data.i64MyMoney);
    }
    /// <summary>下注阶段</summary>
    private void GameStationBetFun(IEvent e)
    {
        GameStationBet_Event Event = e as GameStationBet_Event;
        //获取自己信息
        RoomPlayer _mydata = GameLogicTable.Instance.GetMySelfRoomPlayerInfo();
        if (_mydata == null)
            return;
        setGold(Event.data.i64MyMoney);
    }
    /// <summary>开牌阶段</summary>
    private void GameStationSendCardFun(IEvent e)
    {
        GameStationSendCard_Event Event = e as GameStationSendCard_Event;
        //获取自己信息
        RoomPlayer _mydata = GameLogicTable.Instance.GetMySelfRoomPlayerInfo();
        if (_mydata == null)
            return;  
        setGold(Event.data.i64MyMoney); 
    }
    /// <summary>显示胜利玩家</summary>
    private void GameStationShowWinFun(IEvent e)
    {
        GameStationShowWin_Event Event = e as GameStationShowWin_Event;
        //获取自己信息
        RoomPlayer _mydata = GameLogicTable.Instance.GetMySelfRoomPlayerInfo();
        if (_mydata == null)
            return;
        setGold(Event.data.i64MyMoney);
    }

    // 我的下注
    private void GameBetBack(IEvent e) {

        UserNoteResult_Event Event = e as UserNoteResult_Event;
        // The area limit is stored before the error checks, so it updates even when the bet was
        // rejected.
        GameConfig.Instance.lAreaMaxZhu = Event.data.i64AreaMaxZhu;

        if (Event.data.i64AreaMaxZhu!=null)
        {
            BetMoneyUI.Intance.BetMoneyquyuNoteInfo(Event.data.i64QuYuZhu);
        }
        if (Event.data.i64UserXiaZhuData!=null)
        {
            BetMoneyUI.Intance.BetMoneySelfNoteInfo(Event.data.i64UserXiaZhuData);
        }
        // The area and own-bet tables above are refreshed before this check, so they change even
        // when the local player's info is missing or the bet failed.
        RoomPlayer info = GameLogicTable.Instance.GetMySelfRoomPlayerInfo();
        if (info == null) return;
        // Error codes 1, 2 and 3 each show their own red pop message and stop, so no chip moves
        // and no gold is deducted.
        if (Event.data_new.error == 1)
        {
            PopMessageView.Instance.ShowPopMessage("该区域已经不可再下注了！", 1f, new Color(255, 0, 0));
            return;
        }
        if (Event.data_new.error == 2)
        {
            PopMessageView.Instance.ShowPopMessage("您已达到最大下注额度！", 1f, new Color(255f, 0, 0));
            return;
        }
        if (Event.data_new.error ==3)  //真实金币不足提示
        {
            PopMessageView.Instance.ShowPopMessage("您的金币不足！", 1f, new Color(255f, 0, 0));
            return;
        }
        // Own bets move the chip with the flag true and lower the balance: last_gold 10000 and a
        // 500 bet show 9500. Other seats' bets only move a chip.
        if (Event.data.byDeskStation == Baccarat.GameLogicTable.Instance.MySeatNo)
        {
            GameObject coin = Baccarat.BJL_CoinManager.getCoinPrefab();
            coin.GetComponent<Baccarat.BJL_CoinManager>().ChangeSprite(Event.data.iChouMaType);
            coin.GetComponent<Baccarat.BJL_CoinManager>().MoveCoinByLocalPosition(Event.data.iArea, coin, Event.data.iChouMaType, true);  
            last_gold -= Event.data.i64Money;
            setGold(last_gold); 

        }
        else
        {
            GameObject coin = Baccarat.BJL_CoinManager.getCoinPrefab();
            coin.GetComponent<Baccarat.BJL_CoinManager>().ChangeSprite(Event.data.iChouMaType);
            coin.GetComponent<Baccarat.BJL_CoinManager>().MoveCoinByLocalPosition(Event.data.iArea, coin, Event.data.iChouMaType, false);
        }
    }

    /// <summary>
    /// Shows the parent's "tips" node for one second and then hides it; it must be started as a
    /// coroutine.
    /// </summary>
    private IEnumerator ShowTips()
    {
        GameObject obj = transform.parent.Find("tips").gameObject;
        obj.SetActive(true);
        yield return new WaitForSeconds(1);
        obj.SetActive(false);
    }
     
    // 显示结算输赢框
    private void GameResultFun(IEvent e) {
        GameResult_Event Event = e as GameResult_Event;
        // The player is looked up by seat number; with no player at that seat an error is logged
        // and the result is ignored.
        RoomPlayer _player = GameLogicTable.Instance.GetUserByDeskStation(GameLogicTable.Instance.MySeatNo);
        if (_player == null)
        {
            Debug.LogError("This position has no player information");
            return;
        } 
        // The server's final balance replaces any local own-bet deductions.
        setGold(Event.data.i64UserMoney);
        if (!SettleMentUItf.gameObject.activeSelf)
        {
            SettleMentUItf.gameObject.SetActive(true);
        }
        SettleMentUI_Mine _SettleUI =  SettleMentUItf.GetComponent<SettleMentUI_Mine>(); 
        if (_SettleUI!=null)
        {
            _SettleUI.GameResultFun(Event.data);
        }
        // Invoke finds the method by its string name, so renaming HideSettleMentUI stops the panel
        // from closing and the table from clearing two seconds later.
        Invoke("HideSettleMentUI", 2f);
        HideSuperUI();
        // Clearing the flag makes ShowSuperUI report the next round as not set.
        GameConfig.Instance.IsSetSuperSuc = false;
    }

    /// <summary>
    /// Besides closing the panel, this clears the cards and chips, so the table resets with it.
    /// </summary>
    public void HideSettleMentUI()
    {
        if (SettleMentUItf.gameObject.activeSelf)
        {
            SettleMentUItf.gameObject.SetActive(false);
        }
        ClearPai();
        ClearBet();
    }

    /// <summary>
    /// The tip text reflects IsSetSuperSuc, which GameResultFun resets at the end of each round.
    /// </summary>
    public void ShowSuperUI()
    {
        if (!SuperUIMenu.gameObject.activeSelf)
        {
            SuperUIMenu.gameObject.SetActive(true);
        }
        SuperUI _SuperUI = SuperUIMenu.transform.GetComponent<SuperUI>();
        if (_SuperUI == null)
        {
            return;
        }
        if (!GameConfig.Instance.IsSetSuperSuc)
        {
            _SuperUI.tishiText.text = "该局未设置";
        }
        else
        {
            _SuperUI.tishiText.text = "该局已设置成功";
        }
    }

    public void HideSuperUI()
    {
        if (SuperUIMenu.gameObject.activeSelf)
        {
            SuperUIMenu.gameObject.SetActive(false);
        }
    }

	// 发牌返回函数
    public void SendCardFun(IEvent e) {
        SendCard_Event Event = e as SendCard_Event;
        // Bet totals are emptied as soon as cards are sent; the cards themselves appear two
        // seconds later.
        BetMoneyUI.Intance.BetMoneyQingKongInfo();
        // The coroutine is started by name, so renaming SendCards breaks dealing without a compile
        // error.
        StartCoroutine("SendCards", Event.data);
    }

    /// <summary>
    /// Six slots are dealt in the order 0, 3, 1, 4, 2, 5, alternating between slots 0–2 and 3–5.
    /// The last argument rises by 0.5 per card, from 0 to 2.5. A zero card value means no card
    /// there and is skipped, while the other cards keep their fixed values.
    /// </summary>
    IEnumerator SendCards(S_C_SendCard data) {
        yield return new WaitForSeconds(2f);
        if (data.byUserCard[0] > 0)
        {
            Poker.GetInstance(data.byUserCard[0], BJL_GamePlay.Instance.pokerPlacePos[0], BJL_GamePlay.Instance.pokerList, 0f);
        }
        if (data.byUserCard[3] > 0)
        {
            Poker.GetInstance(data.byUserCard[3], BJL_GamePlay.Instance.pokerPlacePos[3], BJL_GamePlay.Instance.pokerList, 0.5f);
        }

        if (data.byUserCard[1] > 0)
        {
            Poker.GetInstance(data.byUserCard[1], BJL_GamePlay.Instance.pokerPlacePos[1], BJL_GamePlay.Instance.pokerList, 1f);
        }
        if (data.byUserCard[4] > 0)
        {
            Poker.GetInstance(data.byUserCard[4], BJL_GamePlay.Instance.pokerPlacePos[4], BJL_GamePlay.Instance.pokerList, 1.5f);
        }

        if (data.byUserCard[2] > 0)
        {
            Poker.GetInstance(data.byUserCard[2], BJL_GamePlay.Instance.pokerPlacePos[2], BJL_GamePlay.Instance.pokerList, 2f);
        }
        if (data.byUserCard[5] > 0)
        {
            Poker.GetInstance(data.byUserCard[5], BJL_GamePlay.Instance.pokerPlacePos[5], BJL_GamePlay.Instance.pokerList, 2.5f);
        }
    }

    // 清空牌面
    public void	ClearPai(){
		// Only children whose name contains "Poker" are destroyed; any other child of pokerList
		// stays.
		Transform child=BJL_GamePlay.Instance.pokerList;
        foreach (Transform tf in child) {
            if (tf.name.Contains("Poker")) {
                Destroy(tf.gameObject);
            }
		} 
	}

    // 清空下注
    public void ClearBet() {
        // Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
        // during the loop and every chip at index i is reached.
        if (BJL_GamePlay.Instance.ChipParent.transform.childCount > 0)
        {
            for (int i = 0; i < BJL_GamePlay.Instance.ChipParent.childCount; i++)
            {
                Destroy(BJL_GamePlay.Instance.ChipParent.GetChild(i).gameObject);
            }
        }
    }

    // Update is called once per frame
    private void Update () {
		 
	}
}
