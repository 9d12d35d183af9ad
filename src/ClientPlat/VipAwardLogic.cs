/*
 * Client side of the VIP award, built like FirstRechargeAward. Each instance registers its two
 * handlers when constructed and removes them in Destroy. RequestAwardInfo's reply goes to the show
 * subscribers and GetAward's reply to the resure subscribers. Both replies are parsed as
 * TAwardInfoByDay, and iRs is passed on as a raw int rather than a success flag.
 */
using Common;
using Tools;
using UnityEngine;

namespace ClientPlat {
    /// <summary>
    /// vip奖励客户端逻辑
    /// </summary>
    public class VipAwardLogic {
        /// <summary>
        /// 请求vip等级的各种信息
        /// </summary>
        public delegate void ShowAwardInfo(int irs, int AwardMoney);
        /// <summary>
        /// Same signature as ShowAwardInfo, but called for the claim reply.
        /// </summary>
        public delegate void ResureAwardResult(int irs, int AwardMoney);
        /// <summary>
        /// Multicast lists that stay null until AddShowInfoEvent or AddResureEvent adds a handler.
        /// </summary>
        private ShowAwardInfo show;
        private ResureAwardResult resure;

        public VipAwardLogic() {
            this.show = null;
            this.resure = null;
            this.AddListen();
        }
        /// <summary>
        /// Drops all subscribers, then unregisters both handlers; the instance cannot be reused
        /// without registering again.
        /// </summary>
        public void Destroy() {
            this.show = null;
            this.resure = null;
            this.RemoveListen();
        }
        private void AddListen() {
            //获取信息封包监听
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_GP_VIP,
                MsgMainAss.ASS_GP_VIP_GETINFO,
                this.AwardInfoListen);
            //领取奖励 封包监听
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_GP_VIP,
                MsgMainAss.ASS_GP_VIP_GETAWARD,
                this.GetAwardListen);
        }
        private void RemoveListen() {
            //获取信息封包监听
            PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_GP_VIP,
                MsgMainAss.ASS_GP_VIP_GETINFO);
            //领取奖励 封包监听
            PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_GP_VIP,
                MsgMainAss.ASS_GP_VIP_GETAWARD);
        }

        /// <summary>
        /// Uses +=, so each added handler runs once per reply, and adding the same handler twice
        /// makes it run twice.
        /// </summary>
        public void AddShowInfoEvent(ShowAwardInfo e) {
            this.show += e;
        }
        public void AddResureEvent(ResureAwardResult e) {
            this.resure += e;
        }
        private void ShowAward(int irs, int AwardMoney) {
            // Guards against invoking a null delegate, which would throw; the log is written
            // whether or not anyone subscribed.
            if (show != null) {
                show(irs, AwardMoney);
            }
            HNLogger.Log("VipAwardLogic-->ShowAward-->irs:" + irs + ",     " +
                "AwardMoney: " + AwardMoney);
        }
        private void ResureAward(int irs, int AwardMoney) {
            if (resure != null) {
                resure(irs, AwardMoney);
            }
            HNLogger.Log("VipAwardLogic-->ResureAward-->irs:" + irs + ",     " +
                "AwardMoney: " + AwardMoney);
        }

        /// <summary>
        /// 请求vip等级的各种信息
        /// </summary>
        public void RequestAwardInfo() {
            // The request has no body; the reply goes to AwardInfoListen.
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_GP_VIP,
                MsgMainAss.ASS_GP_VIP_GETINFO);
        }
        /// <summary>
        /// 在请求成功后 获取奖励
        /// </summary>
        public void GetAward() {
            // The claim request has no body; the reply goes to GetAwardListen.
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_GP_VIP,
                MsgMainAss.ASS_GP_VIP_GETAWARD);
        }

        /// <summary>
        /// 获取各种信息..
        /// </summary>
        private void AwardInfoListen(IProtocol package)
        {
            var MainID = package.MainID;
            var AssID = package.AssID;
            // Only the VIP info pair is parsed; any other pair is logged with the expected and
            // actual IDs.
            if (MainID == MsgMainAss.MSG_MDM_GP_VIP &&
                AssID == MsgMainAss.ASS_GP_VIP_GETINFO) {
                TAwardInfoByDay data = new TAwardInfoByDay();
                byte[] bytes = package.GetData();
                // A body whose size does not fit TAwardInfoByDay returns without calling
                // subscribers.
                if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType())) {
                    return;
                }
                data = (TAwardInfoByDay)
                            HNNetToolKit.Instance.BytesToStruct(bytes, data.GetType());
                // iRs is forwarded unchanged, so subscribers decide what each result value means,
                // and iArawdMoney is passed as the award amount.
                this.ShowAward(data.iRs,
                    data.iArawdMoney);

            } else {
                HNLogger.Log("hand out package error!!!");
                HNLogger.Log(" currunt function-> " +
                    "MainID:" + MsgMainAss.MSG_MDM_GP_VIP +
                    "AssID:" + MsgMainAss.ASS_GP_VIP_GETINFO);
                HNLogger.Log("currunt package->" +
                    "MainID:" + MainID +
                 ",AssID:" + AssID);
            }
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        private void GetAwardListen(IProtocol package)
        {
            var MainID = package.MainID;
            var AssID = package.AssID;
            // Same ID check as the info handler, here for the claim assistant ID.
            if (MainID == MsgMainAss.MSG_MDM_GP_VIP &&
                AssID == MsgMainAss.ASS_GP_VIP_GETAWARD) {
                TAwardInfoByDay data = new TAwardInfoByDay();
                byte[] bytes = package.GetData();
                if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType())) {
                    return;
                }
                // The claim reply reuses TAwardInfoByDay, so both callbacks receive the same two
                // fields.
                data = (TAwardInfoByDay)HNNetToolKit.Instance.BytesToStruct(bytes, data.GetType());

                // 别人可能会注册这个...
                this.ResureAward(data.iRs,
                    data.iArawdMoney);
            } else {
                // A mismatched package is only logged; no resure subscriber is called.
                HNLogger.Log("hand out package error!!!");
                HNLogger.Log(" currunt function-> " +
                    "MainID:" + MsgMainAss.MSG_MDM_GP_VIP +
                    "AssID:" + MsgMainAss.ASS_GP_VIP_GETAWARD);
                HNLogger.Log("currunt package->" +
                    "MainID:" + MainID +
                 ",AssID:" + AssID);
            }
        }


    }
}
