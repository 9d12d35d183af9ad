/*
 * Runs a 60-second cooldown on a button: Start disables it, the label counts down once per elapsed
 * second, and when the count reaches 0 the button is re-enabled and the counter object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour {
    public Button button;
    public Text text;
    private int time;
    private float timer;
    private bool Istick = true;
    public static void GetInstance(Button btn, Text txt)
    {
        GameObject go = new GameObject("TimeCounter");
        TimeCounter t = go.AddComponent<TimeCounter>();
        t.button = btn;
        t.text = txt;
    }
	// Use this for initialization
	void Start () {
        time = 60;
        timer = Time.timeSinceLevelLoad;
        button.interactable = false;
	}

    void UpdateTime()
    {
        if (Istick)
        {
            if (Time.timeSinceLevelLoad - timer >= 1)
            {
                timer = Time.timeSinceLevelLoad;
                time--;
                text.text = time.ToString()+"s";
            }
            if (time <= 0)
            {
                Istick = false;
            }
        }
        else
        {
            // Runs on the frame after the count reaches 0.
            button.interactable = true;
            text.text = "发送";
            Destroy(gameObject);
        }
    }
	// Update is called once per frame
	void Update () {
        UpdateTime();
	}
}
