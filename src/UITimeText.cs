/*
 * Shows a countdown, or the system clock when systemTime is set, in a Text. StartTime seeds the
 * seconds, Update ticks about once per real second using realtimeSinceStartup, and UpdateText
 * formats the value; once the count drops below zero, counting stops and the callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Text))]
public class UITimeText : MonoBehaviour
{
    public Text lblTime;

    [SerializeField]
    public string m_strFormat = string.Empty;

    private EVENT_VOID callbackFun;
    private int m_Time = 0;
    [SerializeField] public bool systemTime = false;

    private TimeSpan timeSpan = new TimeSpan();

    private bool isStartCount = false;

    private float time1, time2;

    private void Update()
    {
        if (isStartCount)
        {
            time1 = Time.realtimeSinceStartup;
            // time2 is reset to the tick's own time, so each tick waits a full second from the
            // last one and any overshoot is not made up.
            if (time1 - time2 >= 1.0f)
            {
                if (!systemTime)
                {
                    m_Time--;
                    // For example, StartTime(2) shows 02, then 01, then 00; on the third tick
                    // m_Time is -1, counting stops and UpdateText fires the callback.
                    if (m_Time < 0)
                    {
                        isStartCount = false;
                    }
                }
                time2 = time1;
                UpdateText();
            }
        }
    }

    private string ChangeOneTime(int value)
    {
        // Pads to two digits: 5 gives 05, and 12 stays 12.
        return value > 9 ? value.ToString() : "0" + value;
    }

    private void UpdateText()
    {
        if (lblTime != null)
        {
            if (systemTime)
            {
                lblTime.text = DateTime.Now.ToString(m_strFormat);
            }
            else
            {
                if (m_Time >= 0)
                {
                    timeSpan = new TimeSpan(0, 0, m_Time);
                    // {0} to {3} are hours, minutes, seconds and days. For 90061 s, a format with
                    // {3} gets 01, 01, 01, 01; without it, hours absorb days, giving 25, 01, 01.
                    if (m_strFormat.IndexOf("{3}") != -1)
                    {
                        lblTime.text = string.Format(m_strFormat,
                            ChangeOneTime(timeSpan.Hours),
                            ChangeOneTime(timeSpan.Minutes),
                            ChangeOneTime(timeSpan.Seconds),
                            ChangeOneTime(timeSpan.Days));
                    }
                    else
                    {
                        lblTime.text = string.Format(m_strFormat,
                            ChangeOneTime(24*timeSpan.Days + timeSpan.Hours),
                            ChangeOneTime(timeSpan.Minutes),
                            ChangeOneTime(timeSpan.Seconds));
                    }
                }
                else
                {
                    if (callbackFun != null)
                        callbackFun();
                }
            }
        }
    }

    public void StartTime(int value, EVENT_VOID callback = null)
    {
        this.callbackFun = callback;
        // A non-positive value calls back at once and leaves the timer and text untouched, so
        // system-time mode still needs a positive value to start.
        if (value <= 0)
        {
            if (callbackFun != null)
                callbackFun();
            return;
        }
        if (lblTime == null)
        {
            lblTime = gameObject.GetComponent<Text>();
        }
        if (lblTime != null)
        {
            time2 = Time.realtimeSinceStartup;
            m_Time = value;
            UpdateText();
            isStartCount = true;
        }
    }

    public void StopTimer()
    {
        isStartCount = false;
    }
}
