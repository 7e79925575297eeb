using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The countdown on a campaign card: time left until the given moment (a live contest's end or an
/// upcoming one's start), refreshed every second.
/// </summary>
public class CampaignStatusUtility : MonoBehaviour
{
    public Text Txt_time;
    public DateTime targetTime;

    public void Init(DateTime targetTime)
    {
        this.targetTime = targetTime;
        CancelInvoke("Refresh");
        Refresh();
        InvokeRepeating("Refresh", 1f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("Refresh");
    }

    void Refresh()
    {
        TimeSpan left = targetTime - DateTime.Now;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        Txt_time.text = left.Days > 0
            ? string.Format("{0}D {1}H", left.Days, left.Hours)
            : string.Format("{0:00}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
    }
}
