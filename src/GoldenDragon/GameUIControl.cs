/*
 * Runs the slot game's main screen and keeps the shared GameConfig in step with the server. On
 * wake it marks the game idle (state 1), asks GameLogicTable for the game info and shows the
 * current money. While enabled it listens on the EventCenter for begin, agree and quit events. The
 * agree event carries the table setup: money, pool amounts, bet limits and the base-score list are
 * copied into GameConfig, then the top and bottom panels are refreshed from it. Quitting, from the
 * back button or a hall notice, goes through the room content's QuitPlayGame with DestroyThisGame
 * as its callback.
 */
using RoomInterface;
using ClientPlat;
using EventHandleModel;
using HallEvent;
using Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GoldenDragon
{
    public class GameUIControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; TurnControl, ShowTurnResult and the bottom bar reach SetMoney and the
        /// panels through it.
        /// </summary>
        public static GameUIControl instance;
        public GameObject bankPanel;
        public Text myMoneyText;
        public Text winMoneyText;
        public GameObject setPanel;
        public GameObject superPanel;
        public GameObject superBtn;

        private void Awake()
        {
            instance = this;
            // State 1 is one of the states NoteControl's Update treats as finished, so idle hints
            // show until a spin starts.
            HNSingleton<GameConfig>.Instance.GameState = 1;
            HNSingleton<GameConfig>.Instance.changeState = false;
            GameLogicTable.Instance.SendGameInfo();
            GameLogicTable.Instance.ToString();
            SetMoney();
        }
        public void OnEnable()
        {
            // Listeners are added here and removed in OnDisable, so each enable is paired with one
            // removal.
            AddEventListener();
            
        }

        public void OnDisable()
        {
            RemoveEventListener();
        }

        private void OnDestroy()
        {
            HNSingleton<GameConfig>.Instance.DelMe();
            GameLogicTable.Instance.DestroySelf();
        }
       private void AddEventListener()
       {
         HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_Begin, GameBeginFun);
         HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_agree, GameAgree);
         HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.NotifyCallGameQuit,OnQuitGameEvent);
       }

        private void RemoveEventListener()
        {
            // Removal is skipped when the EventCenter instance is null.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_Begin, GameBeginFun);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_agree, GameAgree);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.NotifyCallGameQuit,OnQuitGameEvent);
            }
        }
        private void OnQuitGameEvent(IEvent evt)
        {
         
            // The as-cast yields null for any other event type, and the handler then returns
            // without quitting.
            NotifyCallGameQuitEvent eventArgs = evt as NotifyCallGameQuitEvent;

            if (eventArgs == null)
                return;
            try
            {
                // Only a notice naming this game's nameId quits; if reading the connection details
                // throws, the game quits anyway with the requested next state.
                if (eventArgs.GameNameID == RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuitGame(eventArgs.NextState);
                }
            }
            catch (System.Exception ex)
            {

                QuitGame(eventArgs.NextState);
            }
            

        }
        public void GameBeginFun(IEvent evt)
        {
            GameBegin gameBegin = evt as GameBegin;
        }
        public void GameAgree(IEvent evt)
        {
            GameStationArgee gameBegin = evt as GameStationArgee;
            // The event is assumed to be a GameStationArgee with its data filled; there is no null
            // check on the cast.
            HNSingleton<GameConfig>.Instance.iMoney = gameBegin.data.i64UserMoney;
            HNSingleton<GameConfig>.Instance.GameState = 1;
            HNSingleton<GameConfig>.Instance.iPonds = gameBegin.data.i64Pond;
            HNSingleton<GameConfig>.Instance.BetMinMultiple = gameBegin.data.iMinMultiple;
            HNSingleton<GameConfig>.Instance.BetMaxMultiple = gameBegin.data.iMaxMultiple;
            HNSingleton<GameConfig>.Instance.BetDiFen = gameBegin.data.iDiFen;
            // A new table starts at the minimum multiple and the first base score, so BetDiFen
            // must hold at least one entry; BeginTurn later sends the index of BetBaseNum within
            // this list.
            HNSingleton<GameConfig>.Instance.BetMultiple = HNSingleton<GameConfig>.Instance.BetMinMultiple;
            HNSingleton<GameConfig>.Instance.BetBaseNum = HNSingleton<GameConfig>.Instance.BetDiFen[0];
            // GameConfig is filled before these calls because each panel reads its values back
            // from it.
            TopUIControl.instance.SetPondTexts(HNSingleton<GameConfig>.Instance.iPonds);
            SetMoney();
            BottomUIControl.instance.RefreshBetNum();
            BottomUIControl.instance.SetDifen();
            BottomUIControl.instance.SetBeiShu();
        }
        public void ShowSuperBtn(bool isSuper)
        {
            // Only ever shows the button; Update shows it too once GameConfig.isSuper is set.
            if (isSuper)
            {
                superBtn.SetActive(true);
            }
        }
        public void SetMoney()
        {
            // The pending win is shown apart from the balance; TurnControl.BeginTurn adds it to
            // iMoney before the next spin.
            myMoneyText.text = HNSingleton<GameConfig>.Instance.iMoney.ToString();
            winMoneyText.text = HNSingleton<GameConfig>.Instance.iWinMoney.ToString();
        }
        /// <summary>
        /// 退出按钮
        /// </summary>
        public void BackBtnFun()
        {
            // The quit runs only from the confirm callback, and it asks to return to the room
            // state.
            MessageBox.Show("确定退出到大厅?", null, () =>
            {
                this.QuitGame(BLMGameRunState.InRoom);
            });
        }
        public void QuitGame(BLMGameRunState state)
        {
            // DestroyThisGame is passed as the callback, so GameLogicTable is torn down once the
            // room content has handled the quit.
            GameController.Instance.RoomContent.QuitPlayGame(new Tools.CallBack(DestroyThisGame),state);
        }

        private void DestroyThisGame()
        {
            
            GameLogicTable.Instance.DestroySelf();
        }
        /// <summary>
        /// 超级面板开关
        /// </summary>
        public void SuperBtnFun()
        {
            superPanel.gameObject.SetActive(true);
        }
        /// <summary>
        /// 关超级面板
        /// </summary>
        public void CloseSuperBtnFun()
        {
            superPanel.gameObject.SetActive(false);
        }
        /// <summary>
        /// 打开兑换
        /// </summary>
        public void OpenBankFun()
        {
            BottomUIControl.instance.CancelBtnFun();
        }
        /// <summary>
        /// 关兑换
        /// </summary>
        public void CloseBankFun()
        {
            bankPanel.SetActive(false);
        }
        /// <summary>
        /// 设置开关
        /// </summary>
        public void SetBtnFun()
        {
            BottomUIControl.instance.CancelBtnFun();
            CellInteraction.PopGameSetting.ShowOptions(null);
        }
        /// <summary>
        /// 关设置
        /// </summary>
        public void CloseSetPanelFun()
        {
            setPanel.SetActive(false);
        }
        /// <summary>
        /// 帮助开关
        /// </summary>
        public void HelpBtnFun()
        {
            BottomUIControl.instance.CancelBtnFun();
            HelpPanelControl.instance.ShowSelf();
        }
        private void Update()
        {
            // Update polls isSuper every frame; the activeSelf check keeps it from calling
            // SetActive again once the button shows.
            if (HNSingleton<GameConfig>.Instance.isSuper && !superBtn.activeSelf)
            {
                superBtn.SetActive(true);
            }
        }
    }
}
