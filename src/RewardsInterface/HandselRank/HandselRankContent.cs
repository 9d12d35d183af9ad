/*
 * Holds the client state of the handsel rank activity and exchanges its messages under main id
 * 170. The constructor registers four handlers with the module content, and Dispose removes the
 * same four ids. Static Send methods issue requests. The handlers parse replies into _Data,
 * _PreData and _Status and push hall events that MainWindow listens for, and MainWindow then reads
 * the stored data through this object.
 */
using System;
using Common;
using Tools;

namespace RewardsInterface.HandselRank
{
    public partial class HandselRankContent : ActivityContent
    {
        private static readonly uint MDM_ACTIVITY = 170;
        private static readonly uint ASS_GET_REWARD_DATA = 1;
        private static readonly uint ASS_GET_RECEIVED_REWARD = 2;
        private static readonly uint ASS_HANDSEL_GP_UPDATE_DATA_NOTIFY = 3;
        private static readonly uint ASS_GET_PRE_HANDSEL_DATA = 4;

        private bool bNewDataUpdate = false;
        public bool CanUpdateNow
        {
            get
            {
                // True while no new-data flag is set or while no current-week data exists; for
                // example, after CanUpdateNow = false it reads false only once _Data is non-null.
                return !bNewDataUpdate || _Data == null;
            }
            set
            {
                // Stores the inverse, so assigning true clears the pending flag.
                bNewDataUpdate = !value;
            }
        }

        public HandselRankContent()
        {
            BindListener();
        }

        public override bool IsOpened()
        {
            // Status 3 and the initial 0 both count as closed.
            return _Status == 1 || _Status == 2;
        }

        public override void Dispose()
        {
            RemoveListener();
        }

        #region StatusManage
        int _Status = 0; //1 显示本周 2显示上周 3没有活动
        public HandselProtocol.MSG_GP_SC_HandSelData _Data;
        public HandselProtocol.MSG_GP_SC_HandSelData _PreData;

        public HandselProtocol.MSG_GP_SC_HandSelData Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
            }
        }

        public HandselProtocol.MSG_GP_SC_HandSelData PreData
        {
            get
            {
                return _PreData;
            }
            set
            {
                _PreData = value;
            }
        }

        public int Status
        {
            get
            {
                return _Status;
            }
        }

        #endregion

        private void BindListener()
        {
            ModuleContent.AddProcess(MDM_ACTIVITY, ASS_GET_REWARD_DATA, OnDataUpdate);
            ModuleContent.AddProcess(MDM_ACTIVITY, ASS_GET_RECEIVED_REWARD, OnRecvReward);
            ModuleContent.AddProcess(MDM_ACTIVITY, ASS_HANDSEL_GP_UPDATE_DATA_NOTIFY, OnActivityStatusChange);
            ModuleContent.AddProcess(MDM_ACTIVITY, ASS_GET_PRE_HANDSEL_DATA, OnRecvDataList);
        }

        private void RemoveListener()
        {
            ModuleContent.RemoveProcess(MDM_ACTIVITY, ASS_GET_REWARD_DATA);
            ModuleContent.RemoveProcess(MDM_ACTIVITY, ASS_GET_RECEIVED_REWARD);
            ModuleContent.RemoveProcess(MDM_ACTIVITY, ASS_HANDSEL_GP_UPDATE_DATA_NOTIFY);
            ModuleContent.RemoveProcess(MDM_ACTIVITY, ASS_GET_PRE_HANDSEL_DATA);
        }
        #region GetRankData
        // 获取当前排行
        public static void SendDataList()
        {
            // Seconds elapsed since a fixed reference date, rounded to the nearest second: 90,499
            // ms gives 90.499, which rounds to 90.
            TimeSpan ts = DateTimeExt.LCTCNow - new DateTime(2017, 1, 1);

            int tickes = (int)(Math.Round(ts.TotalMilliseconds / 1000));

            var data = new HandselProtocol.MSG_GP_CS_HandselData();
            data.iPassTime = tickes;

            ModuleContent.SendData(MDM_ACTIVITY, ASS_GET_REWARD_DATA, data);
        }

        public static void SendPreRank()
        {
            var data = new HandselProtocol.MSG_GP_CS_HandselData();
            ModuleContent.SendData(MDM_ACTIVITY, ASS_GET_PRE_HANDSEL_DATA, data);
        }

        private void OnRecvDataList(IProtocol package)
        {
            var such = new HandselProtocol.MSG_GP_SC_HandSelRecvData();
            such.ReadFromProtocol(package);
            // A week with BeginTime 0 leaves the stored data untouched, so the earlier reply, or
            // null, remains.
            if (such._CurrentWeekData.BeginTime != 0)
            {
                _Data = such._CurrentWeekData;
            }
            if (such._LastWeekData.BeginTime != 0)
            {
                _PreData = such._LastWeekData;
            }

            // The event's dataType tells MainWindow which week arrived: 1 for the current week, 2
            // for the previous one.
            ModuleContent.PushEvent(new NotifyHandselDataUpdate() { dataType = such.type });
        }

        #endregion

        #region ReceivedReward

        public static void SendReceivedReward()
        {
            var data = new HandselProtocol.MSG_GP_CS_HandselReward();
            // Both fields go out as zero, so the claim carries no rank or game id.
            data.RankNumber = 0;
            data.iGameID = 0;

            ModuleContent.SendData(MDM_ACTIVITY, ASS_GET_RECEIVED_REWARD, data);
        }

        private void OnRecvReward(IProtocol package)
        {
            var such = new RewardReceived();
            such.ReadFromProtocol(package);
            // An error of 0 means success; any other value goes as an error code to
            // MessageBox.ShowError through Loom.DispatchToMainThread.
            if (such.error == 0)
            {
                ModuleContent.PushEvent(new NotifyShowActivityRewards() { _ReceivedRewards = such });
            }
            else
            {
                Tools.Loom.DispatchToMainThread(() => { MessageBox.ShowError((uint)such.error); });
            }
        }

        #endregion

        #region ActivityStatusChange

        private void OnActivityStatusChange(IProtocol package)
        {
            var such = new HandselProtocol.MSG_GP_HandSelStatus();
            // The event goes out only for a valid packet, but _Status is assigned either way, and
            // only after the push.
            if (such.ReadFromProtocol(package))
            {
                ModuleContent.PushEvent(new NotifyHandselUpdateStatus() { _Status = such });
            }

            _Status = such.cStatus;
        }
        #endregion
    }
}
