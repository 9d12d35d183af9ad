/*
 * Queues activity dialogs raised by hall events and shows them one at a time under _Root. The
 * event handlers ask the reward content objects to create dialog instances and add them to the
 * queue with PushActivity. Update moves the head of the queue onto _Root only when no dialog is
 * current. The remove-window event destroys the current dialog, so the next queued one appears on
 * a later frame. The reward event shows a reward popup instead, and its confirm callback syncs
 * user data. Awake subscribes to six events and OnDestroy unsubscribes the same six.
 */
using System;
using System.Collections.Generic;
using Common;
using HallEvent;
using UnityEngine;
using EventHandleModel;
using Tools;

namespace RewardsInterface
{
    /// <summary>
    /// 用于管理当前所有打开的面板状态
    /// </summary>
    public class ActivityManager : RichBehaver
    {
        /// <summary>
        /// 活动面板挂载的节点
        /// </summary>
        public Transform _Root;
        /// <summary>
        /// 活动管理器内容
        /// </summary>
        private RewardsContent _Content;
        /// <summary>
        /// 记录当前窗口
        /// </summary>
        private Transform _CurrentDialog;
        // 记录当前队列窗口
        private int _DialogCount;
        /// <summary>
        /// Pending dialogs in arrival order; index 0 is shown next.
        /// </summary>
        private List<Transform> _ActivityDialogList = new List<Transform>();
        public ActivityManager()
        {
            
        }
        void Awake()
        {
            // Cached once here, and every handler reaches the content objects through this
            // reference.
            _Content = GameController.Instance.RewardContent;
            this.AddListenEvent(HNHallEventID.NotifyEnterActiviyDialog,OnNotifyEnterActivityDialog);
            this.AddListenEvent(HNHallEventID.NotifyOpen7DaysReward,OnNotifyOpen7DaysReward);
            AddListenEvent(HNHallEventID.NotifyShowActivityReward,OnNotifyShowActivityReward);
            AddListenEvent(HNHallEventID.NotifyOpenHandselRankMain,OnNotifyOpenHandselRankMain);
            // 删除当前面板的消息
            AddListenEvent(HNHallEventID.NotifyRemoveActivityWindow,OnRemoveActivityWindow);
            // 打开充值宝箱
            AddListenEvent(HNHallEventID.NotifyOpenRechargeBoxMain,OnOpenRechargeBoxMain);
        }
       

        void OnDestroy()
        {
            RemoveListenEvent(HNHallEventID.NotifyEnterActiviyDialog,OnNotifyEnterActivityDialog);
            RemoveListenEvent(HNHallEventID.NotifyOpen7DaysReward,OnNotifyOpen7DaysReward);
            RemoveListenEvent(HNHallEventID.NotifyShowActivityReward,OnNotifyShowActivityReward);
            RemoveListenEvent(HNHallEventID.NotifyOpenHandselRankMain,OnNotifyOpenHandselRankMain);
            RemoveListenEvent(HNHallEventID.NotifyRemoveActivityWindow,OnRemoveActivityWindow);
            RemoveListenEvent(HNHallEventID.NotifyOpenRechargeBoxMain,OnOpenRechargeBoxMain);
        }

        void OnOpenRechargeBoxMain(IEvent evt)
        {
            TextTipView.Instance.Hide();
            // Only an opened activity gets a dialog. Otherwise a message box is shown and nothing
            // is queued.
            if(_Content.RechargeBoxContent.IsOpened())
            {
                Transform mdialog = _Content.RechargeBoxContent.CreateMainDialog(null);
                if (mdialog !=null)
                {
                    PushActivity(mdialog);
                }
        
            }
            else
            {
                MessageBox.Show("充值寻宝暂未开启");
            }  
        }

        void OnRemoveActivityWindow(IEvent evt)
        {
            PopWindow();
        }

