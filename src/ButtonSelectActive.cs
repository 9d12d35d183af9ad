/*
 * Shows ActiveObjects while the pointer is over this object and hides them otherwise, starting
 * hidden.
 */
using UnityEngine;

public class ButtonSelectActive : MonoBehaviour
{
    public GameObject[] ActiveObjects;

    private void Start()
    {
        var go = EventTriggerListener.Get(gameObject);
        // Using += keeps the handlers that other components added to the same listener.
        go.onEnter += onEnter;
        go.onExit += onExit;
        SetActiveAll(false);
    }


    public void onEnter(GameObject go)
    {
        SetActiveAll(true);
    }

    public void onExit(GameObject go)
    {
        SetActiveAll(false);
    }

    private void SetActiveAll(bool state)
    {
        // With no array assigned, enter and exit do nothing.
        if (ActiveObjects == null)
        {
            return;
        }
        for (var i = 0; i < ActiveObjects.Length; i++)
        {
            var target = ActiveObjects[i];
            target.SetActive(state);
        }
    }
}
