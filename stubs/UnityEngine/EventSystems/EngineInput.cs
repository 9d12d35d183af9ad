// Stand-in for the Unity engine: the Engine UI helpers the start and the tests give the user's hands
// through. A click is delivered as Unity's input module delivers a tap; typing fills an InputField.
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        // Delivers a left click on an object as a tap in Unity: pointer enter to it and its ancestors,
        // pointer down to the nearest handler at the object or above it (the selection moved there),
        // pointer up and, when the same object takes the click, the click; then pointer exit. True when
        // a click handler took it.
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
                return false;

            EventSystem eventSystem = EventSystem.current;
            var pointer = new PointerEventData(eventSystem)
            {
                pointerId = PointerInputModule.kMouseLeftId,
                button = PointerEventData.InputButton.Left,
                clickCount = 1,
                clickTime = Time.unscaledTime,
                eligibleForClick = true
            };
            var raycast = new RaycastResult { gameObject = target, screenPosition = pointer.position };
            pointer.pointerCurrentRaycast = raycast;
            pointer.pointerPressRaycast = raycast;

            for (Transform t = target.transform; t != null; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, pointer, ExecuteEvents.pointerEnterHandler);
                pointer.hovered.Add(t.gameObject);
            }
            pointer.pointerEnter = target;

            if (eventSystem != null && ExecuteEvents.GetEventHandler<ISelectHandler>(target) != eventSystem.currentSelectedGameObject)
                eventSystem.SetSelectedGameObject(null, pointer);

            GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerDownHandler);
            if (pressed == null)
                pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            pointer.pointerPress = pressed;
            pointer.rawPointerPress = target;

            ExecuteEvents.Execute(pointer.pointerPress, pointer, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            bool clicked = false;
            if (pointer.pointerPress != null && pointer.pointerPress == clickHandler && pointer.eligibleForClick)
                clicked = ExecuteEvents.Execute(pointer.pointerPress, pointer, ExecuteEvents.pointerClickHandler);

            pointer.eligibleForClick = false;
            pointer.pointerPress = null;
            pointer.rawPointerPress = null;

            // A touch ends by leaving what it entered.
            foreach (GameObject hovered in pointer.hovered)
                ExecuteEvents.Execute(hovered, pointer, ExecuteEvents.pointerExitHandler);
            pointer.hovered.Clear();
            pointer.pointerEnter = null;
            return clicked;
        }

        // Types text into the InputField on the object (or the nearest one above it): the field is
        // focused, its text set (raising onValueChanged) and the edit ended (raising onEndEdit); on a
        // Slider the number typed is its new value. True when there was a field to type into.
        public static bool Type(GameObject target, string text)
        {
            InputField field = null;
            for (Transform t = target == null ? null : target.transform; t != null && field == null; t = t.parent)
                t.TryGetComponent(out field);
            Slider slider;
            if (field == null && target != null && target.TryGetComponent(out slider) && slider.IsActive() && slider.IsInteractable())
            {
                // A slider takes the typed number as the value its handle is dragged to.
                slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            if (field == null || !field.IsActive() || !field.IsInteractable() || field.readOnly)
                return false;

            EventSystem eventSystem = EventSystem.current;
            if (eventSystem != null)
                eventSystem.SetSelectedGameObject(field.gameObject);
            else
                field.ActivateInputField();
            field.text = text;
            if (field.isFocused)
                field.DeactivateInputField();
            else
                field.onEndEdit.Invoke(field.text);
            if (eventSystem != null && eventSystem.currentSelectedGameObject == field.gameObject)
                eventSystem.SetSelectedGameObject(null);
            return true;
        }

        // The text an object shows: its InputField's text, else its Text's text, else null. Nothing
        // is added to the object.
        public static string ShownText(GameObject target)
        {
            if (target == null)
                return null;
            InputField field;
            if (target.TryGetComponent(out field))
                return field.text;
            Text label;
            if (target.TryGetComponent(out label))
                return label.text;
            return null;
        }
    }
}
