/*
 * Shows the handsel rank window, with this-week and last-week tabs, a list of ranked players, the
 * player's own rank, a game icon and a button for claiming last week's reward. Awake picks the
 * opening tab from the content's Status. PageSwitch animates the tab and calls SwitchPage when
 * done, which sets _CurrentPage and a dirty flag that Update turns into one RefreshUI call.
 * Clicking a tab with no data sends a request and shows a wait tip; the content's data-update
 * event then hides the tip and retries the tab. Rank rows are pooled and filled by a coroutine
 * that staggers newly created rows.
 */
using System;
using Tools;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Spine.Unity;
using System.Collections;

namespace RewardsInterface.HandselRank
{
    public class MainWindow : ActivityWindow
    {
        public Button _BtnClose;
        public Button _BtnReceive;

        public Transform _RankListRoot;
        public GameObject _RankItemTemplate;
        public GameObject _GameIconRoot;
        public Text _MyRank;
        public Text _Introduce;
        public GameObject _ItemTemplate;
        public PageSwitch _Switcher;

        /// <summary>
        /// Pool of rank rows; it only grows, and rows beyond the current list are hidden rather
        /// than destroyed.
        /// </summary>
        List<HandselRankItem> _Items = new List<HandselRankItem>();
        HandselRankContent _Content;

        /// <summary>
        /// Material the receive button's graphic has at Awake. It is applied when the button is
        /// disabled, while the enabled state uses null, which is Unity's default material.
        /// </summary>
        Material _GreyMaterial;
        SkeletonGraphic _SpinePlayer;

        /// <summary>
        /// Set to request a refresh and consumed in Update, so RefreshUI runs at most once per
        /// frame.
        /// </summary>
        bool bDirety;
        /// <summary>
        /// Stays kPageUnknow until a page switch completes, and RefreshUI treats that state like
        /// this week.
        /// </summary>
        PageType _CurrentPage = PageType.kPageUnknow;

        void Awake()
        {
            if (_BtnClose != null)
            {
                _BtnClose.onClick.AddListener(OnCloseClick);
            }

            if (_BtnReceive != null)
            {
                // Captured before any state change, so it keeps the prefab's material.
                _GreyMaterial = _BtnReceive.targetGraphic.material;
                _BtnReceive.onClick.AddListener(OnReceiveClick);
            }

            _Content = GameController.Instance.RewardContent.HandselRankContent;
            // Forces a first refresh even when Status is neither 1 nor 2 and no tab switch
            // happens.
            bDirety = true;

            // Set before the SwitchPage calls below so the completion callback reaches this
            // window.
            _Switcher._SwitchListener = SwitchPage;
            _Switcher._BtnCurWeek.onClick.AddListener(OnCurPageClick);
            _Switcher._BtnPreWeek.onClick.AddListener(OnPrePageClick);

            if (_Content.Status == 1)//本周榜
            {
                // A duration of 0 jumps the slider, but _CurrentPage still updates only in the
                // tween's completion callback.
                _Switcher.SwitchPage(PageType.kPageThisWeek, 0);
            }
            else if (_Content.Status == 2)
            {
                _Switcher.SwitchPage(PageType.kPagePreWeek, 0);
            }
        }

        void OnCurPageClick()
        {
            DirectPage(PageType.kPageThisWeek);
        }

        void OnPrePageClick()
        {
            DirectPage(PageType.kPagePreWeek);
        }

        void DirectPage(PageType kPage)
        {
            // Clicking the tab already shown does nothing.
            if (kPage != _CurrentPage)
            {
                if (kPage == PageType.kPagePreWeek)
                {
                    // With no data yet, this shows the wait tip and requests it; OnDataUpdate
                    // calls back into DirectPage once the reply arrives.
                    if (_Content.PreData == null)
                    {
                        TextTipView.Instance.Show();
                        HandselRankContent.SendPreRank();
                    }
                    else if (!_Content.PreData.Opened)
                    {
                        MessageBox.Show("上周榜暂未开启");
                    }
                    else
                    {
                        // The page changes only when the tween finishes, through SwitchPage.
                        _Switcher.SwitchPage(kPage, 0.2f);
                    }
                }
                else
                {
                    if (_Content.Data == null)
                    {
                        TextTipView.Instance.Show();
                        HandselRankContent.SendDataList();
                    }
                    else if (!_Content.Data.Opened)
                    {
                        MessageBox.Show("本周榜暂未开启");
                    }
                    else
                    {
                        _Switcher.SwitchPage(kPage, 0.2f);
                    }
                }
            }
        }

