/*
 * Renders the recharge-box activity window from the shared MSG_GP_S_RecharegeInfo. It shows the
 * date, a progress text and fill bar, one RechargeBox per box item spaced along the bar, and the
 * rewards already received. Setting RecharegeInfoData or receiving NotifyRechargeBoxUpdateData,
 * which it listens for only while enabled, just sets a dirty flag. The next Update then runs
 * RefreshUI, which redraws text, boxes, progress and rewards in that order. The order matters
 * because RefreshBoxes sets _MaxProgress, which RefreshProgress reads. Box and reward widgets are
 * cloned from templates in the scene and destroyed when they are rebuilt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CellInteraction;
using RewardsInterface;

namespace NSRechargeReward
{
    public class RechargeBoxMain : ActivityWindow
    {
        [SerializeField] Text _Date;
        [SerializeField] Text _Progress;
        [SerializeField] Image _ProgressBar;
        [SerializeField] GameObject[] _Boxes;

        [SerializeField] GameObject _RootReward;
        [SerializeField] GameObject _RewardTemplate;

        [SerializeField] Text _HelpText;
        [SerializeField] Slider _Slider;

        MSG_GP_S_RecharegeInfo _RechargeInfo;
        RechargeBox[] _RechargeBoxes;
        PopRewardItem[] _RewardItems;
        bool _bDirty;
        /// <summary>
        /// Packs two values: x and y hold the slider's local position, and z holds the progress
        /// bar's width. Start fills them and the box layout reads them.
        /// </summary>
        Vector3 _BarPostion = new Vector3(0f, 0f, 0f);
        /// <summary>
        /// The progress of the last box, used as the goal. It is set only when the boxes are
        /// rebuilt and is reset to 0 when there is no info.
        /// </summary>
        int _MaxProgress;
        public MSG_GP_S_RecharegeInfo RecharegeInfoData
        {
            set
            {
                _RechargeInfo = value;
                Dirty();
            }
        }
        /// <summary>
        /// Unity runs Start before this object's first Update, so the bar metrics are in place
        /// before any layout runs.
        /// </summary>
        void Start()
        {
            RectTransform rt = _Slider.transform as RectTransform;
            _BarPostion = rt.localPosition;
            rt = _ProgressBar.transform as RectTransform;
            _BarPostion.z = rt.sizeDelta.x;
            _HelpText.gameObject.SetActive(false);
        }
        /// <summary>
        /// Opens the diamond page of the shop and closes this window.
        /// </summary>
        public void GoComplate()
        {
            PushEvent(new HallInterface.NotifyEnterShopEvent()
            {
                _PageType = HallInterface.ShopPageType.kPageDiamond
            });
            CloseWindow();
        }
        /// <summary>
        /// Only marks the window dirty, so several events in one frame still cause a single redraw
        /// in Update.
        /// </summary>
        void OnUpdateEvent(EventHandleModel.IEvent evt)
        {
            _bDirty = true;
        }
        void OnEnable()
        {
            AddListenEvent(HallEvent.HNHallEventID.NotifyRechargeBoxUpdateData, OnUpdateEvent);
        }
        void OnDisable()
        {
            RemoveListenEvent(HallEvent.HNHallEventID.NotifyRechargeBoxUpdateData, OnUpdateEvent);
        }
        /// <summary>
        /// Builds sample info with five boxes and five rewards and applies it the same way a
        /// received packet would be applied.
        /// </summary>
        void TestData()
        {
            MSG_GP_S_RecharegeInfo data = new MSG_GP_S_RecharegeInfo();
            data.bDraw = 0;
            data.iCurProgress = 36;
            data.iError = 0;
            data.szTime = "活动时间:2018.01.18-2018.01.25";
            data.iHisCount = 0;

            data.lstBox = new List<RechargeBoxItem>();
            data.lstBox.Add(CreateBoxItem(1000, 0, 6, 0, "青铜宝箱", "金币:888-1888"));
            data.lstBox.Add(CreateBoxItem(1001, 1, 18, 1, "白银宝箱", "金币:1888-3888"));
            data.lstBox.Add(CreateBoxItem(1002, 2, 50, 2, "黄金宝箱", "金币:22888-24888"));
            data.lstBox.Add(CreateBoxItem(1003, 3, 128, 2, "铂金宝箱", "金币:58888-88888"));
            data.lstBox.Add(CreateBoxItem(1004, 4, 324, 2, "至尊宝箱", "金币:188888-288888"));
            data.iCount = data.lstBox.Count;

            data.rewards = new List<RewardItem>();
            data.rewards.Add(CreateRewardItem(1001, 1000, 10014));
            data.rewards.Add(CreateRewardItem(1002, 188, 10004));
            data.rewards.Add(CreateRewardItem(1005, 1, 10032));
            data.rewards.Add(CreateRewardItem(1003, 1, 10030));
            data.rewards.Add(CreateRewardItem(1004, 1, 10031));
            data.iHisCount = data.rewards.Count;

            RecharegeInfoData = data;
        }
        RewardItem CreateRewardItem(int itemid, int count, int iconid)
        {
            return new RewardItem()
            {
                item_id = itemid,
                item_count = count,
                icon_id = iconid
            };
        }
        /// <summary>
        /// Builds a box in memory. The name and introduce text are encoded with Encoding.Default
        /// instead of being read from a packet.
        /// </summary>
        RechargeBoxItem CreateBoxItem(int id, int q, int p, byte s, string name, string intro)
        {
            return new RechargeBoxItem()
            {
                iBoxID = id,
                iQulity = q,
                iProgress = p,
                iState = s,
                szName = System.Text.Encoding.Default.GetBytes(name),
                szIntroduce = System.Text.Encoding.Default.GetBytes(intro)
            };
        }
        void Dirty()
        {
            _bDirty = true;
        }
        void Update()
        {
            if (_bDirty)
            {
                _bDirty = false;
                RefreshUI();
            }
        }
        void RefreshUI()
        {
            RefreshText();
            RefreshBoxes();
            RefreshProgress();
            RefreshRewards();
        }
        void RefreshText()
        {
            if (_RechargeInfo != null)
            {
                _Date.text = _RechargeInfo.szTime;
                // Shows the help text only when the history is empty. RefreshRewards sets it again
                // from the actual reward list later in the same refresh.
                _HelpText.transform.gameObject.SetActive(_RechargeInfo.iHisCount == 0);
            }
            else
            {
                _Date.text = string.Empty;
                _HelpText.transform.gameObject.SetActive(true);
            }
        }
        void RefreshBoxes()
        {
            if (_RechargeInfo != null)
            {
                if (_RechargeInfo.iCount > 0)
                {
                    
                    // Existing widgets are reused only when the count matches. Otherwise all of
                    // them are destroyed and rebuilt.
                    if (_RechargeBoxes != null && _RechargeInfo.iCount == _RechargeBoxes.Length)
                    {
                        int Count = _RechargeInfo.lstBox.Count;
                        for (int i = 0; i < Count; i++)
                        {
                            _RechargeBoxes[i].Data = _RechargeInfo.lstBox[i];
                        }
                    }
                    else
                    {
                        // The last box's progress becomes the goal shown in the progress text.
                        _MaxProgress = _RechargeInfo.lstBox[_RechargeInfo.iCount - 1].iProgress;
                        if (_RechargeBoxes != null)
                        {
                            foreach (var item in _RechargeBoxes)
                            {
                                if (item != null)
                                    GameObject.DestroyObject(item.gameObject);
                            }
                        }
                        _RechargeBoxes = new RechargeBox[_RechargeInfo.iCount];
                        // Example: with a bar width of 600 and 5 boxes, space is 120. Box i then
                        // sits at x = (i+1)*120 - 300 + slider x, which places the boxes at -180,
                        // -60, 60, 180 and 300 from the slider.
                        float space = _BarPostion.z / _RechargeInfo.iCount;
                        int Count = _RechargeInfo.lstBox.Count;
                        for (int i = 0; i < Count; i++)
                        {
                            // The quality value picks the template; CreateBox falls back to the
                            // first template when the quality is out of range.
                            RechargeBox box = CreateBox(_RechargeInfo.lstBox[i].iQulity);
                            if (box != null)
                            {
                                Vector3 vPos = box.transform.localPosition;
                                vPos.x = (i + 1) * space - _BarPostion.z / 2 + _BarPostion.x;
                                box.transform.localPosition = vPos;

                                _RechargeBoxes[i] = box;
                                box.Data = _RechargeInfo.lstBox[i];
                            }
                        }
                    }
                }
            }
            else
            {
                // With no info, all boxes are destroyed and the goal returns to 0.
                _MaxProgress = 0;
                if (_RechargeBoxes != null)
                {
                    foreach (var item in _RechargeBoxes)
                    {
                        if (item != null)
                        {
                            GameObject.DestroyObject(item.gameObject);
                        }
                    }
                    _RechargeBoxes = null;
                }
            }
        }
        /// <summary>
        /// Unlike the boxes, the rewards are always torn down and rebuilt. DestroyImmediate removes
        /// the old clones before the new ones are created.
        /// </summary>
        void RefreshRewards()
        {
            if (_RewardItems != null)
            {
                foreach (var item in _RewardItems)
                {
                    if (item != null)
                        GameObject.DestroyImmediate(item.gameObject);
                }
                _RewardItems = null;
            }
            if (_RechargeInfo != null)
            {
                if (_RechargeInfo.rewards != null && _RechargeInfo.rewards.Count > 0)
                {
                    _RewardItems = new PopRewardItem[_RechargeInfo.rewards.Count];
                    int Count = _RechargeInfo.rewards.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        _RewardItems[i] = CreateReward(_RechargeInfo.rewards[i]);
                    }
                    _HelpText.gameObject.SetActive(false);
                }
                else
                {
                    _HelpText.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// The fill is the share of reached boxes plus a partial share of the current segment. next
        /// is the progress of the first unreached box, pre is the progress of the last reached box
        /// in list order, and precount is how many are reached. Example: boxes 6, 18, 50, 128, 324
        /// with states 0, 1, 2, 2, 2 and current progress 36 give 2/5 + (36-18)/(50-18)/5 = 0.4 +
        /// 0.1125 = 0.5125.
        /// </summary>
        void RefreshProgress()
        {
            if (_RechargeInfo != null)
            {
                int BarCount = _RechargeInfo.lstBox.Count;
                int next = 0, precount = 0, pre = 0;
                foreach(var item in _RechargeInfo.lstBox)
                {
                    if(item.UnComplate && next==0)
                    {
                        next = item.iProgress;
                    }
                    if(!item.UnComplate)
                    {
                        ++precount;
                        pre = item.iProgress;
                    }
                }
                // When every box is reached, next falls back to _MaxProgress. If that equals pre,
                // the partial term is 0, so no division by zero happens.
                next = (next == 0) ? _MaxProgress : next;
                _Progress.text = string.Format("当前进度:{0}/{1}", _RechargeInfo.iCurProgress, _MaxProgress);
                //完成区间
                float Progress = (precount/(BarCount*1.0f));
                float curBar = (next == pre) ? 0f : (_RechargeInfo.iCurProgress - pre)*1.0f / (next - pre);    //当前进度区间
                curBar *= 1f / BarCount;
                Progress += curBar;
                _ProgressBar.fillAmount = Progress;
            }
            else
            {
                _ProgressBar.fillAmount = 0f;
                _Progress.text = string.Format("当前进度:{0}/{1}", 0, _MaxProgress);
            }
        }
        /// <summary>
        /// Clones the reward template under _RootReward and fills it. Returns null for a null item,
        /// for a clone without a PopRewardItem, or when anything throws, in which case the
        /// exception is logged.
        /// </summary>
        PopRewardItem CreateReward(RewardItem item)
        {
            try
            {
                if (item != null)
                {
                    var go = GameObject.Instantiate(_RewardTemplate);
                    go.transform.SetParent(_RootReward.transform);
                    go.SetActive(true);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    PopRewardItem assetitem = go.GetComponent<PopRewardItem>();
                    if (assetitem != null)
                    {
                        assetitem.SetRewardItem(item);
                        return assetitem;
                    }
                    return null;
                }
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Clones the template for the given quality beside the template, at the template's
        /// position; RefreshBoxes then moves it along x. _Boxes[0] is used for any out-of-range
        /// quality.
        /// </summary>
        RechargeBox CreateBox(int Qulity)
        {
            GameObject srcObj = _Boxes[0];
            if (Qulity < _Boxes.Length && Qulity >= 0)
                srcObj = _Boxes[Qulity];
            if (srcObj != null)
            {
                GameObject box = GameObject.Instantiate(srcObj);
                box.transform.SetParent(srcObj.transform.parent);
                box.SetActive(true);
                box.transform.localScale = Vector3.one;
                box.transform.localPosition = srcObj.transform.localPosition;
                return box.GetComponent<RechargeBox>();
            }
            return null;
        }
    }
}
