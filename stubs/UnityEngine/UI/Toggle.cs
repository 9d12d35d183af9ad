// Stand-in for the Unity engine: Toggle. Clicking an active, interactable toggle flips isOn; a change
// of isOn raises onValueChanged and, in a ToggleGroup, turns the others off.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition
        {
            None,
            Fade
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleTransition toggleTransition = ToggleTransition.Fade;
        public Graphic graphic;

        private ToggleGroup m_Group;
        private ToggleEvent m_OnValueChanged = new ToggleEvent();
        private bool m_IsOn;

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                SetToggleGroup(value, true);
                PlayEffect();
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group, false);
            PlayEffect();
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null, false);
            base.OnDisable();
        }

        private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null)
                m_Group.UnregisterToggle(this);

            if (setMemberValue)
                m_Group = newGroup;

            if (newGroup != null && IsActive())
                newGroup.RegisterToggle(this);

            if (newGroup != null && isOn && IsActive())
                newGroup.NotifyToggleOn(this);
        }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
                return;

            m_IsOn = value;
            if (m_Group != null && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }

            PlayEffect();
            if (sendCallback)
                m_OnValueChanged.Invoke(m_IsOn);
        }

        private void PlayEffect()
        {
            if (graphic == null)
                return;
            // The fade here is always instant and toggleTransition is ignored, while Unity fades
            // over a short time when toggleTransition is Fade.
            graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, 0f, true);
        }

        private void InternalToggle()
        {
            if (!IsActive() || !IsInteractable())
                return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            InternalToggle();
        }
    }
}
