/*
 * Shows the seven-day login rewards from Login7DaysContent's _DataList and sends claim requests.
 * Start binds the content and fills the reward slots. While the window is enabled, the refresh and
 * get-reward events redraw the slots, and a successful claim shows a reward popup. RefreshUI also
 * records in _Received whether any day is still claimable, and the claim button checks it before
 * sending.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using HallUI;
using CellInteraction;
using UserInterface;

namespace RewardsInterface
{
    namespace Login7DaysReward
    {
        public class MainWindow : ActivityWindow
        {
            public Button _BtnReceived;
            public Button _BtnClose;
            public RewardItem[] _Rewars;
            private Login7DaysContent _Content;
            public GameObject _Frames1_6;
            public GameObject _Frames7;
            public Text _Date;
            public Text _Detail;
            /// <summary>
            /// Set by RefreshUI: true unless some shown item has status 2, the status this window
            /// treats as claimable.
            /// </summary>
            private bool _Received;

            void OnEnable()
            {
                AddListenEvent(HallEvent.HNHallEventID.NotifyGet7DaysRewards, OnReceivedRewards, false);
                AddListenEvent(HallEvent.HNHallEventID.NotifyRefreshLogin7DaysMainWindow, OnRefreshUI, false);
            }

            void OnDisable()
            {
                RemoveListenEvent(HallEvent.HNHallEventID.NotifyGet7DaysRewards, OnReceivedRewards, false);
                RemoveListenEvent(HallEvent.HNHallEventID.NotifyRefreshLogin7DaysMainWindow, OnRefreshUI, false);
            }
            void OnRefreshUI(EventHandleModel.IEvent evt)
            {
                RefreshUI();
            }

            void OnReceivedRewards(EventHandleModel.IEvent evt)
            {
                NotifyGet7DaysReward get7daysReward = evt as NotifyGet7DaysReward;
                // Only a result of 0 refreshes the slots and shows the reward; the user sync data
                // is applied inside the popup's callback rather than immediately.
                if(get7daysReward.RewardData.isGetResult == 0)
                {
                    RefreshUI();
                    HallUI.HallItem item = HallUI.CurrencyItem.CreateItem(get7daysReward.RewardData.mItemData.rewardItemId, get7daysReward.RewardData.mItemData.IconID, get7daysReward.RewardData.mItemData.rewardCount);
                    MSG_GP_S_UserSyncData sync = get7daysReward.SyncData;
                    PopReward.ShowReward(()=> {
                        GameController.Instance.UserContent.Detail.SyncUserData(sync);
                    }, "确认收下", new HallUI.HallItem[] { item });
                }
            }

            private void Awake()
            {
                _BtnClose.onClick.AddListener(OnCloseClick);
                _BtnReceived.onClick.AddListener(OnReceiveClick);
            }

            // Use this for initialization
            void Start()
            {
                _Content = GameController.Instance.RewardContent.Login7DaysRewardContent;
                RefreshUI();
            }

            /// <summary>
            /// 刷新界面，显示7天相关数据
            /// </summary>
            void RefreshUI()
            {
                // Both highlight frames are hidden first, so a day that is no longer claimable
                // loses its frame.
                _Frames7.SetActive(false);
                _Frames1_6.SetActive(false);
                if(_Content != null)
                {
                    MSG_GP_S_7DAY_LOGIN_LIST dataList = _Content._DataList;
                    if (dataList != null)
                    {
                        int Days = _Content._DataList.mItem.Length;
                        int Count = _Rewars.Length;
                        int i = 0;
                        _Received = true;
                        // Fills slots up to the smaller of the item count and the slot count. The
                        // last day uses the separate _Frames7 highlight and other days use
                        // _Frames1_6, moved onto that slot's position. If several items have
                        // status 2, the last of them keeps the frame.
                        for (; i < Days; i++)
                        {
                            if(i < Count)
                            {
                                _Rewars[i].Data = _Content._DataList.mItem[i];
                                if(_Content._DataList.mItem[i].status == 2)
                                {
                                    _Received = false;
                                    //刷新选择框架图像位置
                                    if (i == Days -1)
                                    {
                                        _Frames7.SetActive(true);
                                        _Frames7.transform.localPosition = _Rewars[i].transform.localPosition;
                                    }
                                    else
                                    {
                                        _Frames1_6.SetActive(true);
                                        _Frames1_6.transform.localPosition = _Rewars[i].transform.localPosition;
                                    }  
                                }
                            }else
                            {
                                break;
                            }
                        }
                        // Hides leftover slots: with 7 items and 8 slots, slot 7 is hidden; with 5
                        // slots the first loop stops at 5 and this loop does nothing.
                        for (; i < Count; i++)
                        {
                            _Rewars[i].gameObject.SetActive(false);
                        }

                        _Date.text =  HNNetToolKit.Instance.ByteArrayToString(dataList.szTimeDoc);
                        _Detail.text =  HNNetToolKit.Instance.ByteArrayToString(dataList.szDoc);
                    }
                    else
                    {
                        // Without list data the window closes itself; when _Content is null,
                        // nothing is drawn at all.
                        OnCloseClick();
                    }
                }
            }

            // Update is called once per frame
            void Update()
            {
                
            }

            void OnCloseClick()
            {
                CloseWindow();
            }

            void OnReceiveClick()
            {
                // Relies on _Received from the last refresh, so no request is sent while every
                // shown day is already claimed.
                if(!_Received)
                {
                    if (_Content != null)
                    {
                        _Content.SendGetReward();
                    }
                }else
                {
                    MessageBox.Show("当日已领取");
                }
                
            }
        }
    }
}
