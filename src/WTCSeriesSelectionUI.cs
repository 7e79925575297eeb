/*
 * Builds the tournament hub: a scrollable grid of series cards and a points table, both rebuilt
 * from WTCManager.instance.wtcTour on each call. GenerateSeriesList clears the old cards and
 * creates one WTCSeriesUI per series. It swaps each series so the user's team sits in teamA and
 * copies the series' status flags onto the card. SwitchMatchListView then toggles between all
 * cards and only the user's. GeneratePointsTable builds WTCTeamPoints rows the same way and tags
 * the top rows once the later series finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class WTCSeriesSelectionUI : MonoBehaviour
{
    public static WTCSeriesSelectionUI instance;

    [Header("Series Objects")]
    public GameObject seriesList;
    public GameObject stageTable;

    public ScrollAutoAdjust horizontalListScroll;
    public int noOfItems;
    public GameObject item;
    public GridLayoutGroup gridLayout;
    public RectTransform scrollContent;

    public bool hasSavedData;
    public Text screenTitle;
    public Text switchViewText;

    [Header("Points Table Objects")]
    public GameObject PointsTable;
    public GameObject PoolContent;
    public GameObject teamPoint;
    /// <summary>
    /// Holds the card currently being filled in GenerateSeriesList and is reused on every
    /// iteration.
    /// </summary>
    TournamentMatch tempMatchView;
    WTCSeriesUI tempSeriesData;

    /// <summary>
    /// True while only the user's series are shown. GenerateSeriesList sets it true just before
    /// calling SwitchMatchListView, so the toggle lands on the all-series view.
    /// </summary>
    public bool UserView;

    void Awake()
    {
        instance = this;
    }

    public void ClearOldElement()
    {
        MyDebug._logError("hasSavedData--111111111 ::" + hasSavedData);
        // Every old card is destroyed before a rebuild, so cards don't pile up across calls.
        for (int i = 0; i < gridLayout.transform.childCount; i++)
        {
            Destroy(gridLayout.transform.GetChild(i).gameObject);
        }
        MyMath.setY(gridLayout.transform.position, 0f);

    }

    public void GenerateSeriesList()
    {

        ClearOldElement();

        // The scroll is reset to its start, so a rebuilt list opens at the first series.
        horizontalListScroll.ResetScroll();
        scrollContent.anchoredPosition = Vector3.zero;
        print("scrollContent.anchoredPositionscrollContent.anchoredPosition============" + scrollContent.anchoredPosition);
        for (int i = 0; i < WTCManager.instance.wtcTour.wtcSeries.Count; i++)
        {
            WTCSeries rawSeriesData = WTCManager.instance.wtcTour.wtcSeries[i];
            GameObject seriesView = Instantiate(item, gridLayout.transform);
            seriesView.SetActive(true);
            tempSeriesData = seriesView.GetComponent<WTCSeriesUI>();

            // Only the last index passes i > Count - 2. If the second-to-last series is not yet
            // completed, the final is drawn as a team-less TBD card. For example, with 7 series,
            // index 6 stays TBD until series index 5 is completed.
            if (i > WTCManager.instance.wtcTour.wtcSeries.Count - 2 && !WTCManager.instance.wtcTour.wtcSeries[WTCManager.instance.wtcTour.wtcSeries.Count - 2].isCompleted)
            {

                tempSeriesData.gameObject.name = "FINAL SERIES";
                tempSeriesData.vsText.text = "TBD";
                tempSeriesData.seriesNameText.text = "FINAL SERIES";

                tempSeriesData.teamAFlag.gameObject.SetActive(false);
                tempSeriesData.teamBFlag.gameObject.SetActive(false);
                tempSeriesData.teamAText.gameObject.SetActive(false);
                tempSeriesData.teamBText.gameObject.SetActive(false);
                tempSeriesData.seriesIndex = i;
                tempSeriesData.winningTeamText.text = "";

                tempSeriesData.isUserSeries = false;
                tempSeriesData.isSeriesUnlocked = false;
                tempSeriesData.isSeriesActive = false;
                tempSeriesData.isSeriesCompleted = false;
                tempSeriesData.isSeriesWon = false;
                tempSeriesData.isSeriesTie = false;

                // Returning here ends the method, so UserView and SwitchMatchListView below are
                // not reached on this path.
                return;
            }

            // Sides are swapped when the user is teamB, so the user's team always ends up in
            // teamA. WTCSeriesUI relies on teamBText holding the opponent.
            if (rawSeriesData.teamB.teamName == WTCManager.instance.userTeam.teamName)
            {
                WTCTeam tempTeam = rawSeriesData.teamB;
                rawSeriesData.teamB = rawSeriesData.teamA;
                rawSeriesData.teamA = tempTeam;
                WTCManager.instance.wtcTour.wtcSeries[i] = rawSeriesData;
            }

            if (i < WTCManager.instance.wtcTour.wtcSeries.Count - 1)
            {
                // WTCSeriesUI.refreshUI copies this object name into seriesNameText, so the name
                // set here is what the card finally shows.
                tempSeriesData.gameObject.name = "SERIES " + (i + 1);
            }
            else
            {
                tempSeriesData.gameObject.name = "FINAL SERIES";
            }
            // The flags set below are read by refreshUI from WTCSeriesUI.Start, which Unity runs
            // after this method. They must all be set within this call.
            seriesView.SetActive(false);
            // Flags load from Resources/Flags by team name. A missing sprite makes Resources.Load
            // return null and leaves the image empty.
            tempSeriesData.teamAFlag.sprite = Resources.Load<Sprite>("Flags/" + rawSeriesData.teamA.teamName);
            tempSeriesData.teamAText.text = rawSeriesData.teamA.teamName;
            tempSeriesData.teamBText.text = rawSeriesData.teamB.teamName;
            tempSeriesData.teamBFlag.sprite = Resources.Load<Sprite>("Flags/" + rawSeriesData.teamB.teamName);
            tempSeriesData.seriesNameText.text = "SERIES " + (i + 1);
            tempSeriesData.seriesIndex = i;
            tempSeriesData.winningTeamText.text = rawSeriesData.winningTeam;

            // The flag is set on the tour's own series, so later rebuilds and the user-only filter
            // see it too.
            if (rawSeriesData.teamA.teamName == WTCManager.instance.userTeam.teamName)
            {
                WTCManager.instance.wtcTour.wtcSeries[i].isUserSeries = true;
            }

            if (rawSeriesData.isUserSeries)
            {
                tempSeriesData.isUserSeries = rawSeriesData.isUserSeries;
                tempSeriesData.isSeriesUnlocked = !rawSeriesData.isLocked;
            }
            // A series shows as active on its card only if it is also unlocked.
            if (!rawSeriesData.isLocked)
            {
                tempSeriesData.isSeriesUnlocked = !rawSeriesData.isLocked;
                if (rawSeriesData.isActive)
                {
                    tempSeriesData.isSeriesActive = rawSeriesData.isActive;
                }
            }
            tempSeriesData.isSeriesCompleted = rawSeriesData.isCompleted;
            tempSeriesData.isSeriesWon = rawSeriesData.isSeriestWon;
            tempSeriesData.isSeriesTie = rawSeriesData.isSeriestTie;
            seriesView.SetActive(true);
        }
        UserView = true;
        SwitchMatchListView();
    }

    public void ClearOldPointsElement()
    {
        for (int i = 0; i < PoolContent.transform.childCount; i++)
        {
            Destroy(PoolContent.transform.GetChild(i).gameObject);
        }
    }

    public void GeneratePointsTable()
    {

        // The old rows are cleared first, so each call leaves exactly one row per team.
        ClearOldPointsElement();

        print("scrollContent.anchoredPositionscrollContent.anchoredPosition============" + scrollContent.anchoredPosition);
        for (int i = 0; i < WTCManager.instance.wtcTour.wtcTeams.Count; i++)
        {
            GameObject teamView = Instantiate(teamPoint, PoolContent.transform);
            teamView.SetActive(true);



            WTCTeamPoints views = teamView.GetComponent<WTCTeamPoints>();


            views.teanRank.text = WTCManager.instance.wtcTour.wtcTeams[i].rank.ToString();
            // Tags go by list position. Once the second-to-last series is completed, rows 0 and 1
            // get (Q). Once the last series is completed too, row 0 gets (W) instead. After the
            // final, row 0 reads "(W)" and row 1 still "(Q)".
            if (WTCManager.instance.wtcTour.wtcSeries[WTCManager.instance.wtcTour.wtcSeries.Count - 2].isCompleted && i < 2)
            {
                if (WTCManager.instance.wtcTour.wtcSeries[WTCManager.instance.wtcTour.wtcSeries.Count - 1].isCompleted && i < 1)
                {
                    views.teanName.text = WTCManager.instance.wtcTour.wtcTeams[i].teamName + " <color=green>(W)</color>";
                }
                else
                {
                    views.teanName.text = WTCManager.instance.wtcTour.wtcTeams[i].teamName + " <color=green>(Q)</color>";
                }
            }
            else
            {
                views.teanName.text = WTCManager.instance.wtcTour.wtcTeams[i].teamName;
            }
            views.teanFlag.sprite = Resources.Load<Sprite>("Flags/" + WTCManager.instance.wtcTour.wtcTeams[i].teamName);
            views.seriesPlayed.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesPlayed.ToString();
            views.seriesWon.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesWins.ToString();
            views.seriesLost.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesLosses.ToString();
            views.seriesDraw.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesTies.ToString();
            views.matchesPlayed.text = WTCManager.instance.wtcTour.wtcTeams[i].played.ToString();
            views.matchesWon.text = WTCManager.instance.wtcTour.wtcTeams[i].wins.ToString();
            views.matchesLost.text = WTCManager.instance.wtcTour.wtcTeams[i].losses.ToString();
            views.matchesDraw.text = WTCManager.instance.wtcTour.wtcTeams[i].ties.ToString();
            views.seriesPlayed.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesPlayed.ToString();
            views.seriesWon.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesWins.ToString();
            views.seriesLost.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesLosses.ToString();
            views.seriesDraw.text = WTCManager.instance.wtcTour.wtcTeams[i].seriesTies.ToString();
            views.points.text = WTCManager.instance.wtcTour.wtcTeams[i].points.ToString();
        }
    }

    /// <summary>
    /// Each call flips UserView. Turning it on hides every card whose isUserSeries is false, and
    /// turning it off reactivates all cards. It walks scrollContent's children, so the cards must
    /// be children of scrollContent.
    /// </summary>
    public void SwitchMatchListView()
    {
        if (!UserView)
        {
            UserView = true;
            switchViewText.text = "MY SERIES";
            Debug.LogError(scrollContent.childCount + " UserView: " + UserView);
            for (int i = 0; i < scrollContent.childCount; i++)
            {
                if (!scrollContent.GetChild(i).GetComponent<WTCSeriesUI>().isUserSeries)
                {
                    scrollContent.GetChild(i).gameObject.SetActive(false);
                }
            }

        }
        else
        {
            UserView = false;
            switchViewText.text = "ALL SERIES";
            Debug.LogError(scrollContent.childCount + " UserView: " + UserView);
            for (int i = 0; i < scrollContent.childCount; i++)
            {
                scrollContent.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    private void InitializeNewItem(string name)
    {
        var newItem = Instantiate(item);
        newItem.name = name;
        newItem.transform.parent = gridLayout.transform;
        newItem.transform.localScale = Vector3.one;
        newItem.SetActive(true);
    }
}
