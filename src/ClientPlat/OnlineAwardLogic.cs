/*
 * Queries the online-time award and claims it. Replies arrive through handlers the singleton
 * registers when it is built. Each handler checks the body size, parses the body, and raises an
 * EventCenter event with the countdown or payout values.
 */
using Common;
using EventHandleModel;
using HallEvent;
using Tools;

namespace ClientPlat {
    /// <summary>
    /// 描述: 在线奖励的业务逻辑  
    /// </summary>
    public class OnlineAwardLogic : HNSingleton<OnlineAwardLogic> {

        /// <summary>
        /// Building the singleton registers both reply handlers under MSG_MDM_QUERY_INFO.
        /// </summary>
        private OnlineAwardLogic():base() {
            AddOnLineAwardListen();
        }

        /// <summary>
        ///  添加消息监听
        /// </summary>
        private void AddOnLineAwardListen()
        {
            //获取在线信息的监听
            PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_QUERY_INFO,
                MsgMainAss.ASS_GP_ONLINE_AWARD_CHECK,
                AwardInfoListen);
            //领取在线奖励
              PlatFormSocket.Instance.AddProcess(
                MsgMainAss.MSG_MDM_QUERY_INFO,
                MsgMainAss.ASS_GP_ONLINE_AWARD_DO,
                GetAwardListen);
        }

        /// <summary>
        ///  移除消息监听
        /// </summary>
        private void RemoveOnLineAwardListen()
        {
            //获取在线信息的监听
            PlatFormSocket.Instance.RemoveProcess(
                MsgMainAss.MSG_MDM_QUERY_INFO,
                MsgMainAss.ASS_GP_ONLINE_AWARD_CHECK);
            //领取在线奖励
            PlatFormSocket.Instance.RemoveProcess(
              MsgMainAss.MSG_MDM_QUERY_INFO,
              MsgMainAss.ASS_GP_ONLINE_AWARD_DO);
        }

        /// <summary>
        /// 请求在线信息
        /// </summary>
        public void RequestOnlineInfo() {
            HNLogger.Log("获取在线信息,在线奖励倒计时等信息...");
            // The request has no body; AwardInfoListen answers with the time left and the award
            // amount.
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_QUERY_INFO,
                MsgMainAss.ASS_GP_ONLINE_AWARD_CHECK);
        }
        /// <summary>
        /// 请求领取奖励
        /// </summary>
        public void GetAward() {
            // The claim request has no body; GetAwardListen reports what was paid and what comes
            // next.
            PlatFormSocket.Instance.SendData(
                MsgMainAss.MSG_MDM_QUERY_INFO,
                MsgMainAss.ASS_GP_ONLINE_AWARD_DO);
        }

        private void AwardInfoListen(IProtocol package){
            var data = new MSG_GP_ONLINE_AWARD_CHECK_RESULT();
            var bytes = package.GetData();
            // A body of the wrong size returns without raising the check event.
            if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType())) {
                return;
            }
            data = (MSG_GP_ONLINE_AWARD_CHECK_RESULT)HNNetToolKit
                                    .Instance
                                    .BytesToStruct(bytes, data.GetType());
            HNHallOnLineAwardCheckResultEvent e = 
                new HNHallOnLineAwardCheckResultEvent();
            // iLeftTime and iOnLineTimeMoney are copied as received, with no unit conversion.
            e.LeftTime = data.iLeftTime;
            e.AwardMoney = data.iOnLineTimeMoney;

            EventCenter.Instance.TriggerEvent(e);
        }
        private void GetAwardListen(IProtocol package) {
            var data = new MSG_GP_S_ONLINE_AWARD_DO_RESULT();
            var bytes = package.GetData();
            // Same size guard as the check reply: no event on mismatch.
            if (!HNNetToolKit.Instance.AssertSize(bytes.Length, data.GetType())) {
                return;
            }
            data = (MSG_GP_S_ONLINE_AWARD_DO_RESULT)HNNetToolKit
                                    .Instance
                                    .BytesToStruct(bytes, data.GetType());
            HNHallOnLineAwardDoResultEvent e =
              new HNHallOnLineAwardDoResultEvent();
            // Carries the amount just paid, plus the time and amount of the next award.
            e.CurrentGetMoney = data.iCurrentGetMoney;
            e.NextTime = data.iNextTime;
            e.NextMoney = data.iNextMoney;
            EventCenter.Instance.TriggerEvent(e);
        }

    }
}
