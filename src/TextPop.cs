/*
 * Spawns floating text messages by cloning the "Model" child under this object and passing the
 * text, duration and colour to the clone's PopMessage. A text already in tipsStrList is not
 * spawned again, and isShowing becomes true once a clone receives its message.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextPop : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one reached through it.
    /// </summary>
    public static TextPop Instance;
    Transform Model;

    public List<string> tipsStrList = new List<string>();

    //是否正在显示文字
    public bool isShowing = false;

    void Awake()
    {
        Instance = this;
        Model = base.gameObject.transform.Find("Model");
    }

    public void ShowPopMessage(string text, float showTime, Color TextColor)
    {
        if (Model != null)
        {
            // While a string is still in tipsStrList, repeated calls with the same text return
            // here without making a second clone.
            if (tipsStrList.Contains(text))
            {
                return;
            }
            tipsStrList.Add(text);
            GameObject t = GameObject.Instantiate(Model.gameObject);
            if (t)
            {
                t.GetComponent<RectTransform>().localScale = Vector3.one;
                t.transform.SetParent(this.gameObject.transform);
                t.transform.localScale = Vector3.one;
                t.SetActive(true);
                PopMessage tip = t.GetComponent<PopMessage>();
                if (tip != null)
                {
                    isShowing = true;
                    tip.ShowPopMessage(text, showTime, TextColor);
                }
            }
        }
    }

    public void ShowPopMessage(string text, float showTime)
    {
        ShowPopMessage(text, showTime, Color.white);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
