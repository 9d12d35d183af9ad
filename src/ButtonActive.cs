/*
 * On click, applies an on/off state to each target GameObject by index, using a disable tween
 * where the target has one, then plays a UI sound; an object named setting opens the game options
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActive : MonoBehaviour
{
    public GameObject[] Targets;
    public bool[] States;
    private Button button;

    private void Start()
    {
        button = GetComponent<Button>();
        if (button == null)
        {
            // Without a Button, clicks come through EventTriggerListener, and assigning onClick
            // replaces any handler already there.
            var go = EventTriggerListener.Get(gameObject);
            go.onClick = DoPress;
        }
        else
        {
            button.onClick.AddListener(onPress);
        }
    }

    public void DoPress(GameObject go)
    {
        onPress();
    }

    private void onPress()
    {
        // This name check runs before the arrays are validated, so a setting button needs no
        // Targets or States.
        if (transform.name.Equals("setting"))
        {
            CellInteraction.PopGameSetting.ShowOptions(null);
            return;
        }

        if (Targets == null)
        {
            Debug.LogError("targets is null");
            return;
        }
        if (States == null)
        {
            Debug.LogError("States is null");
            return;
        }
        // Targets[i] takes States[i], so both arrays must be the same length.
        if (Targets.Length != States.Length)
        {
            Debug.LogError("targets.Length !=States.Length");
            return;
        }
        for (var i = 0; i < Targets.Length; i++)
        {
            var target = Targets[i];
            var state = States[i];
            if (target == null)
            {
                continue;
            }
            if (state == false)
            {
                // A target with UIOnDisableTween is left to hide itself through its tween instead
                // of being deactivated at once.
                var tween = target.GetComponent<UIOnDisableTween>();
                if (tween != null)
                {
                    tween.PlayDisableTween();
                }
                else
                {
                    target.SetActive(false);
                }
            }
            else
            {
                target.SetActive(true);
            }
        }

        Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
    }
}
