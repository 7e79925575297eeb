/*
 * Shows one special live series at a time and lets the player start one of its live matches. On
 * enable it draws the current series if SplLiveSeriesData already holds the events, or else starts
 * that object's getEventsData coroutine. refreshUI clamps the series index and writes the series
 * name. updateEndsInTimeForActiveSeries then re-marks each match as live or expired against the
 * time from getTimeSinceLastRequest and builds the match list text. selectMatch remembers a match,
 * and playSelectedMatch checks it again against the current time before it hands the teams, mode
 * and key to LiveEventsUI.playLiveMatch.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The special live events screen: it asks for the special schedule when it opens, shows one series
/// at a time with each match live, upcoming or expired against the server's clock, and plays the
/// live ones.
/// </summary>
public class SplLiveSeriesUI : MonoBehaviour
{
    public static SplLiveSeriesUI instance;

    public int currentActiveSeries;
    public SplMatch_local selectedMatch;

    public Text seriesNameText;
    public Text matchListText;
    public Text endsInText;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // With no data object yet, the screen stays as it was and nothing is requested.
        if (SplLiveSeriesData.instance == null)
            return;
        if (SplLiveSeriesData.instance.isSplEventsDataAvailable)
            refreshUI(currentActiveSeries);
        else
            SplLiveSeriesData.instance.StartCoroutine(SplLiveSeriesData.instance.getEventsData());
    }

    public void refreshUI(int index)
    {
        SplLiveEventInfo[] all = SplLiveSeriesData.instance.allSplLiveEventInfo;
        if (all == null || all.Length == 0)
            return;
        // The clamp stops next and previous at the ends. For example, with 3 series, index 3
        // becomes 2 and index -1 becomes 0.
        currentActiveSeries = Mathf.Clamp(index, 0, all.Length - 1);
        seriesNameText.text = all[currentActiveSeries].name1 + " " + all[currentActiveSeries].name2 + " " + all[currentActiveSeries].name3;
        updateEndsInTimeForActiveSeries(all[currentActiveSeries]);
    }

    public void nextSeries()
    {
        refreshUI(currentActiveSeries + 1);
    }

    public void previousSeries()
    {
        refreshUI(currentActiveSeries - 1);
    }

    public void updateEndsInTimeForActiveSeries(SplLiveEventInfo info)
    {
        SplLiveSeriesData sd = SplLiveSeriesData.instance;
        DateTime now = sd.getTimeSinceLastRequest();
        StringBuilder list = new StringBuilder();
        bool anyLive = false;
        for (int j = 0; j < info.Matches.Length; j++)
        {
            SplMatch_local m = info.Matches[j];
            // The flags are written on the match object held in the data set, so later readers of
            // that match see this check.
            m.isAvailable = sd.isMatchAvailable(now, m.StartDate, m.EndDate);
            m.isExpired = sd.isMatchExpired(now, m.EndDate);
            list.Append((j + 1) + ". " + m.Team1 + " v " + m.Team2 + " (" + m.GameMode + ") " + LiveEventsUI.statusOf(m.isExpired, m.isAvailable, sd.getEndsInTimeMatch(now, m)) + "\n");
            anyLive |= m.isAvailable;
        }
        // A series counts as available when at least one of its matches is live at this moment.
        info.isSeriesAvailable = anyLive;
        matchListText.text = list.ToString();
        // Once the clock reaches the series end, the text shows the ended label instead of a span
        // that has run out.
        endsInText.text = now >= info.EndDate ? "SERIES ENDED" : "ENDS IN " + LiveEventsUI.format(info.EndDate - now);
    }

    public void selectMatch(int index)
    {
        selectedMatch = SplLiveSeriesData.instance.allSplLiveEventInfo[currentActiveSeries].Matches[index];
        SplLiveSeriesData.instance.selectedMatchName = selectedMatch.Name;
    }

    /// <summary>
    /// Plays the selected match while it is live; an upcoming or expired one is refused.
    /// </summary>
    public void playSelectedMatch()
    {
        SplLiveSeriesData sd = SplLiveSeriesData.instance;
        DateTime now = sd.getTimeSinceLastRequest();
        if (selectedMatch == null || !sd.isMatchAvailable(now, selectedMatch.StartDate, selectedMatch.EndDate))
        {
            // With no match selected, the "not live yet" message is shown, because the expiry
            // check needs a match.
            string why = selectedMatch != null && sd.isMatchExpired(now, selectedMatch.EndDate) ? "This match has expired." : "This match is not live yet.";
            ModalPanel.Instance().Alert("SPECIAL EVENT", why, delegate () { ModalPanel.Instance().ClosePanel(); }, "OK");
            return;
        }
        SplLiveEventInfo info = sd.allSplLiveEventInfo[currentActiveSeries];
        // The save mode is entered under the match key before the live flags are set and the match
        // is launched.
        SaveMode.enterMode(selectedMatch.matchUniqueKey);
        sd.isUserPlayingSplLiveMode = true;
        sd.selectedSeriesName = info.name;
        sd.selectedMatchName = selectedMatch.Name;
        LiveEventsUI.playLiveMatch(sd.getIndex(selectedMatch.Team1), sd.getIndex(selectedMatch.Team2), selectedMatch.GameMode, selectedMatch.matchUniqueKey, sd.addKeyInSavedMatchesPref);
    }
}
