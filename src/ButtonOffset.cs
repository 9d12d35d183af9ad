/*
 * Gives hover feedback by moving and scaling the object by fixed offsets from the rest pose
 * recorded in Start, and restores that pose on press or exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonOffset : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerDownHandler,
    IPointerUpHandler, IPointerExitHandler
{
    private Vector3 MyPosition;

    private Vector3 MyScale;
    public Vector3 PositionOffset;

    public Vector3 ScaleOffset;


    private void Start()
    {
        // The rest pose is captured once, so position or scale changes made elsewhere later are
        // overwritten by the next pointer event.
        MyPosition = transform.localPosition;
        MyScale = transform.localScale;
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        HightLight();
    }

    /// <summary>
    /// Pressing drops back to the rest pose, and releasing reapplies the highlight.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        Normal();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HightLight();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Normal();
    }


    private void HightLight()
    {
        // Offsets are added to the rest values; for example, scale (1,1,1) plus (0.1,0.1,0) gives
        // (1.1,1.1,1).
        var pos = MyPosition + PositionOffset;
        var scale = MyScale + ScaleOffset;
        transform.localScale = scale;
        transform.localPosition = pos;
    }

    private void Normal()
    {
        transform.localScale = MyScale;
        transform.localPosition = MyPosition;
    }

    private void Pressed()
    {
        var pos = MyPosition - PositionOffset;
        var scale = MyScale - ScaleOffset;
        transform.localScale = scale;
        transform.localPosition = pos;
    }
}
