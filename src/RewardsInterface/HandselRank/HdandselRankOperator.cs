/*
 * Drives the weekly jackpot ranking activity over message main id 169. The constructor registers
 * handlers for four sub ids, and Dispose removes them. The first hall entry requests the state,
 * and the reply sets _Status and _CanGetReward. Status 1 makes the current week the default page
 * and status 2 the previous week. Each data reply stores its snapshot, then either opens the main
 * dialog when it is the default page or pushes a data-update event carrying 1 or 2. A successful
 * claim marks the reward as claimed locally and pushes events for the reward popup and a rank
 * refresh.
 */
using System;
using Common;
using EventHandleModel;
using HallEvent;
using HallUI;
using Tools;
using UnityEngine;

namespace RewardsInterface.HandselRank
{
    /// <summary>
    /// Event with no payload, pushed when _Status or the claim flag changes so listeners can read
    /// them again.
    /// </summary>
    class NotifyHandselStateChanged : IDestroy, IEvent
    {
        public System.Enum EventType
        {
            get { return HNHallEventID.NotifyHandselStateChanged; }
        }
        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyHandselStateChanged";
        }

        public void DestroySelf()
        {
        }
    }


    /// <summary>
    /// Event with no payload, pushed after a successful claim so the ranking can be requested
    /// again.
    /// </summary>
    class NotifyHandselUpdateStatus : IDestroy, IEvent
    {
        public System.Enum EventType
        {
            get { return HNHallEventID.NotifyHandselUpdateStatus; }
        }
        public string ToSring()
        {
            return "HallEvent.HNHallEventID.NotifyHandselUpdateStatus";
        }

        public void DestroySelf()
        {
        }
    }

    public class HandselRankContent : ActivityContent
    {
        /// <summary>
        /// Main id shared by the four sub ids below, used for both handler registration and every
        /// send.
        /// </summary>
        private const uint MDM_GP_Jackpot_Rank = 169;
        // 获取彩金池状态
        private const uint ASS_GP_Jackpot_State = 1;
        // 获取彩金池排行
        private const uint ASS_GP_Jackpot_List = 2;
        /// <summary>
        /// 领取彩金奖励
        /// </summary>
        private const uint ASS_GP_Jackpot_Receive = 3;

        /// <summary>
        /// 获取本周周周乐排行
        /// </summary>
        private const uint ASS_GP_Jackpot_New = 4;

        /// <summary>
        /// Prefab loaded from the asset bundle once and kept until OnLeaveHall; each dialog is a
        /// clone of it.
        /// </summary>
        private GameObject _MainDialog;
        private HandselProtocol.MSG_GP_SC_HandSelData _Data;
        private HandselProtocol.MSG_GP_SC_HandSelData _PreData;
        /// <summary>
        /// 0 means closed, while 1 and 2 choose which week's ranking opens first. Only
        /// RecvHandselStatus assigns it.
        /// </summary>
        private byte _Status;
        private byte _CanGetReward;

        public HandselRankContent()
        {
            // 接受彩金池状态
            ModuleContent.AddProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_State, RecvHandselStatus);
            // 获取彩金池排行
            ModuleContent.AddProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_List, RecvHandselPreWeekData);
            // 领取彩金奖励
            ModuleContent.AddProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_Receive, ReceivedReward);
            // 获取本周排行
            ModuleContent.AddProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_New, RecvHandselWeekData);
        }

        public override void Dispose()
        {
            ModuleContent.RemoveProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_State);
            ModuleContent.RemoveProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_List);
            ModuleContent.RemoveProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_Receive);
            ModuleContent.RemoveProcess(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_New);
        }
        // 发送领取奖励
        public static void SendReceivedReward()
        {
            ModuleContent.SendData(MDM_GP_Jackpot_Rank,ASS_GP_Jackpot_Receive);
        }

        // 发送获取彩金排行榜消息
        public static void SendDataList()
        {
            ModuleContent.SendData(MDM_GP_Jackpot_Rank,ASS_GP_Jackpot_New);
        }

        // 发送排行榜活动状态
        public static void SendStatus()
        {
            ModuleContent.SendData(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_State);
        }

        public static void SendPreRank()
        {
            ModuleContent.SendData(MDM_GP_Jackpot_Rank, ASS_GP_Jackpot_List);
        }

        public void SendDefaultPageData()
        {
            // 发送获取本周
            if (_Status == 1)
            {
                SendDataList();
            }
            else if (_Status == 2)
            {
                SendPreRank();
            }
        }

        public override Transform CreateMainDialog(object o)
        {
            if (_MainDialog == null)
            {
                AssetBundle bundle = LoadAsssetBundle("activity/handsel");
                if (bundle != null)
                {
                    _MainDialog = bundle.LoadAsset<GameObject>("HandSel");
                    // Unload(false) releases the bundle but keeps the loaded prefab alive, which
                    // the cache relies on.
                    bundle.Unload(false);
                    GameObject.DestroyImmediate(bundle);
                }
            }

            if (_MainDialog != null)
            {
                GameObject dialog = null;
                Transform dTran = null;
                // Each call returns a new instance that the caller owns; ActivityManager queues it
                // and destroys it in PopWindow.
                dialog = GameObject.Instantiate(_MainDialog);
                if (dialog != null)
                {
                    dTran = dialog.transform;
                }

                return dTran;
            }

            return null;
        }

        public override void OnLeaveHall()
        {
            if (_MainDialog != null)
            {
                // Dropping the cached prefab makes the next CreateMainDialog load the bundle
                // again.
                GameObject.DestroyImmediate(_MainDialog);
                _MainDialog = null;
            }
        }

        public override void OnEnterHall(bool bFristEnter)
        {
            if (bFristEnter)
            {
                // Only the first entry requests the state; later entries keep the stored status.
                SendStatus();
            }
        }

        public override bool IsOpened()
        {
            return _Status != 0;
        }

        public HandselProtocol.MSG_GP_SC_HandSelData Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        // 上周排行榜
        public HandselProtocol.MSG_GP_SC_HandSelData PreData
        {
            get { return _PreData; }
            set { _PreData = value; }
        }

        public void ReceivedReward(IProtocol package)
        {
            HandselProtocol.MSG_GP_SC_HandSelReward buy = new HandselProtocol.MSG_GP_SC_HandSelReward();
            buy.ReadFromProtocol(package);
            // An error code of zero counts as success.
            if (buy.error == 0)
            {
                NotifyShowActivityRewards showReward = new NotifyShowActivityRewards();
                showReward._ReceivedRewards = buy;

                if (_PreData != null)
                {
                    // 3 marks the previous week's reward as claimed, so both CanReward checks turn
                    // false. If no previous-week data has been loaded, both values are left
                    // unchanged.
                    _PreData.cCanGetReward = 3; // 设置为领取完
                    _CanGetReward = 3; // 设置为领取完

                    NotifyHandselStateChanged handselStateChanged = new NotifyHandselStateChanged();
                    ModuleContent.PushEvent(handselStateChanged);
                }
                // 显示领取的彩金面板
                ModuleContent.PushEvent(showReward);
                // 通知彩金排行榜，可以重新拉取当前周彩金排序了
                NotifyHandselUpdateStatus needUpdateRank= new NotifyHandselUpdateStatus();
                // Events are pushed in this order: state change (only when previous-week data
                // exists), reward popup, then the rank update.
                ModuleContent.PushEvent(needUpdateRank);
            }
            else
            {
                // On failure, hiding the tip and showing the error code are passed to
                // Loom.DispatchToMainThread instead of running here.
                Loom.DispatchToMainThread(() =>
                {
                    TextTipView.Instance.Hide();
                    MessageBox.ShowError((uint)buy.error);
                });
            }
        }

        public void RecvHandselWeekData(IProtocol package)
        {
            // The snapshot is replaced with a new object on every reply, not updated in place.
            _Data = new HandselProtocol.MSG_GP_SC_HandSelData();
            _Data.ReadFromProtocol(package);
            if (_Status == 1)
            {
                NotifyOpenHandselRankMain mainDialog = new NotifyOpenHandselRankMain();
                ModuleContent.PushEvent(mainDialog);
            }
            else if (_Status == 2)
            {
                NotifyHandselDataUpdate updateRank = new NotifyHandselDataUpdate();
                // dataType 1 stands for the current week here, and RecvHandselPreWeekData sends 2
                // for the previous week.
                updateRank.dataType = 1;
                ModuleContent.PushEvent(updateRank);
            }
        }

        public void RecvHandselPreWeekData(IProtocol package)
        {
            _PreData = new HandselProtocol.MSG_GP_SC_HandSelData();
            _PreData.ReadFromProtocol(package);
            // Mirrors RecvHandselWeekData with the statuses swapped: status 2 makes this the
            // default page and opens the dialog, while status 1 only announces new data.
            if (_Status == 2)
            {
                NotifyOpenHandselRankMain mainDialog = new NotifyOpenHandselRankMain();
                ModuleContent.PushEvent(mainDialog);
            }
            else if (_Status == 1)
            {
                NotifyHandselDataUpdate updateRank = new NotifyHandselDataUpdate();
                updateRank.dataType = 2;
                ModuleContent.PushEvent(updateRank);
            }
        }

        public byte Status
        {
            get { return _Status; }
        }

        public bool CanReward
        {
            // Only 1 allows claiming; ReceivedReward sets 3 after a claim succeeds.
            get { return _CanGetReward == 1; }
        }

        public void RecvHandselStatus(IProtocol package)
        {
            CustomProtocolReader reader = new CustomProtocolReader();
            reader.ResponseData = package.GetData();
            try
            {
                // The payload holds two bytes, status and then the claim flag. A shorter payload
                // leaves zeros because ReadByte returns 0 at the end, which reads as closed and
                // not claimable.
                _Status = reader.ReadByte();
                _CanGetReward = reader.ReadByte();

                NotifyHandselStateChanged handseState = new NotifyHandselStateChanged();
                ModuleContent.PushEvent(handseState);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
