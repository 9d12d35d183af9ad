/*
 * Turns a ScrollRect into a horizontal pager whose pages are pageStep units wide. A drag records a
 * start position snapped to a page boundary and is kept within the first and last pages. On
 * release, MoveTo animates to the next, previous or same page, depending on whether the drag
 * exceeded pageChangeValue. isMoving stays true from drag start until the animation lands, which
 * blocks new drags. callBack reports the new page, and initCallBack reports changes in the page
 * count.
 */
namespace HallUI
{
	using Tools;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;


	public class UIGameScrollRect : ScrollRect, IEventSystemHandler, IPointerExitHandler
	{
        
		public delegate void CallBack(int pageId);

		public CallBack callBack;
		public CallBack initCallBack;
		/// <summary>
		/// Minimum drag distance, in content units, for a release to turn the page.
		/// </summary>
		public int pageChangeValue = 250;
		public int pageStep = 1760;//一页的宽度
		public bool isMoving = false;
		int totalPages;		//总页数
		public int currentPage; //当前页

		/// <summary>
		/// Setting a different count fires initCallBack with the new value before storing it;
		/// setting the same count does nothing.
		/// </summary>
		public int TotalPages {
			get { return totalPages;}
			set {
				if (totalPages != value && initCallBack != null) {
					initCallBack(value);
				}
				totalPages = value;
			}
		}

		public ScrollRect scroll;
		public RectTransform rectScrollContent;
		private float startPos = 0;
		private float endPos = 0;
		private bool isDragging = false;

		private NewGameUI GameUI;
		protected override void Awake()
		{
			base.Awake();
			rectScrollContent = content;
		}

		private void OnMouseExit()
		{
			Debug.Log("移出");
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			this.currentPage = 0;
			GameUI = this.transform.parent.GetComponent<NewGameUI>();

		}

		/// <summary>
		/// Moves instantly with no animation. Page n sits at x = -n * pageStep, e.g. page 2 at
		/// -3520.
		/// </summary>
		public void Jump(int index)
		{
			currentPage = index;
			rectScrollContent.localPosition = new Vector3(-index * pageStep, 0);
			callBack(index);
		}

		/// <summary>
		/// 开始拖动
		/// </summary>
		/// <param name="eventData"></param>
		public override void OnBeginDrag(PointerEventData eventData)
		{
			if (isMoving)
			{
				return;
			}
			base.OnBeginDrag(eventData);
			isMoving = true;
			isDragging = true;
			startPos = rectScrollContent.localPosition.x;
			//根据拖动的距离调节startPos
			if (Mathf.Abs(startPos % pageStep) > pageStep - (Mathf.Abs(startPos % pageStep)))
			{//过半
				startPos = ((int)startPos / pageStep - 1) * pageStep;
			}
			else
			{
				startPos = ((int)startPos / pageStep) * pageStep;
			}
        
		}

		/// <summary>
		/// If the content leaves the range from 0 down to (TotalPages - 1) * -pageStep, e.g. -3520
		/// for three pages, it is put back at startPos.
		/// </summary>
		public override void OnDrag(PointerEventData eventData) {
			if (!isMoving) {
				return;
			}

			base.OnDrag(eventData);
			Debug.Log(rectScrollContent.localPosition);
			Debug.Log((TotalPages - 1) * -pageStep);
			Debug.Log(startPos);

			if (rectScrollContent.localPosition.x > 0 || rectScrollContent.localPosition.x < (TotalPages - 1) * -pageStep) {
				rectScrollContent.localPosition = new Vector2(startPos, 0f);
			}
		}
		/// <summary>
		/// 结束拖动
		/// </summary>
		/// <param name="eventData"></param>	
		public override void OnEndDrag(PointerEventData eventData)
		{
			if (!isDragging)
			{
				return;
			}
			isDragging = false;
			base.OnEndDrag(eventData);
			endPos = rectScrollContent.localPosition.x;
			//是否翻页
			float dis = endPos - startPos;
			if (dis < -pageChangeValue)
			{//向右滑
				DoMoveRight();
			}
			else if (dis > pageChangeValue)
			{//向左滑
				currentPage = (int)endPos % pageStep;
				DoMoveLeft();
			}
			else
			{//不翻页

				DoMoveBack();
			}
		}

		void DoMoveRight()
		{
			StartCoroutine(MoveTo(endPos, startPos - pageStep, 2000));
		}

		void DoMoveLeft()
		{
			StartCoroutine(MoveTo(endPos, startPos + pageStep, 2000));
		}

		void DoMoveBack()
		{
			StartCoroutine(MoveTo(endPos, startPos, 2000));
		}

		System.Collections.IEnumerator MoveEnd()
		{
			isMoving = false;
			yield break;
		}

		/// <summary>
		/// startPos and endPos here are the parameters, not the fields. After one frame, the
		/// content moves speed * deltaTime per frame toward endPos until it passes it, then snaps
		/// there exactly; with equal positions it snaps on the first step. The page is -(endPos /
		/// (pageStep - 1)) in integers, e.g. -3520 gives 2. callBack fires only when the page
		/// differs from currentPage.
		/// </summary>
		System.Collections.IEnumerator MoveTo(float startPos, float endPos, float speed = 2000)
		{
			yield return new WaitForEndOfFrame();
			int count = Mathf.FloorToInt(Mathf.Abs((endPos - startPos) / (speed * Time.deltaTime)));
			int tempPage = 0;
			//方向
			int Toward = (endPos - startPos) > 0 ? 1 : -1;
			//匀速
			while (true)
			{
				count--;
				rectScrollContent.localPosition += Toward * new Vector3(speed * Time.deltaTime, 0);
				if (Toward > 0)
				{//大了
					if (rectScrollContent.localPosition.x > endPos)
					{
						//达到目的地
				               
						rectScrollContent.localPosition = new Vector3(endPos, 0);
						tempPage = -((int)endPos / (pageStep-1));
						if (currentPage != tempPage)
						{
							Debug.Log ("滑动到第" + tempPage + "页");
							if (callBack != null)
							{
								callBack(tempPage);
							}
							currentPage = tempPage;
						}
						isMoving = false;
						yield break;
					}
				}
				else
				{//小了
					if (rectScrollContent.localPosition.x < endPos)
					{
						//达到目的地
						rectScrollContent.localPosition = new Vector3(endPos, 0);
						tempPage = -((int)endPos / (pageStep - 1));

						if (currentPage != tempPage)
						{
							Debug.Log("滑动到第" + tempPage + "页" + endPos + " " +pageStep);
							if (callBack != null)
							{
								callBack(tempPage);
							}
							currentPage = tempPage;
						}

						isMoving = false;
						yield break;
					}
				}
				yield return new WaitForEndOfFrame();
			}
		}

		/// <summary>
		/// Leaving the scroll area mid-drag ends the drag at once, so the page still snaps.
		/// </summary>
		public void OnPointerExit(PointerEventData eventData) {
			if (isDragging) {
				OnEndDrag(eventData);
			}
			

		}
	}
}
