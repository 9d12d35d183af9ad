/*
 * Bank panel that shows the player's carried and banked money and sends withdrawals through the
 * shared BankLogic singleton. On enable it subscribes to the bank-open and store/draw result
 * events before it asks the logic to open the bank, so a handler is in place when the reply
 * arrives; on disable it unsubscribes. The amount and password come from the input callbacks
 * ChangeNum and ChangePsd and stay in fields until SubmitDraw checks them and sends them. Both
 * event handlers redraw the two texts from the user detail held by GameController. The draw result
 * also copies the carried money into the game's own config and money display.
 */
using ClientPlat;
using EventHandleModel;
using GoldenDragon;
using HallEvent;
using System;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using UserInterface;

namespace GoldenDragon
{
    public class BankManager : MonoBehaviour
    {
        /// <summary>
        /// Bank password typed by the player, kept from ChangePsd until SubmitDraw; empty means
        /// nothing has been entered.
        /// </summary>
        private string drawpsd = string.Empty;
        /// <summary>
        /// Amount to withdraw; zero blocks SubmitDraw, and ChangeNum sets it to zero for any text
        /// it cannot parse.
        /// </summary>
        private int drawNum = 0;
        private BankLogic logic;

        public Text myMoney, bankMoney;

        private void Awake()
        {
            logic = HNSingleton<BankLogic>.Instance;
        }
        private void OnEnable()
        {
            AddEventListener();
            // Sent only after the listeners are added, so the open reply reaches
            // HandlerBankOpenEvent.
            logic.RequestOpenBank();
        }
        
        private void OnDisable()
        {
            RemoveEventListener();
        }
        private void OnDestroy()
        {
            // The logic singleton is released once and the reference dropped, so the null check
            // skips the release if it already happened.
            if (logic != null)
            {
                logic.DestroySelf();
                logic = null;
            }
        }
        /// <summary>
        /// 手动添加消息处理
        /// </summary>
        private void AddEventListener()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HNHallEventID.Bank_StoreAndDrawResult_Event, HandlerStoreAndDrawResultEvent);

        }
        /// <summary>
        /// 手动移除消息处理
        /// </summary>
        private void RemoveEventListener()
        {
            // The event center may already be gone during teardown, so removal is skipped when its
            // instance is null.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HNHallEventID.Bank_Open_Event, HandlerBankOpenEvent);
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HNHallEventID.Bank_StoreAndDrawResult_Event, HandlerStoreAndDrawResultEvent);
            }
        }

        #region 银行响应回调
        private void UpdateMoney()
        {
            myMoney.text = GameController.Instance.UserContent.Detail.Money.ToString();
            bankMoney.text = GameController.Instance.UserContent.Detail.BankMoney.ToString();
            
        }
        /// <summary>
        /// 银行打开响应事件
        /// </summary>
        void HandlerBankOpenEvent(EventHandleModel.IEvent evt)
        {
            UpdateMoney();
        }
        /// <summary>
        /// 银行取款响应事件
        /// </summary>
        void HandlerStoreAndDrawResultEvent(EventHandleModel.IEvent evt)
        {
            HNTipEvent e = evt as HNTipEvent;
            Debug.LogError("取钱成功!!!!!!!!!!!!"+e.Tip);
            // Copies the carried money into GameConfig.iMoney so the in-game balance, and not just
            // the bank texts, shows the withdrawal.
            GameConfig.Instance.iMoney = GameController.Instance.UserContent.Detail.Money;
            GameUIControl.instance.SetMoney();  
            UpdateMoney();
        }
        #endregion

        /// <summary>
        /// 取款
        /// </summary>
        public void SubmitDraw()
        {
            Debug.LogError("取钱"+drawNum);
            // Checks run in order: a zero amount is reported first, then an empty password, and
            // the request is sent only when both pass.
            if (drawNum == 0)
            {
                PopMessageView.Instance.ShowPopMessage("请输入取出金额!!!");
                return;
            }
            if (string.IsNullOrEmpty(drawpsd))
            {
                PopMessageView.Instance.ShowPopMessage("请输入银行密码!默认为登录密码");
                return;
            }
            logic.RequestGetMoney(drawNum, drawpsd);
            Debug.LogError("取钱2");
        }
        public void ChangeNum(string str)
        {
            // int.TryParse gives 0 for null, empty text, text that is not a number and values
            // beyond the int range.
            int.TryParse(str, out this.drawNum);
            Debug.LogError("shuliang"+this.drawNum);
        }
        public void ChangePsd(string str)
        {
            this.drawpsd = str;
            Debug.LogError("password");
        }
    }
}
