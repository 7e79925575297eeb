/*
 * Fills the live button from LiveSeriesData. It shows an offline label when there is no event data
 * and an expired label when isAllmacthesExpired reports true. Otherwise it shows the earliest
 * match's teams and its state, measured against the server-based time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's live events button: it shows the schedule's earliest match and whether it is
/// live, upcoming or over.
/// </summary>
public class LiveButtonData : MonoBehaviour
{
    public static LiveButtonData instance;

    public Text teamsText;
    public Text statusText;

    void Awake()
    {
        instance = this;
    }

    public void showEarliestMatch()
    {
        LiveSeriesData lsd = LiveSeriesData.instance;
        // The null and empty checks come first, so the schedule is never indexed or timed without
        // data.
        if (!lsd.isEventsDataAvailable || lsd.allLiveEventInfo == null || lsd.allLiveEventInfo.Length == 0)
        {
            teamsText.text = "LIVE EVENTS";
            statusText.text = "OFFLINE";
            return;
        }
        DateTime now = lsd.getTimeSinceLastRequest();
        if (lsd.isAllmacthesExpired())
        {
            teamsText.text = "LIVE EVENTS";
            statusText.text = "ALL MATCHES EXPIRED";
            return;
        }
        Match_local m = lsd.findEarliestMatchData(now, lsd.allLiveEventInfo);
        teamsText.text = m.Team1 + " v " + m.Team2;
        // Live is tested before expired. Any other match is upcoming, and there getEndsInTimeMatch
        // gives the time until its start.
        if (lsd.isMatchAvailable(now, m.StartDate, m.EndDate))
            statusText.text = "LIVE NOW - ENDS IN " + LiveEventsUI.format(lsd.getEndsInTimeMatch(now, m));
        else if (lsd.isMatchExpired(now, m.EndDate))
            statusText.text = "EXPIRED";
        else
            statusText.text = "STARTS IN " + LiveEventsUI.format(lsd.getEndsInTimeMatch(now, m));
    }
}