        void SetReceivedEnable(bool bEnable)
        {
            if (_BtnReceive != null)
            {
                // The claim button applies to last week only, so it is hidden on this week's tab.
                if (_CurrentPage == PageType.kPageThisWeek)
                {
                    _BtnReceive.gameObject.SetActive(false);
                }
                else
                {
                    if (_Content.PreData != null)
                    {
                        var LBL = _BtnReceive.transform.GetComponentInChildren<Text>();
                        if (LBL != null)
                        {
                            int st = _Content.PreData.cCanGetReward;
                            // The label comes from cCanGetReward: 1 means claimable, 2 means not
                            // claimable, and any other value means already claimed.
                            string strSt = (st == 1) ? "可领取" : ((st == 2) ? "不可领取" : "已领取");
                            LBL.text = strSt;
                        }
                    }

                    // Disabling the Button component blocks clicks, and the material swap gives
                    // the disabled look.
                    _BtnReceive.enabled = bEnable;
                    _BtnReceive.targetGraphic.material = bEnable ? null : _GreyMaterial;
                    // This branch is also reached with kPageUnknow, so the button is shown there
                    // too.
                    _BtnReceive.gameObject.SetActive(true);
                }
            }
        }

        private void SwitchPage(PageType page)
        {
            // Re-selecting the same page leaves the dirty flag alone.
            if (_CurrentPage != page)
            {
                _CurrentPage = page;
                bDirety = true;
            }
        }

        void TestData()
        {
            HandselProtocol.MSG_GP_SC_HandSelData data = new HandselProtocol.MSG_GP_SC_HandSelData();
            data.iGameID = 33000402;
            data.cSelfRank = 3;
            data.cCanGetReward = 0;
            data.iItemCount = 5;
            data._Items = new List<HandselProtocol.HandSelRankItemData>(10);

            data._Items.Add(CreateItemData(1, 1, 685678475, "沈万三"));
            data._Items.Add(CreateItemData(2, 2, 022222867, "王百万"));
            data._Items.Add(CreateItemData(3, 3, 000345222, "李富贵"));
            data._Items.Add(CreateItemData(4, 4, 100454520, "张员外"));
            data._Items.Add(CreateItemData(5, 5, 000000484, "赵大娘"));

            data._Items.Add(CreateItemData(6, 10051, 008423423, "王大爷"));
            data._Items.Add(CreateItemData(7, 1, 000022342, "张哥"));
            data._Items.Add(CreateItemData(8, 2, 000234234, "王麻子"));
            data._Items.Add(CreateItemData(9, 3, 000000234, "狗蛋儿"));
            data._Items.Add(CreateItemData(10, 4, 000053252, "毛毛"));

            _Content.Data = data;
            bDirety = true;
        }

        HandselProtocol.HandSelRankItemData CreateItemData(byte rank, int logo, long money, string name)
        {
            HandselProtocol.HandSelRankItemData item_data = new HandselProtocol.HandSelRankItemData();
            sbyte[] _gg = Tools.HNNetToolKit.Instance.StringToSbyteArray(name);
            item_data.szName = Tools.HNNetToolKit.Instance.SbyteToByte(_gg);
            item_data.iLogoID = logo;
            item_data.i64Money = money;
            item_data.cRankIndex = rank;

            return item_data;
        }

        private void OnEnable()
        {
            // Paired with the removals in OnDisable, so a hidden window receives no events.
            AddListenEvent(HallEvent.HNHallEventID.NotifyHandselUpdateStatus, OnUpdateRewardStatus, false);

            AddListenEvent(HallEvent.HNHallEventID.NotifyHandselDataUpdate, OnDataUpdate);
        }

