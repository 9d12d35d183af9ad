// Stand-in for the Unity engine: Slider. Its value is kept within minValue..maxValue (whole numbers
// when asked); a change raises onValueChanged and moves the fill and handle anchors.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private RectTransform m_FillRect;
        private RectTransform m_HandleRect;
        private Direction m_Direction = Direction.LeftToRight;
        private float m_MinValue = 0;
        private float m_MaxValue = 1;
        private bool m_WholeNumbers = false;
        protected float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public RectTransform fillRect
        {
            get { return m_FillRect; }
            set { m_FillRect = value; UpdateVisuals(); }
        }

        public RectTransform handleRect
        {
            get { return m_HandleRect; }
            set { m_HandleRect = value; UpdateVisuals(); }
        }

        public Direction direction
        {
            get { return m_Direction; }
            set { m_Direction = value; UpdateVisuals(); }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); UpdateVisuals(); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); UpdateVisuals(); }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set { m_WholeNumbers = value; Set(m_Value); UpdateVisuals(); }
        }

        public virtual float value
        {
            get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        public virtual void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        public float normalizedValue
        {
            get
            {
                if (Mathf.Approximately(minValue, maxValue))
                    return 0;
                return Mathf.InverseLerp(minValue, maxValue, value);
            }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private float ClampValue(float input)
        {
            float newValue = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers)
                newValue = Mathf.Round(newValue);
            return newValue;
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue)
                return;

            m_Value = newValue;
            UpdateVisuals();
            if (sendCallback)
                m_OnValueChanged.Invoke(newValue);
        }

        private int axis
        {
            get { return (m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft) ? 0 : 1; }
        }

        private bool reverseValue
        {
            get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; }
        }

        private void UpdateVisuals()
        {
            Vector2 anchorMin = Vector2.zero;
            Vector2 anchorMax = Vector2.one;
            if (m_FillRect != null)
            {
                Image fillImage;
                if (m_FillRect.TryGetComponent(out fillImage) && fillImage.type == Image.Type.Filled)
                {
                    fillImage.fillAmount = normalizedValue;
                }
                else
                {
                    if (reverseValue)
                        anchorMin[axis] = 1 - normalizedValue;
                    else
                        anchorMax[axis] = normalizedValue;
                }
                m_FillRect.anchorMin = anchorMin;
                m_FillRect.anchorMax = anchorMax;
            }

            if (m_HandleRect != null)
            {
                anchorMin = Vector2.zero;
                anchorMax = Vector2.one;
                anchorMin[axis] = anchorMax[axis] = (reverseValue ? (1 - normalizedValue) : normalizedValue);
                m_HandleRect.anchorMin = anchorMin;
                m_HandleRect.anchorMax = anchorMax;
            }
        }

        /// <summary>
        /// Dragging does nothing here, and a press on the bar is not handled either. In both cases
        /// Unity's Slider sets its value from the pointer position.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
        }
    }
}
