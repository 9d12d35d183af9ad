/*
 * Lays out cloned cells in a grid of horizontal pages inside a ScrollRect, and snaps the content
 * to a whole page after each drag. Call SetSize before adding items, because InitInfo derives
 * Column and Row from panelSize and cellSize. AddPanelItem clones ItemTemplate, gives the clone a
 * page, row and column from its insertion index, and places it with ResetItemPos. OnEndDrag
 * compares the release point with the current page's start and runs a MoveTo coroutine. MoveTo
 * slides the content, works out the page it landed on and shows only that page's items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;



namespace HallInterface
{
    public class ScrollPanel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {

        [SerializeField]
        private ScrollPanelItem ItemTemplate;
        private List<ScrollPanelItem> panelItemList;

        private PagingPoint pagingComponent;
        private ScrollRect scrollRect;
        private Vector2 panelSize;
        private Vector2 cellSize;
        private Vector2 startSize;
        /// <summary>
        /// Minimum drag distance, in content units, needed to flip to another page.
        /// </summary>
        int pageChangeValue = 150;
        /// <summary>
        /// Extra gap added after each page, so one page stride is cellSize.x * Column + pageOffset.
        /// </summary>
        int pageOffset = 300;
        //显示面板中ITEM的列数
        private int Column;
        //显示面板中ITEM的行数
        private int Row;
        /// <summary>
        /// Index of the last page, not the page count.
        /// </summary>
        private int Page;
        private int currentPage;
        /// <summary>
        /// Set when a drag starts and cleared when MoveTo lands; while it is true, a new drag
        /// disables the ScrollRect instead of scrolling.
        /// </summary>
        public bool isMoving = false;
        private float startPos;
        private float endPos;

        private void Awake()
        {
            scrollRect = GetComponent<ScrollRect>();
            pagingComponent = transform.Find("PointRoot").GetComponent<PagingPoint>();

        }

        public void SetSize(Vector2 cell)
        {
            // Reads the panel size from this RectTransform's sizeDelta; InitInfo divides it by
            // cellSize.
            panelSize = ((RectTransform)transform).sizeDelta;
            cellSize = cell;
            startSize = ((RectTransform)ItemTemplate.transform).anchoredPosition;
        }

        void Reset()
        {
            ResetView();
        }

        //初使化滑动图片位显示
        void ResetView()
        {
            InitInfo();
            // With 7 items on a 3x2 grid, (7-1)/6 = 1, so pages 0 and 1 exist. If the grid has one
            // cell and the list is empty, this gives -1, which the clamp raises to 0.
            Page = (panelItemList.Count - 1) / (Row * Column);
            Page = Page < 0 ? 0 : Page;
            for (int ii = 0; ii < panelItemList.Count; ii++)
            {
                // Items fill each page row by row: index 7 on a 3x2 grid lands on page 1, row
                // (7/3)%2 = 0, column 1.
                panelItemList[ii].PageNum = ii / (Row * Column);
                panelItemList[ii].RowNum = (ii / Column) % Row;
                panelItemList[ii].ColumnNum = ii % Column;
                ResetItemPos(panelItemList[ii]);
            }
        }


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void RePosition(int pageNum)
        {
            currentPage = pageNum;
            // Puts the left edge of page pageNum at the origin: with 200-wide cells, 3 columns and
            // a 300 offset, page 2 sits at x = -1800.
            scrollRect.content.transform.localPosition = new Vector3( -currentPage * (cellSize.x * Column + pageOffset), 0);
        }

        void InitInfo()
        {
            if (panelItemList == null)
            {
                panelItemList = new List<ScrollPanelItem>();
            }
            // Counts how many whole cells fit: a 700x400 panel with 200x200 cells gives 3 columns
            // and 2 rows.
            Column = (int)(panelSize.x / cellSize.x);
            Row = (int)(panelSize.y / cellSize.y);
            // If no row fits, every item goes into a single row; if no column fits, every item
            // goes into a single column, with at least one row even when the list is empty.
            if (Row <= 0)
            {
                Row = 1;
                Column = panelItemList.Count;
            }
            if (Column <= 0)
            {
                Row = panelItemList.Count;
                Column = 1;
                if (panelItemList.Count == 0)
                {
                    Row = 1;
                }
            }
            Page = (panelItemList.Count - 1) / (Row * Column);
            Page = Page < 0 ? 0 : Page;
        }

        //添加条目至滚动界面
        public ScrollPanelItem AddPanelItem(GameObject item)
        {
            // The grid is only recomputed while the list is empty or unset, so later size changes
            // don't move existing items until ResetView runs.
            if (panelItemList == null || panelItemList.Count == 0 || Row == 0 || Column == 0)
            {
                InitInfo();
            }

            GameObject go = Instantiate(ItemTemplate.gameObject) as GameObject;
            ScrollPanelItem script = go.GetComponent<ScrollPanelItem>();
            // The clone becomes a sibling of the template, with unit scale, zero local position,
            // and is set active.
            InitialGameObject(go, this.ItemTemplate.transform.parent);
            int count = panelItemList.Count;

            // count is taken before the Add, so it is the new item's zero-based index.
            script.PageNum = (count) / (Row * Column);

            script.RowNum = ((count) / Column) % Row;

            script.ColumnNum = (count) % Column;

            panelItemList.Add(script);


            // The caller's object becomes a child of the new cell.
            InitialGameObject(item, script.transform);

            // Page is updated before ResetItemPos so the content is sized to include a newly
            // started page.
            Page = (panelItemList.Count - 1) / (Row * Column);
            Page = Page < 0 ? 0 : Page;
            ResetItemPos(script);

            return script;
        }

        //清空子物体
        public void Clear()
        {
            if (panelItemList == null)
            {
                return;
            }

            // Walks the template's siblings from the last one down to index 1, hiding each one and
            // then destroying it; SetActive(false) hides them right away, while Destroy takes
            // effect later in the frame.
            int max = ItemTemplate.transform.parent.childCount - 1;
            Transform temp = this.ItemTemplate.transform.parent;
            panelItemList.Clear();
            for (int ii = max; ii > 0; ii--)
            {
                if (temp.GetChild(ii) == ItemTemplate)
                {
                    continue;
                }
                temp.GetChild(ii).gameObject.SetActive(false);
                Destroy(temp.GetChild(ii).gameObject);
            }
            panelItemList = new List<ScrollPanelItem>();
        }


        //确定item位置
        public void ResetItemPos(ScrollPanelItem item)
        {
            // x = template x + cellSize.x * (PageNum * Column + ColumnNum) + pageOffset * PageNum,
            // and y drops one cell per row; page 1, column 1 with 200 cells, 3 columns and offset
            // 300 gives 1100.
            item.transform.localPosition = ItemTemplate.transform.localPosition + new Vector3(cellSize.x * (item.PageNum * Column + item.ColumnNum) + pageOffset * item.PageNum, -cellSize.y * item.RowNum);
            // The content width is Page + 1 strides minus the last gap: two pages in that example
            // give 900 * 2 - 300 = 1500.
            scrollRect.content.sizeDelta = new Vector2((cellSize.x * Column + pageOffset) * (Page + 1) - pageOffset, 0);
            pagingComponent.Init(Page);
        }

        void InitialGameObject(GameObject go, Transform parent)
        {
            go.transform.SetParent(parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            RectTransform itemRect = go.transform as RectTransform;
            go.SetActive(true);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {

            if (isMoving)
            {
                // Disabling the ScrollRect also makes OnEndDrag return early for this gesture, so
                // the running snap isn't interrupted.
                scrollRect.enabled = false;
                return;
            }
            scrollRect.enabled = true;
            GetComponent<ScrollRect>().OnBeginDrag(eventData);
            isMoving = true;
            // The resting x of the current page; OnEndDrag measures against it, and the snap
            // targets are offsets from it.
            startPos = -currentPage * (cellSize.x * Column + pageOffset);
            // Every item is shown during the drag so that neighbouring pages are visible as they
            // scroll in.
            foreach (var item in panelItemList)
            {
                item.gameObject.SetActive(true);
            }
        }


        public void OnDrag(PointerEventData eventData)
        {
            if (!isMoving)
            {
                return;
            }
            GetComponent<ScrollRect>().OnDrag(eventData);
            if (scrollRect.content.transform.localPosition.x > 0)
            {

            }
            else if (scrollRect.content.transform.localPosition.x < Page * -panelSize.x)
            {

            }

        }



        public void OnEndDrag(PointerEventData eventData)
        {
            if (!scrollRect.enabled)
            {
                return;
            }
            GetComponent<ScrollRect>().OnEndDrag(eventData);
            endPos = scrollRect.content.transform.localPosition.x;
            // Dragging left makes dis negative. With startPos -900 and a release at -1100, dis is
            // -200, which passes -150 and moves to the next page if one exists; a short drag
            // slides back.
            float dis = endPos - startPos;
            if (dis < -pageChangeValue && currentPage < Page)
            {
                currentPage++;
                DoMoveRight();
            }
            else if (dis > pageChangeValue && currentPage > 0)
            {
                currentPage--;
                DoMoveLeft();
            }
            else
            {
                DoMoveBack();
            }
        }


        void DoMoveRight()
        {
            // The target is one page stride left of the current page's rest position.
            StartCoroutine(MoveTo(endPos, startPos - (cellSize.x * Column + pageOffset)));
        }

        void DoMoveLeft()
        {
            StartCoroutine(MoveTo(endPos, startPos + cellSize.x * Column + pageOffset));
        }

        void DoMoveBack()
        {
            StartCoroutine(MoveTo(endPos, startPos));
        }

        IEnumerator MoveEnd()
        {
            isMoving = false;
            yield break;
        }

        IEnumerator MoveTo(float startPos, float endPos, float speed = 2000)
        {
            yield return new WaitForEndOfFrame();//等待滑动面板自动停止，否则会被覆盖
            // speed is in content units per second.
            int count = Mathf.FloorToInt(Mathf.Abs((endPos - startPos) / (speed * Time.deltaTime)));
            int tempPage = 0;

            int toward = (endPos - startPos) > 0 ? 1 : -1;

            while (true)
            {
                count--;
                // Each frame moves speed * deltaTime toward the target, and the loop stops once
                // the position passes endPos.
                scrollRect.content.localPosition += toward * new Vector3(speed * Time.deltaTime, 0);


                if (toward > 0)
                {
                    if (scrollRect.content.transform.localPosition.x > endPos)
                    {
                        scrollRect.content.transform.localPosition = new Vector3(endPos, 0);
                        // Turns the landing x back into a page index: with stride 900 and offset
                        // 300, x = -1800 gives -(int)(-2100 / 900) = 2, and x = 0 gives 0.
                        tempPage = -(int)((endPos - pageOffset) / (cellSize.x * Column + pageOffset));
                        if (currentPage != tempPage)
                        {
                            Debug.Log("滑动到第" + tempPage + "页");
                            currentPage = tempPage;
                        }
                        // Keeps the page within 0..Page before the paging dots and item visibility
                        // are updated.
                        if (currentPage > Page)
                        {
                            currentPage = Page;
                        }
                        else if (currentPage < 0)
                        {
                            currentPage = 0;
                        }
                        pagingComponent.Change(currentPage);
                        //目标页的节点显示，其他页隐藏
                        isMoving = false;
                        foreach (var item in panelItemList)
                        {
                            item.gameObject.SetActive(item.PageNum == currentPage);
                        }
                        yield break;
                    }
                }
                else
                {
                    // Mirrors the rightward branch for moves toward smaller x.
                    if (scrollRect.content.transform.localPosition.x < endPos)
                    {
                        scrollRect.content.transform.localPosition = new Vector3(endPos, 0);
                        tempPage = -(int)((endPos - pageOffset) / (cellSize.x * Column + pageOffset));
                        if (currentPage != tempPage)
                        {
                            Debug.Log("滑动到第" + tempPage + "页");
                            currentPage = tempPage;
                        }
                        if (currentPage > Page)
                        {
                            currentPage = Page;
                        }
                        else if (currentPage < 0)
                        {
                            currentPage = 0;
                        }
                        pagingComponent.Change(currentPage);
                        //目标页的节点显示，其他页隐藏
                        isMoving = false;
                        foreach (var item in panelItemList)
                        {
                            item.gameObject.SetActive(item.PageNum == currentPage);
                        }
                        yield break;
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // An active drag ends through OnEndDrag, so a snap still starts.
            if (isMoving)
            {
                isMoving = false;
                OnEndDrag(eventData);
            }
        }

    }
}
