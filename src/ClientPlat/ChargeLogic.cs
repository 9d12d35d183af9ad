/*
 * Handles redeeming a newbie card code and a recharge card with password. Each request is sent
 * without a callback, and the replies arrive through the two handlers registered when the
 * singleton is built. Those handlers check the body size, parse it, and forward the error code and
 * money unchanged in an EventCenter event.
 */
using Common;
using EventHandleModel;
using HallEvent;
using Tools;
using HallInterface;

namespace ClientPlat {
    /// <summary>
    /// 充值逻辑
    /// </summary>
    public class ChargeLogic : HNSingleton<ChargeLogic> {

        /// <summary>
        /// The constructor is private, so the instance comes from HNSingleton, and building it
        /// registers both reply handlers.
        /// </summary>
        private ChargeLogic():base() {
            init();
        }

        /// <summary>
        /// Public and not guarded, so each extra call runs AddListen again.
        /// </summary>
        public void init() {
            AddListen();
        }
        
        #region 消息监听
        /// <summary>
        /// Both handlers share MSG_MDM_GP_NEW_CODE and differ only in assistant ID.
        /// </summary>
        private void AddListen() {
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_GP_NEW_CODE,
                MsgMainAss.ASS_GP_NEW_CODE_DO,
                GetNewPlayerCardListen);
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_GP_NEW_CODE,
                MsgMainAss.ASS_GP_GET_MONEY_CODE_DO,
                GetCardRechargeListen);
        }
        #endregion

        #region 领取新手卡


        /// <summary>
        /// 参数:[value:新手卡卡密 ]  
        /// 描述: 领取新手卡奖励  
        /// </summary>
        public void GetNewPlayerCardReward(string value) {
            MSG_GP_NEW_CODE_DO req = new MSG_GP_NEW_CODE_DO();
            var bytes = HNNetToolKit.Instance.StringToSbyteArray(value);
            // The card string is copied as encoded bytes, so it must fit in req.card or Array.Copy
            // throws.
            System.Array.Copy(bytes, req.card, bytes.Length);
            // No callback is passed; the reply reaches GetNewPlayerCardListen through the handler
            // from AddListen.
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_GP_NEW_CODE,
                MsgMainAss.ASS_GP_NEW_CODE_DO,
                req);
        }
        /// <summary>
        /// 描述: 反馈领取新手卡 结果监听  
        /// </summary>
        /// <param name="package"></param>
        private void GetNewPlayerCardListen(IProtocol package) {
            MSG_GP_S_NEW_CODE_DO req = new MSG_GP_S_NEW_CODE_DO();
            req.Init();
            // A body of the wrong size returns without raising any event.
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), req.GetType())) {
                return;
            }
            req = (MSG_GP_S_NEW_CODE_DO)
                HNNetToolKit.Instance.BytesToStruct(package.GetData(), req.GetType());
            HNHallNewPlayerChargeResultEvent evt
                = new HNHallNewPlayerChargeResultEvent();
            // error and money are forwarded unchanged, and interpreting the error code is left to
            // the event's listeners.
            evt.errorCode = req.error;
            evt.money = req.money;
            EventCenter.Instance.TriggerEvent(evt);
        }

        #endregion

        #region 银行卡充值
        /// <summary>
        /// 参数:[ value:卡号
        /// password:密码
        /// ] 
        /// 描述: 银行卡充值  
        /// </summary>
        public void GetCardRecharge(string value, string password) {
            MSG_GP_GET_MONEY_CODE_DO req = new MSG_GP_GET_MONEY_CODE_DO();
            var bytes = HNNetToolKit.Instance.StringToSbyteArray(value);
            var bytes2 = HNNetToolKit.Instance.StringToSbyteArray(password);
            // The code and password are both copied as plain encoded bytes, unlike the MD5-hashed
            // passwords the bank requests send.
            System.Array.Copy(bytes, req.code, bytes.Length);
            System.Array.Copy(bytes2, req.password, bytes2.Length);
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_GP_NEW_CODE,
                MsgMainAss.ASS_GP_GET_MONEY_CODE_DO,
                req);
        }

        /// <summary>
        /// 描述: 银行卡充值 反馈  
        /// </summary>
        /// <param name="package"></param>
        private void GetCardRechargeListen(IProtocol package) {
            MSG_GP_S_GET_MONEY_CODE_DO req = new MSG_GP_S_GET_MONEY_CODE_DO();
            req.Init();
            // Same pattern as the newbie card reply: size check, parse, then one result event.
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), req.GetType())) {
                return;
            }
            req = (MSG_GP_S_GET_MONEY_CODE_DO)
                HNNetToolKit.Instance.BytesToStruct(package.GetData(), req.GetType());
            HNHallCardChargeResultEvent evt
                = new HNHallCardChargeResultEvent();
            evt.errorCode = req.error;
            evt.money = req.money;
            EventCenter.Instance.TriggerEvent(evt);
        }

        #endregion


    }
}