        private void OnDisable()
        {
            RemoveListenEvent(HallEvent.HNHallEventID.NotifyHandselUpdateStatus, OnUpdateRewardStatus);

            RemoveListenEvent(HallEvent.HNHallEventID.NotifyHandselDataUpdate, OnDataUpdate);
        }

        private void OnDataUpdate(EventHandleModel.IEvent evt)
        {
            // dataType 1 is this week and 2 is last week; any other value leaves the wait tip
            // showing.
            NotifyHandselDataUpdate update = evt as NotifyHandselDataUpdate;
            if (update.dataType == 1)
            {
                // Opened data moves the window to that tab; otherwise a not-open message is shown
                // in place of the page.
                if (_Content.Data != null && _Content.Data.Opened)
                {
                    TextTipView.Instance.Hide();
                    // DirectPage runs again with the data now present, so it animates the tab
                    // instead of sending another request.
                    DirectPage(PageType.kPageThisWeek);
                }
                else
                {
                    TextTipView.Instance.Hide();
                    MessageBox.Show("本周榜暂未开启");
                }
            }
            else if (update.dataType == 2)
            {
                if (_Content.PreData != null && _Content.PreData.Opened)
                {
                    TextTipView.Instance.Hide();
                    DirectPage(PageType.kPagePreWeek);
                }
                else
                {
                    TextTipView.Instance.Hide();
                    MessageBox.Show("上周榜暂未开启");
                }
            }
        }

        void RefreshUI()
        {
            // kPageUnknow falls to the else branch and shows this week's data.
            if (_CurrentPage == PageType.kPagePreWeek)
            {
                _CurrentShowData = _Content.PreData;
            }
            else
            {
                _CurrentShowData = _Content.Data;
            }

            // Closed or missing data leaves the previous contents on screen.
            if (_CurrentShowData != null && _CurrentShowData.Opened)
            {
                var _data = _CurrentShowData;
                // A rank of 0 means the player is not on the list.
                if (_data.cSelfRank == 0)
                {
                    _MyRank.text = "暂未上榜,再接再励";
                }
                else
                {
                    // Otherwise the text shows the player's own rank and iJkTimes.
                    _MyRank.text = string.Format("您的排名为<color=#FDE88AFF>{0}</color>名\n次数为<color=#FF0000FF>{1}次</color>", _data.cSelfRank, _data.iJkTimes);
                }

                SetGameIcon(_data.iGameID);

                SetReceivedEnable(_CurrentShowData.CanReward);
                StartCoroutine(SetRankList(_data._Items));
            }
        }

        HandselProtocol.MSG_GP_SC_HandSelData _CurrentShowData;
        void SetGameIcon(int gameId)
        {
            if (_GameIconRoot != null)
            {
                // Only the first child is removed, since this method keeps at most one icon under
                // the root.
                if (_GameIconRoot.transform.childCount > 0)
                {
                    var iconGO = _GameIconRoot.transform.GetChild(0);
                    GameObject.DestroyObject(iconGO.gameObject);
                }

                // The prefab name is built from the game id, so game id 1001 gives
                // "SpineAnime/Spine1001". If no such prefab exists, the old icon is already gone
                // and the root stays empty.
                var _iconTemplete = ResourceCacheManager.Instance.GetGameIconByName("SpineAnime/Spine" + gameId);
                if(_iconTemplete == null)
                {
                    return;
                }
                GameObject _go = GameObject.Instantiate(_iconTemplete);
                _SpinePlayer = _go.GetComponent<SkeletonGraphic>();
                if (_SpinePlayer != null)
                {
                    // The animation stays frozen until AnimeFreeze releases it.
                    _SpinePlayer.freeze = true;
                }

                _go.transform.SetParent(_GameIconRoot.transform);
                _go.transform.localScale = Vector3.one;
                _go.transform.localPosition = Vector3.zero;
                StartCoroutine(AnimeFreeze());
            }
        }

