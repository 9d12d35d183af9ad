// Stand-in for the Unity engine: EventSystem, the current selection. Nothing is drawn, so no ray
// hits anything; pointer events are delivered by Engine.Click.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Keeps only the selection and the list of enabled event systems, whose first entry is
    /// current. RaycastAll fills in nothing and IsPointerOverGameObject always gives false, whereas
    /// Unity gathers hits from the raycasters and asks the current input module. No Update drives
    /// the input modules here.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        public GameObject firstSelectedGameObject { get; set; }
        public bool sendNavigationEvents { get; set; } = true;
        public int pixelDragThreshold { get; set; } = 10;

        public static EventSystem current
        {
            get
            {
                for (int i = m_EventSystems.Count - 1; i >= 0; i--)
                    if (m_EventSystems[i] == null)
                        m_EventSystems.RemoveAt(i);
                return m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
            }
            set
            {
                int index = m_EventSystems.IndexOf(value);
                if (index >= 0)
                {
                    m_EventSystems.RemoveAt(index);
                    m_EventSystems.Insert(0, value);
                }
            }
        }

        public BaseInputModule currentInputModule
        {
            get { return GetComponent<BaseInputModule>(); }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public GameObject lastSelectedGameObject { get; private set; }

        public bool alreadySelecting
        {
            get { return m_SelectionGuard; }
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // A nested call made while a selection is changing returns silently here, where Unity
            // logs an error first.
            if (m_SelectionGuard)
                return;
            if (selected == m_CurrentSelected)
                return;

            m_SelectionGuard = true;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            lastSelectedGameObject = m_CurrentSelected;
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!m_EventSystems.Contains(this))
                m_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            m_EventSystems.Remove(this);
            base.OnDisable();
        }
    }
}