        void PopWindow()
        {
            if(_CurrentDialog != null)
            {
                // Destroying the current dialog and clearing the field is what allows Update to
                // attach the next queued dialog.
                DestroyObject(_CurrentDialog.gameObject);
                _CurrentDialog = null;
            }
        }

        void OnNotifyShowActivityReward(IEvent evt)
        {
            NotifyShowActivityRewards rewardObject = evt as NotifyShowActivityRewards;
            RewardReceived rd = rewardObject._ReceivedRewards;
            // Nothing is shown when the reward list is missing or empty, or when the error code is
            // non-zero.
            if(null == rd.rewards || rd.error !=0 || rd.rewards.Count == 0)
            {
                return;
            }
            bool freeHead = false;
            // The parse sets freeHead through the ref argument, and the confirm callback below
            // captures it.
            List<HallUI.HallItem> rewards = rd.ParseRewardToShowData(ref freeHead);
            
            UserInterface.MSG_GP_S_UserSyncData syncData =rd.sync;
            // The callback runs when the popup is confirmed. It applies the server's sync data to
            // the user detail and calls SendExtHead only if freeHead was set.
            CellInteraction.PopReward.ShowReward(()=>{
                GameController.Instance.UserContent.Detail.SyncUserData(syncData);
                if(freeHead)
                {
                    _Content.gameController.UserContent.SendExtHead();
                }

            },"确认收下",ref rewards);


        }

        void OnNotifyEnterActivityDialog(IEvent evt)
        {
            // Asks the shared reward content to run its enter-hall handling with the first-entry
            // flag set.
            GameController.Instance.RewardContent.OnEnterHall(true);
        }

        void OnNotifyOpenHandselRankMain(IEvent evt)
        {
            NotifyOpenHandselRankMain hcEvent = evt as NotifyOpenHandselRankMain;
            TextTipView.Instance.Hide();
            if(_Content.HandselRankContent.IsOpened())
            {
                GameController.Instance.PrintMsg("接收到消息需要打开周周乐");
                Transform mDialog = _Content.HandselRankContent.CreateMainDialog(null);
                if(mDialog != null)
                {
                    PushActivity(mDialog);
                }
            }
            else
            {
                MessageBox.Show("彩金排行榜暂未开启");
            }
        }

        void OnNotifyOpen7DaysReward(IEvent evt)
        {
            // This handler queues the dialog without first checking IsOpened, unlike the two other
            // dialog handlers.
            Transform mDialog = _Content.Login7DaysRewardContent.CreateMainDialog(null);
            if(mDialog != null)
            {
                PushActivity(mDialog);
            }
        }

        void PushActivity(Transform acitivity)
        {
            GameController.Instance.PrintMsg("添加一个活动窗口");
            _ActivityDialogList.Add(acitivity);
            // _DialogCount always mirrors the queue length, and Update tests it together with the
            // list count.
            _DialogCount = _ActivityDialogList.Count;
        }


        void OnEnable()
       {
           
       }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // A dialog is attached only when something is queued, no dialog is on screen and _Root
            // is set. While _Root is null, dialogs wait in the queue.
            if(_DialogCount > 0 && _CurrentDialog == null && _Root !=null && _ActivityDialogList.Count > 0)
            {
                _CurrentDialog = _ActivityDialogList[0];
                AttachTransform(_CurrentDialog);
                // The head is removed once it becomes current, and _DialogCount is then resynced.
                _ActivityDialogList.RemoveAt(0);
                _DialogCount = _ActivityDialogList.Count;
                GameController.Instance.PrintMsg("当前窗口数量：" + _DialogCount);
            }

        }

        void AttachTransform(Transform trans)
        {
            if(null != trans && _Root !=null)
            {
                trans.SetParent(_Root);
                // Scale and position are reset relative to _Root, so the dialog sits at the root's
                // origin wherever it was instantiated.
                trans.localScale = Vector3.one;
                trans.localPosition = Vector3.zero;
                _CurrentDialog = trans;
                GameController.Instance.PrintMsg("附加到活动界面:" + trans.name);
            }
        }

    }

}
