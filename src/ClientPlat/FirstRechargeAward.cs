/*
 * Client side of the first-recharge award. Unlike the singleton logic classes, each instance
 * registers its two socket handlers in the constructor and removes them in Destroy.
 * RequestAwardInfo's reply goes through AwardInfoListen to the show subscribers; GetAward's reply
 * goes through GetAwardListen to the resure subscribers. Both replies are parsed as
 * MSG_GP_Pay_Award_Res, and uRes is turned into a success flag.
 */
using Common;
using Tools;
using UnityEngine;

namespace ClientPlat {
    /// <summary>
    /// 首次充值奖励
    /// </summary>
    public class FirstRechargeAward {
        /// <summary>
        /// 显示首充奖励信息
        /// </summary>
        public delegate void ShowAwardInfo(bool IsSucess, long AwardMoney, long AwardPoint);

        /// <summary>
        /// Same signature as ShowAwardInfo, but invoked for the claim reply rather than the info
        /// reply.
        /// </summary>
        public delegate void ResureAwardResult(bool IsSucess, long AwardMoney, long AwardPoint);
        /// <summary>
        /// Multicast lists filled by AddShowInfoEvent and AddResureEvent; null until something
        /// subscribes.
        /// </summary>
        private ShowAwardInfo show;
        private ResureAwardResult resure;

        public FirstRechargeAward() {
            this.show = null;
            this.resure = null;
            this.AddListen();
        }
        /// <summary>
        /// Clears all subscribers before unregistering, since there is no way to remove a single
        /// subscriber.
        /// </summary>
        public void Destroy() {
            this.show = null;
            this.resure = null;
            this.RemoveListen();
        }
        private void AddListen() {
            //获取信息封包监听
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD,
                MsgMainAss.ASS_GP_GETINFO,
                this.AwardInfoListen);
            //领取奖励 封包监听
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD,
                MsgMainAss.ASS_GP_GETAWARD,
                this.GetAwardListen);
        }
        private void RemoveListen() {
            //获取信息封包监听
            PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD,
                MsgMainAss.ASS_GP_GETINFO);
            //领取奖励 封包监听
            PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD,
                MsgMainAss.ASS_GP_GETAWARD);
        }





        /// <summary>
        /// Uses +=, so adding the same handler twice makes it run twice per reply.
        /// </summary>
        public void AddShowInfoEvent(ShowAwardInfo e) {
            this.show += e;
        }
        public void AddResureEvent(ResureAwardResult e) {
            this.resure += e;
        }
        private void ShowAward(bool IsSucess, long AwardMoney, long AwardPoint) {
            // The null check is needed because invoking a delegate with no subscribers throws
            // NullReferenceException; the log line runs either way.
            if (show != null) {
                show(IsSucess, AwardMoney, AwardPoint);
            }
            HNLogger.Log("FirstRechargeAward-->ShowAward-->IsSucess:" + IsSucess + ",     " +
                "AwardMoney: " + AwardMoney
                + ",  AwardPoint:" + AwardPoint);
        }
        private void ResureAward(bool IsSucess, long AwardMoney, long AwardPoint) {
            if (resure != null) {
                resure(IsSucess, AwardMoney, AwardPoint);
            }
            HNLogger.Log("FirstRechargeAward-->ResureAward-->IsSucess:" + IsSucess + ",     " +
                "AwardMoney: " + AwardMoney
                + ",  AwardPoint:" + AwardPoint);
        }

        /// <summary>
        /// 请求首充奖励信息
        /// </summary>
        public void RequestAwardInfo() {
            // The request has no body; AwardInfoListen handles the reply.
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD,
                MsgMainAss.ASS_GP_GETINFO);
        }
        /// <summary>
        /// 在请求成功后 获取奖励
        /// </summary>
        public void GetAward() {
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD,
                MsgMainAss.ASS_GP_GETAWARD);
        }

        /// <summary>
        /// 获取各种信息..
        /// </summary>
        private void AwardInfoListen(IProtocol package)
        {
            var MainID = package.MainID;
            var AssID = package.AssID;
            // The handler re-checks both IDs; a mismatched package is only logged, expected pair
            // against actual pair.
            if (MainID == MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD &&
                AssID == MsgMainAss.ASS_GP_GETINFO) {
                var data = new MSG_GP_Pay_Award_Res();
                var bytes = package.GetData();
                // A body whose size does not fit MSG_GP_Pay_Award_Res returns without notifying
                // subscribers.
                if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType())) {
                    return;
                }
                data = (MSG_GP_Pay_Award_Res)
                            HNNetToolKit.Instance.BytesToStruct(bytes, data.GetType());
                // Only uRes equal to 1 counts as success; 0 or any other value becomes false,
                // while money and point are passed through as received.
                this.ShowAward(
                    data.uRes == 1,
                    data.iGetMoney,
                    data.iGetPoint);

            } else {
                HNLogger.Log("hand out package error!!!");
                HNLogger.Log(" currunt function-> " 
                                + "MainID:" 
                                + MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD
                                + "AssID:"
                                + MsgMainAss.ASS_GP_GETINFO
                                );
                HNLogger.Log("currunt package->"
                                + "MainID:" 
                                + MainID
                                + ",AssID:"
                                + AssID);
            }
        }
        /// <summary>
        /// 领取奖励
        /// </summary>
        private void GetAwardListen(IProtocol package)
        {
            var MainID = package.MainID;
            var AssID = package.AssID;
            if (MainID == MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD &&
                AssID == MsgMainAss.ASS_GP_GETAWARD) {
                var data = new MSG_GP_Pay_Award_Res();
                var bytes = package.GetData();
                if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType())) {
                    return;
                }
                // The claim reply uses the same struct and the same uRes rule as the info reply.
                data = (MSG_GP_Pay_Award_Res)
                            HNNetToolKit.Instance.BytesToStruct(bytes, data.GetType());
                // 别人可能会注册这个...
                this.ResureAward(
                    data.uRes == 1,
                    data.iGetMoney,
                    data.iGetPoint);
            } else {
                // As in AwardInfoListen, a mismatch is logged and no subscriber is called.
                HNLogger.Log("hand out package error!!!");
                HNLogger.Log(" currunt function-> "
                                + "MainID:"
                                + MsgMainAss.MSG_MDM_GP_FIRST_PAY_AWARD
                                + "AssID:"
                                + MsgMainAss.ASS_GP_GETAWARD
                                );
                HNLogger.Log("currunt package->"
                                + "MainID:"
                                + MainID
                                + ",AssID:"
                                + AssID);
            }
        }
    }
}
