// Stand-in for the Unity engine: Selectable, the base of the UI controls that can be pressed and
// selected. A control takes input when it is interactable and no CanvasGroup above it forbids it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        private bool m_Interactable = true;
        private Graphic m_TargetGraphic;
        private Transition m_Transition = Transition.ColorTint;

        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        // On a placeholder (a prefab not written) the target graphic is its Image, made blank when missing.
        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null && gameObject.placeholder)
                    m_TargetGraphic = GetComponent<Image>();
                return m_TargetGraphic;
            }
            set { m_TargetGraphic = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }

        protected bool isPointerInside { get; set; }
        protected bool isPointerDown { get; set; }
        protected bool hasSelection { get; set; }

        // False when a CanvasGroup on this object or above it is not interactable.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
                return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group;
                if (!t.TryGetComponent(out group) || !group.enabled)
                    continue;
                if (!group.interactable)
                    return false;
                if (group.ignoreParentGroups)
                    break;
            }
            return true;
        }

        protected override void Awake()
        {
            if (m_TargetGraphic == null)
                TryGetComponent(out m_TargetGraphic);
        }

        protected override void OnDisable()
        {
            isPointerInside = false;
            isPointerDown = false;
            hasSelection = false;
            base.OnDisable();
        }

        public virtual void Select()
        {
            if (EventSystem.current == null || EventSystem.current.alreadySelecting)
                return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>
        /// A move event does nothing here, while Unity's Selectable passes the selection to the
        /// neighbouring selectable in the move direction.
        /// </summary>
        public virtual void OnMove(AxisEventData eventData) { }

        /// <summary>
        /// No transition (colour tint, sprite swap or animation) is ever played in this stub, while
        /// Unity changes the target graphic as the pointer and selection states change.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (IsInteractable() && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            isPointerDown = false;
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
        }
    }
}
