/*
 * Handles the network side and the shared data of the weekly recharge-box activity.
 * RechargeBoxContent registers handlers for three sub-ids under main id 170 when it is
 * constructed. The state reply stores a single draw flag, the info reply parses the box list and
 * reward history into one MSG_GP_S_RecharegeInfo, and the get-box reply marks the claimed box and
 * appends its rewards. Each handler then raises a hall event, NotifyRechargeBoxState,
 * NotifyOpenRechargeBoxMain or NotifyRechargeBoxUpdateData. CreateMainDialog gives that same info
 * object to every RechargeBoxMain it instantiates, so changes made by the handlers reach open
 * windows.
 */
using Common;
using RewardsInterface;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using Tools;

namespace NSRechargeReward
{
    /// <summary>
    /// The sequential, 1-byte-packed layout gives each box exactly 93 bytes: three ints (12), the
    /// state byte (1), 16 name bytes and 64 introduce bytes, and ReadStructArray reads the entries
    /// in that shape.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RechargeBoxItem
    {
        public int iBoxID;
        public int iQulity;
        public int iProgress;
        /// <summary>
        /// State codes used in this code: 1 means claimable, 2 means not yet reached, and any other
        /// value, such as the 0 that OnReceiveDrawBox writes, counts as claimed.
        /// </summary>
        public byte iState;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szName = new byte[16];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szIntroduce = new byte[64];

        public bool UnComplate { get { return iState == 2; } }
        public bool Drawable { get { return iState == 1; } }
        public string Name
        {
            get
            {
                return PackageReader.bytes2string(szName);
            }
        }
        public string Introduce
        {
            get
            {
                return PackageReader.bytes2string(szIntroduce);
            }
        }
    }
    public class MSG_GP_S_RecharegeInfo : PackageReader
    {
        /// <summary>
        /// The default of 2 makes IsOpened false until a state packet overwrites it.
        /// </summary>
        public byte bDraw=2;        //0.可领取 1已领取 2进行中
        public int iError;
        public string szTime;
        public int iCurProgress;
        public int iCount;
        public int iHisCount;
        public List<RechargeBoxItem> lstBox;
        public List<RewardItem> rewards;
        public bool IsOpened
        {
            get { return bDraw != 2; }
        }
        public bool Drawable { get { return bDraw == 0; } }
        /// <summary>
        /// Reads an error int first. Only when it is zero do a 64-byte time text, the current
        /// progress, the box count, the history count and then that many boxes and reward records
        /// follow. On error only progress, count and box list are reset; szTime, iHisCount and
        /// rewards keep their earlier values.
        /// </summary>
        public override void Read(CustomProtocolReader reader)
        {
            iError = reader.ReadInt32();
            if (iError != 0)
            {
                iCurProgress = 0;
                iCount = 0;
                lstBox = null;
                return;
            }
            byte[] time = reader.ReadBytes(64);
            szTime = bytes2string(time);
            iCurProgress = reader.ReadInt32();
            iCount = reader.ReadInt32();
            iHisCount = reader.ReadInt32();

            if (iCount > 0)
            {
                var tempitem = new RechargeBoxItem();
                lstBox = reader.ReadStructArray<RechargeBoxItem>(iCount,tempitem.GetType());
            }
            else
                lstBox = null;
            // When iHisCount is 0 the rewards field is left as it was, not cleared.
            if(iHisCount>0)
            {
                var temp = new RewardItem();
                rewards = reader.ReadStructArray<RewardItem>(iHisCount, temp.GetType());
            }
        }
        /// <summary>
        /// Returns false and changes nothing for a null or empty list. Otherwise, when no history
        /// is held, it adopts the passed list itself, so later AddRange calls also grow that list;
        /// when history exists it appends. Either way iHisCount ends equal to the total, for
        /// example 5 held plus 2 new gives 7.
        /// </summary>
        public bool AddRewards(ref List<RewardItem> items)
        {
            if (items == null || items.Count == 0)
                return false;
            if (rewards == null)
            {
                rewards = items;
                iHisCount = rewards.Count;
            }
            else
            {
                rewards.AddRange(items);
                iHisCount = rewards.Count;
            }
            return true;
        }
    }
    /// <summary>
    /// Request body for drawing a box, made only of the 4-byte box id.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_C_RechargeDrawBox
    {
        public int iBoxID;
    }
    public class MSG_GP_S_RechargeReceiveReward : RewardReceived
    {
    }
    /// <summary>
    /// Raised after an info reply parses with error 0; it carries no data.
    /// </summary>
    public class NotifyOpenRechargeBoxMain : Common.IDestroy, EventHandleModel.IEvent
    {
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyOpenRechargeBoxMain; }
        }

        public string ToSring()
        {
            return HallEvent.HNHallEventID.NotifyOpenRechargeBoxMain.ToString();
        }
        public void DestroySelf()
        {

        }
    }
    public class NotifyRechargeBoxUpdateData : Common.IDestroy, EventHandleModel.IEvent
    {
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyRechargeBoxUpdateData; }
        }

        public string ToSring()
        {
            return HallEvent.HNHallEventID.NotifyRechargeBoxUpdateData.ToString();
        }
        public void DestroySelf()
        {

        }
        /// <summary>
        /// Id of the box that was just claimed.
        /// </summary>
        public int bid;
    }
    /// <summary>
    /// Raised after a state reply has written bDraw.
    /// </summary>
    public class NotifyRechargeBoxState : Common.IDestroy, EventHandleModel.IEvent
    {
        public System.Enum EventType
        {
            get { return HallEvent.HNHallEventID.NotifyRechargeBoxState; }
        }

        public string ToSring()
        {
            return HallEvent.HNHallEventID.NotifyRechargeBoxState.ToString();
        }
        public void DestroySelf()
        {

        }
    }
    public class RechargeBoxContent : ActivityContent
    {
        const uint MDM_GP_Week_Recharg = 170;
        const uint ASS_GP_Week_Recharg_State = 1;
        const uint ASS_GP_Week_Recharg_Info = 2;
        const uint ASS_GP_Week_Recharg_Get_Box = 3;

        GameObject _MainDialog;
        /// <summary>
        /// A single instance shared by reference with every window made by CreateMainDialog.
        /// ClearData replaces it, so windows created earlier keep the old object.
        /// </summary>
        MSG_GP_S_RecharegeInfo _RechargeInfo = new MSG_GP_S_RecharegeInfo();
        public RechargeBoxContent()
            : base()
        {
            BindProto();
        }
        /// <summary>
        /// Loads the dialog prefab from the "activity/rechargebox" bundle once and caches it. Each
        /// call then instantiates a fresh copy and wires the shared info into its RechargeBoxMain.
        /// Returns null if the bundle, the prefab or the instance cannot be obtained.
        /// </summary>
        public override Transform CreateMainDialog(object o)
        {
            if (_MainDialog == null)
            {
                AssetBundle ab = LoadAsssetBundle("activity/rechargebox");
                if (ab != null)
                {
                    _MainDialog = ab.LoadAsset<GameObject>("RechargeBox");
                    // Unload(false) frees the bundle but keeps the prefab that was already loaded
                    // from it.
                    ab.Unload(false);
                    GameObject.DestroyImmediate(ab);
                }
            }
            if (_MainDialog != null)
            {
                Transform _Created = null;
                GameObject dialog = GameObject.Instantiate(_MainDialog);
                if (dialog != null)
                {

                    var mgr = dialog.GetComponent<RechargeBoxMain>();
                    if (mgr != null)
                    {
                        mgr.RecharegeInfoData = _RechargeInfo;
                    }
                    _Created = dialog.transform;
                    return _Created;
                }
            }
            return null;
        }
        public override void OnLeaveHall()
        {
            if (_MainDialog != null)
            {
                // Passing true allows destroying the cached prefab asset; the next
                // CreateMainDialog loads it again from the bundle.
                GameObject.DestroyImmediate(_MainDialog, true);
                _MainDialog = null;
            }
        }
        /// <summary>
        /// The activity counts as open once the server reports any bDraw other than 2.
        /// </summary>
        public override bool IsOpened()
        {
            return _RechargeInfo.IsOpened;
        }
        public bool Drawable()
        {
            return _RechargeInfo.Drawable;
        }
        public override void Dispose()
        {
            UnBindProto();
        }
        void BindProto()
        {
            AddProcess(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_State, OnReceiveRechargeState);
            AddProcess(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_Info, OnReceiveRecharegeInfo);
            AddProcess(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_Get_Box, OnReceiveDrawBox);
        }
        void UnBindProto()
        {
            RemoveProcess(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_State);
            RemoveProcess(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_Info);
            RemoveProcess(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_Get_Box);
        }
        static public void OnSendRechargeState()
        {
            SendData(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_State);
        }
        /// <summary>
        /// The state reply payload is a single byte, copied straight into bDraw.
        /// </summary>
        void OnReceiveRechargeState(Common.IProtocol package)
        {
            byte[] d = package.GetData();
            _RechargeInfo.bDraw = d[0];
            NotifyRechargeBoxState nd = new NotifyRechargeBoxState();
            PushEvent(nd);
        }
        static public void OnSendRechargeInfo()
        {
            SendData(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_Info);
        }
        void OnReceiveRecharegeInfo(Common.IProtocol package)
        {
            // On success the main window is asked to open. On error the code is shown in a
            // MessageBox dispatched through Loom.DispatchToMainThread so that the UI call runs on
            // Unity's main thread.
            _RechargeInfo.ReadFromProtocol(package);
            if (_RechargeInfo.iError == 0)
            {
                NotifyOpenRechargeBoxMain nd = new NotifyOpenRechargeBoxMain();
                PushEvent(nd);
            }
            else
            {
                Loom.DispatchToMainThread(() => { MessageBox.ShowError((uint)_RechargeInfo.iError); }, false, true);
            }
        }
        static public void SendDrawBox(int boxId)
        {
            MSG_GP_C_RechargeDrawBox ms = new MSG_GP_C_RechargeDrawBox();
            ms.iBoxID = boxId;
            SendData(MDM_GP_Week_Recharg, ASS_GP_Week_Recharg_Get_Box,ms);
        }
        /// <summary>
        /// The reply starts with the box id and continues with a RewardReceived body read from the
        /// same reader.
        /// </summary>
        void OnReceiveDrawBox(Common.IProtocol package)
        {
            byte[] buffer = package.GetData();
            CustomProtocolReader reader = new CustomProtocolReader();
            reader.ResponseData = buffer;
            int boxid = reader.ReadInt32();
            MSG_GP_S_RechargeReceiveReward buy = new MSG_GP_S_RechargeReceiveReward();
            buy.Read(reader);
            // On success the matching box gets state 0 (claimed), the reward popup event is raised
            // with the whole reply, the rewards join the history and NotifyRechargeBoxUpdateData
            // makes open windows redraw.
            if (buy.error == 0)
            {
                var item = _RechargeInfo.lstBox;
                if (item != null)
                {
                    foreach (var x in item)
                    {
                        if (x.iBoxID == boxid)
                        {
                            x.iState = 0;
                            break;
                        }
                    }
                }

                PushEvent(new NotifyShowActivityRewards() { _ReceivedRewards = buy });
                // When the history is empty, the reply's own reward list becomes the history
                // object.
                _RechargeInfo.AddRewards(ref buy.rewards);
                PushEvent(new NotifyRechargeBoxUpdateData() { bid=boxid });
                
            }
            else
            {
                Loom.DispatchToMainThread(() => { MessageBox.ShowError((uint)buy.error); }, false, true);
            }
        }
        /// <summary>
        /// Only the first entry into the hall requests the state.
        /// </summary>
        public override void OnEnterHall(bool bFristEnter)
        {
            if(bFristEnter)
            {
                OnSendRechargeState();
            }
        }
        /// <summary>
        /// A fresh object has bDraw 2, so IsOpened reports false until a new state reply arrives.
        /// </summary>
        public override void ClearData()
        {
            _RechargeInfo = new MSG_GP_S_RecharegeInfo();
        }
    }
}
