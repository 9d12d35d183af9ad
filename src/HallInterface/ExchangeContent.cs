/*
 * Holds the network side of card exchange. The constructor registers a listener for each of two
 * sub-ids under main id 163. GetNewPlayerCardReward and GetCardRecharge pack the entered strings
 * into fixed 12-byte fields and send them. The listeners check the reply size, unpack it, and
 * publish a result event carrying the handle code and money. RequestEnter reuses the page cached
 * on the controller or creates it from its prefab.
 */
using System;
using Common;
using CellInteraction;
using Tools;
using UnityEngine;
using HallEvent;

namespace HallInterface
{
    public class ExchangeContent : GameContent
    {

        public ExchangeContent()
        {
            // Handlers are registered once per instance at construction; sub-id 2 is the
            // new-player card and 4 is the point card.
            Init();

        }

        private void Init()
        {
            //新手卡
            ModuleContent.AddProcess(163u, 2u, GetNewPlayerCardListen);
            ModuleContent.AddProcess(163u, 4u, GetCardRechargeListen);
        }

        public override UIPageBase RequestEnter(object o)
        {
            return CreateExchangeView();
        }

        private ExchangeView CreateExchangeView()
        {
            // The page is created only once; later entries just show the cached instance.
            ExchangeView page = gameController.GetPage<ExchangeView>();

            if (page == null)
            {
                page = UIPageBase.Create<ExchangeView>("UIPrefabs/ExchangeUI");
                gameController.AddPage<ExchangeView>(page);
                return page;
            }
            else
            {
                page.Show();
                return page;
            }

        }


        #region 新手领取/点卡领取
        /// <summary>
        ///新手领取功能
        /// </summary>
        public void GetNewPlayerCardReward(string value)
        {
            MSG_GP_NEW_CODE_DO request = new MSG_GP_NEW_CODE_DO();

            // The check rejects a value whose byte array is 12 or longer, so at most 11 bytes are
            // copied. That leaves at least one zero byte at the end of the field, and a
            // 12-character card is refused.
            sbyte[] bytes = HNNetToolKit.Instance.StringToSbyteArray(value);
            if (bytes.Length >= request.card.Length)
            {
                // The error popup is dispatched to the main thread rather than shown directly from
                // the caller.
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("卡号长度不正确");
                }, false, true);
                return;
            }
            Array.Copy(bytes, request.card, bytes.Length); 

            ModuleContent.SendData(163u, 2u, request);
        }

        private void GetNewPlayerCardListen(IProtocol package)
        {
            uint mainId = package.MainID;
            uint ass = package.AssID;

            MSG_GP_S_NEW_CODE_DO result = new MSG_GP_S_NEW_CODE_DO();
            result.Init();
            // Replies whose size differs from the expected struct are dropped without raising an
            // event, so the view gets no callback.
            bool isOk = HNNetToolKit.Instance.AssertSize(package.GetDataSize(), result.GetType());
            if (!isOk) return;
            result = (MSG_GP_S_NEW_CODE_DO)HNNetToolKit.Instance.BytesToStruct(package.GetData(), result.GetType());

            HNHallNewPlayerChargeResultEvent evt = new HNHallNewPlayerChargeResultEvent();
            // The event's errorCode comes from the package's HandleCode, not from the struct's
            // error field.
            evt.errorCode = (int)package.HandleCode;
            evt.money = result.money;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }

        /// <summary>
        /// 点卡充值
        /// </summary>
        public void GetCardRecharge(string value, string password)
        {
            MSG_GP_GET_MONEY_CODE_DO request = new MSG_GP_GET_MONEY_CODE_DO();

            sbyte[] bytes = HNNetToolKit.Instance.StringToSbyteArray(value);
            sbyte[] passsbytes = HNNetToolKit.Instance.StringToSbyteArray(password);
            // The card number and password are each limited to 11 bytes in the same way, and
            // nothing is sent if either check fails.
            if (bytes.Length >= request.code.Length)
            {
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("卡号长度不正确");
                }, false, true);
                return;
            }
            if (passsbytes.Length >= request.password.Length)
            {
                Loom.DispatchToMainThread(() =>
                {
                    PopMessageView.Instance.ShowPopMessage("密码长度不正确");
                }, false, true);
                return;
            }
            Array.Copy(bytes, request.code, bytes.Length);
            Array.Copy(passsbytes, request.password, passsbytes.Length);

            ModuleContent.SendData(163u, 4u, request);

        }

        /// <summary>
        /// Mirrors GetNewPlayerCardListen for sub-id 4, publishing HNHallCardChargeResultEvent
        /// instead.
        /// </summary>
        private void GetCardRechargeListen(IProtocol package)
        {
            uint mainId = package.MainID;
            uint ass = package.AssID;

            MSG_GP_S_GET_MONEY_CODE_DO result = new MSG_GP_S_GET_MONEY_CODE_DO();
            result.Init();
            bool isOk = HNNetToolKit.Instance.AssertSize(package.GetDataSize(), result.GetType());
            if (!isOk) return;
            result = (MSG_GP_S_GET_MONEY_CODE_DO)HNNetToolKit.Instance.BytesToStruct(package.GetData(), result.GetType());

            HNHallCardChargeResultEvent evt = new HNHallCardChargeResultEvent();

            evt.errorCode = (int)package.HandleCode; 
            evt.money = result.money;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }

        #endregion

    }
}
