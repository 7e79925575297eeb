using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown label: refreshBreakTimeUI shows the time left as hours, minutes and seconds (days in front when there are any);
/// a span at or below zero shows zero.
/// </summary>
public class TimerUI : MonoBehaviour
{
    public Text timerText;

    private TimeSpan timeSpan;

    public TimeSpan GetTimeSpan
    {
        get { return timeSpan; }
    }

    public void refreshBreakTimeUI(TimeSpan timeLeft)
    {
        timeSpan = timeLeft.Ticks > 0 ? timeLeft : TimeSpan.Zero;
        string hms = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        timerText.text = timeSpan.Days > 0 ? timeSpan.Days + "D " + hms : hms;
    }
}
