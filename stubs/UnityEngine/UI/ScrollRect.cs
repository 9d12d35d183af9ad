// Stand-in for the Unity engine: ScrollRect. It holds its content and viewport; a drag moves the
// content with the pointer, and the normalized positions are worked out from the content and view
// rectangles (the content a child of the view, unrotated). A change of position raises onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        public enum ScrollbarVisibility
        {
            Permanent,
            AutoHide,
            AutoHideAndExpandViewport
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        private RectTransform m_Content;
        private RectTransform m_Viewport;
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        /// <summary>
        /// This is only stored and zeroed here: nothing uses velocity to move the content, and
        /// inertia, elasticity, decelerationRate and the scrollbars are never applied, whereas
        /// Unity moves the content and updates the scrollbars each LateUpdate.
        /// </summary>
        private Vector2 m_Velocity;
        private bool m_Dragging;
        private Vector2 m_PointerStartLocalCursor = Vector2.zero;
        protected Vector2 m_ContentStartPosition = Vector2.zero;
        private Vector2 m_PrevPosition = Vector2.zero;

        // On a placeholder (a prefab not written) the content and viewport are the children Unity's
        // scroll view has, made blank when asked for.
        public RectTransform content
        {
            get
            {
                if (m_Content == null && gameObject.placeholder)
                    m_Content = viewRect.Find("Content") as RectTransform;
                return m_Content;
            }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get
            {
                if (m_Viewport == null && gameObject.placeholder)
                    m_Viewport = transform.Find("Viewport") as RectTransform;
                return m_Viewport;
            }
            set { m_Viewport = value; }
        }

        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1.0f;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public float horizontalScrollbarSpacing { get; set; }
        public float verticalScrollbarSpacing { get; set; }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        protected RectTransform viewRect
        {
            get { return viewport != null ? viewport : transform as RectTransform; }
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public virtual void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        // The content's rectangle in the view's space, and the view's own.
        private Rect ContentInView()
        {
            Rect r = m_Content.rect;
            Vector3 p = m_Content.localPosition;
            Vector3 s = m_Content.localScale;
            return new Rect(p.x + r.x * s.x, p.y + r.y * s.y, r.width * s.x, r.height * s.y);
        }

        private float GetNormalizedPosition(int axis)
        {
            if (content == null || viewRect == null)
                return 0;
            Rect contentRect = ContentInView();
            Rect view = viewRect.rect;
            float contentMin = axis == 0 ? contentRect.xMin : contentRect.yMin;
            float contentSize = axis == 0 ? contentRect.width : contentRect.height;
            float viewMin = axis == 0 ? view.xMin : view.yMin;
            float viewSize = axis == 0 ? view.width : view.height;
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize))
                return (viewMin > contentMin) ? 1 : 0;
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (content == null || viewRect == null)
                return;
            Rect contentRect = ContentInView();
            Rect view = viewRect.rect;
            float contentMin = axis == 0 ? contentRect.xMin : contentRect.yMin;
            float contentSize = axis == 0 ? contentRect.width : contentRect.height;
            float viewMin = axis == 0 ? view.xMin : view.yMin;
            float viewSize = axis == 0 ? view.width : view.height;
            float hiddenLength = contentSize - viewSize;
            float contentBoundsMinPosition = viewMin - value * hiddenLength;
            float offset = contentBoundsMinPosition - contentMin;

            Vector3 localPosition = m_Content.localPosition;
            float newLocalPosition = localPosition[axis] + offset;
            if (Mathf.Abs(localPosition[axis] - newLocalPosition) > 0.01f)
            {
                localPosition[axis] = newLocalPosition;
                m_Content.localPosition = localPosition;
                m_Velocity[axis] = 0;
                RaiseValueChanged();
            }
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!horizontal)
                position.x = m_Content.anchoredPosition.x;
            if (!vertical)
                position.y = m_Content.anchoredPosition.y;
            if (position != m_Content.anchoredPosition)
            {
                m_Content.anchoredPosition = position;
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// This fires at once on each change here; Unity invokes onValueChanged from LateUpdate
        /// when the content's anchored position or the bounds changed since the last frame.
        /// </summary>
        private void RaiseValueChanged()
        {
            Vector2 position = normalizedPosition;
            if (position == m_PrevPosition)
                return;
            m_PrevPosition = position;
            m_OnValueChanged.Invoke(position);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null)
                return;
            m_PointerStartLocalCursor = eventData.position;
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            m_Dragging = false;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null)
                return;
            // The screen movement is used as it is, and movementType is not applied; Unity turns
            // the pointer into the view's local space and, for Clamped or Elastic, keeps the
            // content to or pulls it toward the view's edges.
            Vector2 pointerDelta = eventData.position - m_PointerStartLocalCursor;
            SetContentAnchoredPosition(m_ContentStartPosition + pointerDelta);
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || content == null)
                return;
            Vector2 delta = data.scrollDelta;
            delta.y *= -1;
            // Unity also folds the wheel's other axis onto the single enabled one and clamps for
            // Clamped, while here the part on a disabled axis is just dropped.
            SetContentAnchoredPosition(m_Content.anchoredPosition + delta * scrollSensitivity);
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }
    }
}
