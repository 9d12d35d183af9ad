// Stand-in for the Unity engine: Dropdown. It holds its options; a change of value (kept within the
// options) shows the chosen option on the caption and raises onValueChanged. No list is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// The list never opens, since click, submit and cancel do nothing here, where Unity's Dropdown
    /// shows the list on a click or submit and hides it on cancel.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class OptionData
        {
            private string m_Text;
            private Sprite m_Image;

            public string text { get { return m_Text; } set { m_Text = value; } }
            public Sprite image { get { return m_Image; } set { m_Image = value; } }

            public OptionData() { }

            public OptionData(string text)
            {
                this.text = text;
            }

            public OptionData(Sprite image)
            {
                this.image = image;
            }

            public OptionData(string text, Sprite image)
            {
                this.text = text;
                this.image = image;
            }
        }

        [Serializable]
        public class OptionDataList
        {
            private List<OptionData> m_Options = new List<OptionData>();

            public List<OptionData> options { get { return m_Options; } set { m_Options = value; } }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        private OptionDataList m_Options = new OptionDataList();
        private DropdownEvent m_OnValueChanged = new DropdownEvent();
        private int m_Value;

        public Text captionText { get; set; }
        public Image captionImage { get; set; }

        public List<OptionData> options
        {
            get { return m_Options.options; }
            set { m_Options.options = value; RefreshShownValue(); }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public int value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

        private void Set(int value, bool sendCallback = true)
        {
            // Unity returns at once when there are no options, while here the clamp still runs,
            // with -1 as its upper bound.
            value = Mathf.Clamp(value, 0, options.Count - 1);
            if (m_Value == value)
                return;
            m_Value = value;
            RefreshShownValue();
            if (sendCallback)
                m_OnValueChanged.Invoke(m_Value);
        }

        public void RefreshShownValue()
        {
            OptionData data = null;
            if (options.Count > 0)
                data = options[Mathf.Clamp(m_Value, 0, options.Count - 1)];

            if (captionText != null)
                captionText.text = data != null && data.text != null ? data.text : "";
            if (captionImage != null)
            {
                captionImage.sprite = data != null ? data.image : null;
                captionImage.enabled = captionImage.sprite != null;
            }
        }

        public void AddOptions(List<OptionData> options)
        {
            this.options.AddRange(options);
            RefreshShownValue();
        }

        public void AddOptions(List<string> options)
        {
            for (int i = 0; i < options.Count; i++)
                this.options.Add(new OptionData(options[i]));
            RefreshShownValue();
        }

        public void AddOptions(List<Sprite> options)
        {
            for (int i = 0; i < options.Count; i++)
                this.options.Add(new OptionData(options[i]));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        public virtual void OnPointerClick(PointerEventData eventData) { }

        public virtual void OnSubmit(BaseEventData eventData) { }

        public virtual void OnCancel(BaseEventData eventData) { }
    }
}
