/*
 * A page with a notice tab and an activity tab, a left grid bound as an ActiveButtonBar, and a
 * right display panel. Clicking a tab slides ButtonHandle there over 0.2 seconds with both tab
 * buttons disabled, then swaps sprites and panels. The notice tab selects the first grid item and
 * rebuilds the list from ActiveContent, or requests the list if it is empty; the activity tab
 * hides every grid item. The back button resets to the notice tab and clears the content lists.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using HallInterface;
using DG.Tweening;
using EventHandleModel;
using Tools;

namespace HallInterface
{
    public class ActiveView : CellInteraction.UIPageBase
    {
        private enum ShowType
        {
            ACTIVE,
            NOTICE,
        }

        private ActiveContent _Content;
        private Button Return;
        private Image ImageActive;
        private Image ImageNotice;
        private Button ButtonActive;
        private Button ButtonNotice;
        private Transform ButtonHandle;
        private Transform Grid;
        private GameObject ButtonItem;
        private Text TextShowContent;
        private Image ImageShowContent;
        private ActiveButtonBar ButtonBar;
        private GameObject NoticeShow;
        private GameObject ActiveShow;
        public Sprite[] ActiveSprites;
        public Sprite[] Noticesprites;
        private ShowType showType;
        protected override void Init()
        {
            base.Init();
            type = CellInteraction.UIType.Fixed;
            uiCollider = CellInteraction.UICollider.Fuzzy;
            mode = CellInteraction.UIMode.HideOther;
            // The page starts on the notice tab, which matches ActiveContent requesting notices on
            // entry.
            showType = ShowType.NOTICE;
            _Content = GameController.Instance.GetContent<ActiveContent>();
        }

        protected override void Awake()
        {
            base.Awake();
            // The listener is added in Awake and removed in OnDestroy, so it lives for the page
            // object's whole lifetime.
            AddLsitener();
        }
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            ButtonBar = Bind<ActiveButtonBar>(transform.Find("LeftPanel"));
            ButtonActive = RichBehaver.SearchChild<Button>(transform, "TopPanel/Title/ImageActive");
            ButtonNotice = RichBehaver.SearchChild<Button>(transform, "TopPanel/Title/ImageNotice");
            ImageActive = RichBehaver.SearchChild<Image>(ButtonActive.transform, "Image");
            ImageNotice = RichBehaver.SearchChild<Image>(ButtonNotice.transform, "Image");
            ButtonHandle = RichBehaver.SearchChild<Transform>(transform, "TopPanel/Title/ButtonHandle");

            Grid = RichBehaver.SearchChild<Transform>(transform, "LeftPanel/Mask/Grid");
            // The grid's own ButtonItem child is a grid item and also the template that
            // ShowNoticeList clones.
            ButtonItem = RichBehaver.SearchChild<Transform>(transform, "LeftPanel/Mask/Grid/ButtonItem").gameObject;

            NoticeShow = transform.Find("RightPanel/Notice").gameObject;
            ActiveShow = transform.Find("RightPanel/Active").gameObject;


            TextShowContent = RichBehaver.SearchChild<Text>(transform, "RightPanel/Notice/Mask/ShowText");
            ImageShowContent = RichBehaver.SearchChild<Image>(transform, "RightPanel/Active/ShowImage");
            Return = RichBehaver.SearchChild<Button>(transform, "ButtonBack");
        }

        protected override void EventBind()
        {
            base.EventBind();
            ButtonActive.onClick.AddListener(ButtonActiveOnClick);
            ButtonNotice.onClick.AddListener(ButtonNoticeOnClick);
            Return.onClick.AddListener(ActiveBindEvent);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonActive.onClick.RemoveListener(ButtonActiveOnClick);
            ButtonNotice.onClick.RemoveListener(ButtonNoticeOnClick);
            Return.onClick.RemoveListener(ActiveBindEvent);
        }

        private void AddLsitener()
        {
            AddListenEvent(HallEvent.HNHallEventID.Notice_ShowNotice_Event, NotcieShowListResult, false);
        }

        private void RemoveListener()
        {
            // Returns early when the EventCenter instance is null, so nothing is removed.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            RemoveListenEvent(HallEvent.HNHallEventID.Notice_ShowNotice_Event, NotcieShowListResult, false);
        }

        private void ButtonNoticeOnClick()
        {
            // A click on the tab already shown is ignored. Otherwise showType is set before the
            // animation, and the completion handler uses it to choose its branch.
            if (showType == ShowType.NOTICE)
            {
                return;
            }
            showType = ShowType.NOTICE;
            TextColorChange(ImageNotice.transform.parent.localPosition, 0);
        }

        private void ButtonActiveOnClick()
        {
            if (showType == ShowType.ACTIVE)
            {
                return;
            }
            showType = ShowType.ACTIVE;
            TextColorChange(ImageActive.transform.parent.localPosition, 0);
        }

        /// <summary>
        /// Both tab buttons are disabled for the 0.2 second move, so a second click cannot start
        /// another tween. The completion handler turns them back on.
        /// </summary>
        private void TextColorChange(Vector3 destPos, int RankType)
        {
            ButtonActive.enabled = false;
            ButtonNotice.enabled = false;
            ButtonHandle.DOLocalMove(destPos, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                TextColorChanggeAndSendData(RankType);
            });
        }

        private void TextColorChanggeAndSendData(int RankType)
        {
            ButtonActive.enabled = true;
            ButtonNotice.enabled = true;
            if (showType == ShowType.NOTICE)
            {
                // In both sprite arrays, index 0 is the shown tab's look and index 1 the other
                // tab's. Each array needs at least two entries.
                ImageNotice.sprite = Noticesprites[0];
                ImageActive.sprite = ActiveSprites[1];

                NoticeShow.SetActive(true);
                ActiveShow.SetActive(false);

                // Grid child 0 must exist here, because it is reselected before the list is
                // rebuilt.
                Grid.GetChild(0).GetComponent<ActiveButtonBarItem>().SelectItem(Grid.GetChild(0).GetComponent<ActiveButtonBarItem>());
                // Cached notices are reused. An empty list sends a request instead, and its result
                // event later calls ShowNoticeList.
                if (_Content.NoticeButtonList.Count > 0)
                {
                    ShowNoticeList();
                }
                else
                {
                    _Content.NoticeLsitRequest();
                }
            }
            else
            {
                ImageNotice.sprite = Noticesprites[1];
                ImageActive.sprite = ActiveSprites[0];

                NoticeShow.SetActive(false);
                ActiveShow.SetActive(true);

                // Hides every grid child, template included. SetData reactivates reused children
                // when notices are shown again.
                for (int i = 0; i < Grid.childCount; i++)
                {
                    Grid.GetChild(i).gameObject.SetActive(false);
                }
                
                
            }
        }

        private void NotcieShowListResult(IEvent evt)
        {
            ShowNoticeList();
        }
        /// <summary>
        ///显示公告  title
        /// </summary>
        private void ShowNoticeList()
        {
            // Existing children are reused by index and extra ones are cloned; surplus children
            // from a longer earlier list are hidden.
            for (int i = _Content.NoticeButtonList.Count; i < Grid.childCount; i++)
            {
                Grid.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i <_Content.NoticeButtonList.Count; i++)
            {

                // Child i exists when i is at most childCount - 1. With 2 children and 3 notices,
                // items 0 and 1 get SetData, and item 2 is cloned and appended last, so its index
                // is 2.
                if (i <= Grid.childCount-1)
                {
                    Grid.GetChild(i).GetComponent<ActiveButtonBarItem>().SetData(i, _Content.NoticeButtonList[i], _Content.NoticeContentLsit[i], TextShowContent);
                }
                else
                {
                    ActiveButtonBarItem tempItem = ActiveButtonBarItem.GetIntance(ButtonItem, Grid, i, _Content.NoticeButtonList[i], _Content.NoticeContentLsit[i], TextShowContent);

                    
                }
            }
        }

        public override void ActiveBindEvent()
        {
            // Switches back to the notice tab directly, without the slide animation.
            if (showType != ShowType.NOTICE)
            {
                showType = ShowType.NOTICE;
                ActiveShow.SetActive(false);
                NoticeShow.SetActive(true);
                ButtonHandle.localPosition = ImageNotice.transform.parent.localPosition;
                ImageNotice.sprite = Noticesprites[0];
                ImageActive.sprite = ActiveSprites[1];
            }

            var _selectItem = Grid.GetChild(0);
            // The first item is reselected only when notices are loaded, so the first notice is
            // shown when the page is reopened.
            if (_selectItem != null && _Content.NoticeButtonList.Count >0)
            {
                _selectItem.GetComponent<ActiveButtonBarItem>().SelectItem(_selectItem.GetComponent<ActiveButtonBarItem>());
            }
            // The lists are cleared because replies append, so the next entry request refills them
            // rather than duplicating entries.
            _Content.NoticeButtonList.Clear();
            _Content.NoticeContentLsit.Clear();
            base.ActiveBindEvent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Leaving the page hides the activity red point when that module exists.
            if (GameController.Instance.GetContent<RedPointContent>() != null)
            {
                GameController.Instance.GetContent<RedPointContent>().HideRedPoint(RedPointEnum.ActivityRedPoint);
            }
        }
        private void OnDestroy()
        {
            RemoveListener();
        }
    }
}
