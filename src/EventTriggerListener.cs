/*
 * Turns event system callbacks into per-GameObject delegate fields. Get attaches one listener or
 * reuses the existing one, and each handler calls its delegate with the listener's own GameObject,
 * dropping the event data. Several components can share the same listener, adding handlers with +=
 * or replacing them with =.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler,
    IPointerExitHandler, IPointerUpHandler, ISelectHandler, IUpdateSelectedHandler, IBeginDragHandler, IEndDragHandler,
    IDragHandler, IDeselectHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onDeselect;
    public VoidDelegate onUpdateSelect;
    public VoidDelegate onBeginDrag;

    /// <summary>
    /// Repeated calls return the same component, so everything registered on an object shares one
    /// set of delegates.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        var listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    /// <summary>
    ///     IPointerClickHandler implementation.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Unassigned delegates are skipped, so unhandled events are simply ignored.
        if (onClick != null) onClick(gameObject);
    }

    /// <summary>
    ///     IPointerDownHandler implementation.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);
    }

    /// <summary>
    ///     IPointerEnterHandler implementation.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject);
    }

    /// <summary>
    ///     IPointerExitHandler implementation.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject);
    }

    /// <summary>
    ///     IPointerUpHandler implementation.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }

    /// <summary>
    ///     ISelectHandler implementation.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }

    /// <summary>
    ///     IUpdateSelectHandler implementation.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnUpdateSelected(BaseEventData eventData)
    {
        // The event system sends this every frame while the object stays selected, so
        // onUpdateSelect runs once per frame.
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }

    /// <summary>
    /// Begin drag is only delivered to objects that also handle drag, which the empty OnDrag
    /// provides.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
        {
            onBeginDrag(gameObject);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Implementing drag here makes the event system send drags to this object rather than to a
    /// drag handler further up the hierarchy.
    /// </summary>
    public void OnDrag(PointerEventData data)
    {
    }

    /// <summary>
    /// Clears all nine delegates, which removes the handlers added by every component sharing this
    /// listener.
    /// </summary>
    public void Clear()
    {
        onClick = null;
        onDown = null;
        onEnter = null;
        onExit = null;
        onUp = null;
        onSelect = null;
        onUpdateSelect = null;
        onBeginDrag = null;
        onDeselect = null;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (onDeselect != null) onDeselect(gameObject);
    }
}
