// Stand-in for the Unity engine: InputField. Setting text applies the limit and validation of its
// content type, shows it on its text component (or the placeholder when empty) and raises
// onValueChanged; ending the edit raises onEndEdit. Typing comes through Engine.Type.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IUpdateSelectedHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom
        }

        public enum InputType
        {
            Standard,
            AutoCorrect,
            Password
        }

        public enum CharacterValidation
        {
            None,
            Integer,
            Decimal,
            Alphanumeric,
            Name,
            EmailAddress
        }

        public enum LineType
        {
            SingleLine,
            MultiLineSubmit,
            MultiLineNewline
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        private Text m_TextComponent;
        private Graphic m_Placeholder;
        private ContentType m_ContentType = ContentType.Standard;
        private InputType m_InputType = InputType.Standard;
        private char m_AsteriskChar = '*';
        private TouchScreenKeyboardType m_KeyboardType = TouchScreenKeyboardType.Default;
        private LineType m_LineType = LineType.SingleLine;
        private CharacterValidation m_CharacterValidation = CharacterValidation.None;
        private int m_CharacterLimit = 0;
        private SubmitEvent m_OnEndEdit = new SubmitEvent();
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private OnValidateInput m_OnValidateInput;
        private string m_Text = string.Empty;
        private bool m_ReadOnly = false;
        private bool m_AllowInput;
        private int m_CaretPosition;

        public bool wasCanceled { get; private set; }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set { m_TextComponent = value; UpdateLabel(); }
        }

        public Graphic placeholder
        {
            get { return m_Placeholder; }
            set { m_Placeholder = value; UpdateLabel(); }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public OnValidateInput onValidateInput
        {
            get { return m_OnValidateInput; }
            set { m_OnValidateInput = value; }
        }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                    SetText(m_Text.Substring(0, m_CharacterLimit), true);
            }
        }

        public ContentType contentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; EnforceContentType(); }
        }

        public LineType lineType
        {
            get { return m_LineType; }
            set { m_LineType = value; }
        }

        public InputType inputType
        {
            get { return m_InputType; }
            set { m_InputType = value; }
        }

        public TouchScreenKeyboardType keyboardType
        {
            get { return m_KeyboardType; }
            set { m_KeyboardType = value; }
        }

        /// <summary>
        /// Setting this, inputType or keyboardType leaves contentType as it is here, while Unity
        /// switches contentType to Custom; Unity's lineType setter does the same unless contentType
        /// is Standard or Autocorrected.
        /// </summary>
        public CharacterValidation characterValidation
        {
            get { return m_CharacterValidation; }
            set { m_CharacterValidation = value; }
        }

        public bool readOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; }
        }

        public bool multiLine
        {
            get { return m_LineType == LineType.MultiLineNewline || m_LineType == LineType.MultiLineSubmit; }
        }

        public char asteriskChar
        {
            get { return m_AsteriskChar; }
            set { m_AsteriskChar = value; UpdateLabel(); }
        }

        public int caretPosition
        {
            get { return m_CaretPosition; }
            set { m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length); }
        }

        private void EnforceContentType()
        {
            switch (m_ContentType)
            {
                case ContentType.Standard:
                case ContentType.Autocorrected:
                    m_InputType = m_ContentType == ContentType.Standard ? InputType.Standard : InputType.AutoCorrect;
                    m_KeyboardType = TouchScreenKeyboardType.Default;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.IntegerNumber:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_KeyboardType = TouchScreenKeyboardType.NumberPad;
                    m_CharacterValidation = CharacterValidation.Integer;
                    break;
                case ContentType.DecimalNumber:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_KeyboardType = TouchScreenKeyboardType.NumbersAndPunctuation;
                    m_CharacterValidation = CharacterValidation.Decimal;
                    break;
                case ContentType.Alphanumeric:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_KeyboardType = TouchScreenKeyboardType.ASCIICapable;
                    m_CharacterValidation = CharacterValidation.Alphanumeric;
                    break;
                case ContentType.Name:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_KeyboardType = TouchScreenKeyboardType.Default;
                    m_CharacterValidation = CharacterValidation.Name;
                    break;
                case ContentType.EmailAddress:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_KeyboardType = TouchScreenKeyboardType.EmailAddress;
                    m_CharacterValidation = CharacterValidation.EmailAddress;
                    break;
                case ContentType.Password:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Password;
                    m_KeyboardType = TouchScreenKeyboardType.Default;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.Pin:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Password;
                    m_KeyboardType = TouchScreenKeyboardType.NumberPad;
                    m_CharacterValidation = CharacterValidation.Integer;
                    break;
            }
            UpdateLabel();
        }

        private void SetText(string value, bool sendCallback)
        {
            if (m_Text == value)
                return;
            if (value == null)
                value = "";
            value = value.Replace("\0", string.Empty);
            if (m_LineType == LineType.SingleLine)
                value = value.Replace("\n", "").Replace("\t", "");

            if (m_OnValidateInput != null || m_CharacterValidation != CharacterValidation.None)
            {
                m_Text = "";
                OnValidateInput validator = m_OnValidateInput ?? Validate;
                for (int i = 0; i < value.Length; ++i)
                {
                    char c = validator(m_Text, m_Text.Length, value[i]);
                    if (c != 0)
                        m_Text += c;
                }
            }
            else
            {
                m_Text = value;
            }
            // Here every input character is validated before the limit cuts the result, so later
            // characters can fill places left by dropped ones; Unity validates only the first
            // characterLimit characters.
            if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                m_Text = m_Text.Substring(0, m_CharacterLimit);

            m_CaretPosition = m_Text.Length;
            UpdateLabel();
            if (sendCallback)
                m_OnValueChanged.Invoke(m_Text);
        }

        // The checks of the built-in validations, a character at a time.
        protected char Validate(string text, int pos, char ch)
        {
            switch (m_CharacterValidation)
            {
                case CharacterValidation.Integer:
                    if (ch >= '0' && ch <= '9') return ch;
                    if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                    return (char)0;
                case CharacterValidation.Decimal:
                    if (ch >= '0' && ch <= '9') return ch;
                    if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                    if (ch == '.' && !text.Contains(".")) return ch;
                    return (char)0;
                case CharacterValidation.Alphanumeric:
                    if (ch >= 'A' && ch <= 'Z') return ch;
                    if (ch >= 'a' && ch <= 'z') return ch;
                    if (ch >= '0' && ch <= '9') return ch;
                    return (char)0;
                // Unity's Name check also changes case, with a capital at each word start and
                // small letters after, and limits where spaces and apostrophes may go; this stub
                // only filters.
                case CharacterValidation.Name:
                    if (char.IsLetter(ch) || ch == ' ' || ch == '\'') return ch;
                    return (char)0;
                case CharacterValidation.EmailAddress:
                    if (ch >= 'A' && ch <= 'Z') return ch;
                    if (ch >= 'a' && ch <= 'z') return ch;
                    if (ch >= '0' && ch <= '9') return ch;
                    if (ch == '@' && text.IndexOf('@') == -1) return ch;
                    // Here the dot passes anywhere, even twice in a row; Unity's special-character
                    // list leaves the dot out and takes it only when neither neighbouring
                    // character is a dot.
                    if ("!#$%&'*+-/=?^_`{|}~.".IndexOf(ch) != -1) return ch;
                    return (char)0;
            }
            return ch;
        }

        public void ForceLabelUpdate()
        {
            UpdateLabel();
        }

        protected void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_InputType == InputType.Password ? new string(m_AsteriskChar, m_Text.Length) : m_Text;
            if (m_Placeholder != null)
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        public void MoveTextEnd(bool shift)
        {
            // shift is ignored and nothing is selected; in Unity, true selects up to the end.
            m_CaretPosition = m_Text.Length;
        }

        public void ActivateInputField()
        {
            if (m_TextComponent == null || !IsActive() || !IsInteractable())
                return;
            if (isFocused)
                return;
            // Focus starts at once here, so isFocused is true on return; Unity only marks the
            // field and starts focus in its next LateUpdate.
            m_AllowInput = true;
            wasCanceled = false;
            m_CaretPosition = m_Text.Length;
        }

        public void DeactivateInputField()
        {
            if (!m_AllowInput)
                return;
            m_AllowInput = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            ActivateInputField();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            if (!isFocused)
                ActivateInputField();
        }

        /// <summary>
        /// This is empty here; while the field is focused, Unity reads the queued key events in
        /// this call and edits the text with them.
        /// </summary>
        public virtual void OnUpdateSelected(BaseEventData eventData) { }

        /// <summary>
        /// These three drag handlers are empty here, while Unity selects text by dragging through
        /// them.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }

        public virtual void OnDrag(PointerEventData eventData) { }

        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
