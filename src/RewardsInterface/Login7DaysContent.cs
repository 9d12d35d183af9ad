/*
 * Drives the seven-day login reward. On construction it registers handlers for message codes 160/3
 * and 160/4, and on entering the hall it requests the reward list. The list reply is unmarshalled
 * into _DataList and an open event is pushed. A claim goes out through SendGetReward; its reply is
 * read, the local list is patched with UpdateDataList, and a reward event carries the result and
 * any user sync data to listeners. The window prefab is loaded from an asset bundle once, cached,
 * and instantiated for each dialog.
 */
using HallUI;
using HallEvent;
using Tools;
using UnityEngine;
using CellInteraction;
using RewardsInterface.Login7DaysReward;
using System.Runtime.InteropServices;

namespace RewardsInterface
{
    public class Login7DaysContent : ActivityContent
    {
        private GameObject _MainDialog;
        public MSG_GP_S_7DAY_LOGIN_LIST _DataList;

        public Login7DaysContent(): base()
        {
            BindPackageListener();
        }

        /// <summary>
        /// Reports the activity as available once a list reply has been handled; until then
        /// _DataList stays null.
        /// </summary>
        public override bool IsOpened()
        {
            return _DataList != null;
        }
        public override Transform CreateMainDialog(object o)
        {
            try
            {
                //主界面不存在则加载
                if(_MainDialog == null)
                {
                    // Only the prefab is kept: Unload(false) releases the bundle but leaves the
                    // already loaded prefab usable, so later calls skip this block.
                    AssetBundle mWindows = LoadAsssetBundle("activity/7dayslogin");
                    if (mWindows != null)
                    {
                        _MainDialog = mWindows.LoadAsset<GameObject>("7DaysLogin");
                        mWindows.Unload(false);
                        UnityEngine.Object.DestroyImmediate(mWindows);
                    }
                }
                //创建界面
                if (_MainDialog != null)
                {
                    Transform trans = null;
                    // Each call makes a new instance from the cached prefab; null is returned if
                    // loading fails or anything throws.
                    GameObject go = Object.Instantiate(_MainDialog);
                    if (go != null)
                    {
                        trans = go.transform;
                        return trans;
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        public override void Dispose()
        {
            RemovePackageListener();
        }

        public void BindPackageListener()
        {
            ModuleContent.AddProcess(160, 3, OnRecvRewardList);
            ModuleContent.AddProcess(160, 4, OnRecvGetReward);
        }

        public void RemovePackageListener()
        {
            ModuleContent.RemoveProcess(160, 3);
            ModuleContent.RemoveProcess(160, 4);
        }

        private void Send7DaysRewardList()
        {
            ModuleContent.SendData(160, 3);
        }
       
        private void OnRecvRewardList(Common.IProtocol package)
        {
            int szPacketSize = Marshal.SizeOf(new MSG_GP_7DAY_LOGIN_ITEM().GetType());
            _DataList = new MSG_GP_S_7DAY_LOGIN_LIST();

            byte[] mPackage = package.GetData();

            // Stops when AssertSize rejects the byte count for the struct type, so no open event
            // is pushed.
            if (!HNNetToolKit.Instance.AssertSize(mPackage.Length, _DataList.GetType()))
                return;

            _DataList = (MSG_GP_S_7DAY_LOGIN_LIST)HNNetToolKit.Instance.BytesToStruct(mPackage, _DataList.GetType());
            NotifyOpen7DaysReward e = new NotifyOpen7DaysReward();
            ModuleContent.PushEvent(e);
        }

        public void SendGetReward()
        {
            ModuleContent.SendData(160, 4);
        }

        private void OnRecvGetReward(Common.IProtocol package)
        {
            MSG_GP_S_7DAY_GETITEM reward = new MSG_GP_S_7DAY_GETITEM();

            byte[] mPackage = package.GetData();
            CustomProtocolReader reader = new CustomProtocolReader();
            reader.ResponseData = mPackage;

            // The reply holds the claim result followed by a user sync struct, read in that order
            // from the same reader. If the sync struct cannot be read, SyncData stays at its
            // default. The list and the event are only touched when the first read succeeds.
            if (reader.ReadStruct<MSG_GP_S_7DAY_GETITEM>(ref reward))
            {
                //7日列表更新
                UpdateDataList();

                NotifyGet7DaysReward evt = new NotifyGet7DaysReward();
                evt.RewardData = reward;
                UserInterface.MSG_GP_S_UserSyncData sync = new UserInterface.MSG_GP_S_UserSyncData();
                if(reader.ReadStruct<UserInterface.MSG_GP_S_UserSyncData>(ref sync))
                {
                    evt.SyncData = sync;
                }

                ModuleContent.PushEvent(evt);
            }
        }

        /// <summary>
        /// 更新7日数据列表,第一个dataList.mItem.status == 2的会更改为已领取（status == 1）
        /// </summary>
        private void UpdateDataList()
        {
            // Example: statuses 1,1,2,0,0,0,0 become 1,1,1,0,0,0,0 and one refresh event is
            // pushed. When no entry has status 2, nothing changes and no event is sent.
            int Day = _DataList.mItem.Length;
            for (int i = 0; i < Day; i++)
            {
                if (_DataList.mItem[i].status == 2) {
                    _DataList.mItem[i].status = 1;
                    //刷新一下界面
                    NotifyRefreshMainWindow evt = new NotifyRefreshMainWindow();
                    ModuleContent.PushEvent(evt);
                    break;
                }
            }
        }

        public override void OnEnterHall(bool bFristEnter)
        {
            Send7DaysRewardList();
        }

        void OnDestroy()
        {
            // Clearing the cache makes the next CreateMainDialog reload the prefab from the
            // bundle.
            if(_MainDialog != null)
            {
                Object.DestroyObject(_MainDialog);
                _MainDialog = null;
            }
        }
    }
}