        IEnumerator AnimeFreeze()
        {
            // Random.Range with int arguments excludes the upper bound, so the wait is 0 to 29
            // frames.
            int frameCount = UnityEngine.Random.Range(0, 30);
            while (frameCount > 0)
            {
                --frameCount;
                yield return new WaitForEndOfFrame();
            }

            // _SpinePlayer is read at release time, so if a newer icon has replaced it, the newer
            // one is unfrozen.
            if (_SpinePlayer != null)
            {
                _SpinePlayer.freeze = false;
            }

        }

        IEnumerator SetRankList(List<HandselProtocol.HandSelRankItemData> _lst)
        {
            if (_lst != null)
            {
                int _count = _lst.Count;

                bool bNew = false;
                // An empty pool means this is the first fill, so there is a 0.7 s wait before rows
                // appear.
                if (_Items.Count == 0)
                {
                    yield return new WaitForSeconds(0.7f);
                }

                int idx = 0;
                for (idx = 0; idx < _count; ++idx)
                {
                    // bNew stays true once set. That holds because after one row is created, every
                    // later index is also beyond the pool.
                    var _tactical = QueryItemByIndex(idx, ref bNew);
                    if (_tactical != null)
                    {
                        _tactical.ItemData = _lst[idx];
                        // New rows are already active from QueryItemByIndex, and the 0.1 s pause
                        // staggers their appearance; reused rows are just reactivated.
                        if (bNew)
                        {
                            yield return new WaitForSeconds(0.1f);
                        }
                        else
                        {
                            _tactical.gameObject.SetActive(true);
                        }
                    }
                }

                // Hides pooled rows past the end of the list. For example, a pool of 5 and a list
                // of 2 hides rows 2, 3 and 4, while a pool of 3 and a list of 5 creates rows 3 and
                // 4 and hides none.
                _count = _Items.Count;
                for (; idx < _count; ++idx)
                {
                    _Items[idx].gameObject.SetActive(false);
                }
            }
            else
            {
                // A null list hides every pooled row.
                int _count = _Items.Count;
                int idx = 0;
                for (; idx < _count; ++idx)
                {
                    _Items[idx].gameObject.SetActive(false);
                }
            }
        }

        HandselRankItem QueryItemByIndex(int idx, ref bool bnew)
        {
            // For an index past the pool, a row is instantiated from the template, parented under
            // the list root, and has its scale and position reset.
            if (idx >= _Items.Count)
            {
                GameObject _go = GameObject.Instantiate(_ItemTemplate);
                if (_go != null)
                {
                    _go.SetActive(true);
                    _go.transform.SetParent(_RankListRoot);
                    _go.transform.localScale = Vector3.one;
                    _go.transform.localPosition = Vector3.zero;

                    HandselRankItem script = _go.GetComponent<HandselRankItem>();
                    // A copy without HandselRankItem is not pooled and null is returned, so
                    // SetRankList skips that index.
                    if (script != null)
                    {
                        _Items.Add(script);
                        bnew = true;
                        return script;
                    }
                }
                return null;
            }

            return _Items[idx];
        }

        void OnUpdateRewardStatus(EventHandleModel.IEvent evt)
        {
            // Without last week's data there is no claim state to show.
            if (_Content.PreData == null)
            {
                return;
            }
            if (_Content != null)
            {
                SetReceivedEnable(_Content.PreData.CanReward);
            }
        }

        void OnCloseClick()
        {
            CloseWindow();
        }

        void OnReceiveClick()
        {
            // Claims apply to last week's data only, so nothing happens before it arrives.
            if (_Content.PreData == null)
            {
                return;
            }
            if (_Content.PreData.CanReward)
            {
                // Shows the wait tip and sends the claim; HandselRankContent.OnRecvReward handles
                // the reply.
                TextTipView.Instance.Show();
                HandselRankContent.SendReceivedReward();
            }
            else
            {
                MessageBox.Show("奖励已领取");
            }
        }

        void Start()
        {

        }

        void Update()
        {
            if (bDirety)
            {
                // The flag is cleared before RefreshUI, so a request made during the refresh
                // schedules another one.
                bDirety = false;
                RefreshUI();
            }
        }
    }
}
