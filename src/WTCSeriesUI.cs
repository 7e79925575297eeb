/*
 * Shows one series card in the hub list. GenerateSeriesList sets its fields, and Start wires the
 * button and calls refreshUI, which turns the flags into a status label, a lock icon and a button
 * label. Pressing the button routes by state. A completed series opens match selection for
 * viewing. A "RESUME" card reloads the saved series. Any other card sets both teams, unlocks the
 * series, marks the tour active and opens the format settings screen.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class WTCSeriesUI : MonoBehaviour
{
    /// <summary>
    /// Every card overwrites this in Awake, so it refers to the most recently created card.
    /// </summary>
    public static WTCSeriesUI instance;

    public Image teamAFlag;
    public Image teamBFlag;

    public Text teamAText;
    public Text teamBText;

    public Text seriesNameText;
    public Text winningTeamText;
    public Text seriesStatusText;

    public Text vsText;

    public bool isUserSeries;
    public int seriesIndex;

    public bool isSeriesUnlocked;
    public bool isSeriesActive;
    public bool isSeriesCompleted;
    public bool isSeriesWon;
    public bool isSeriesTie;



    public Button playButton;

    public GameObject Lock;

    public Color32 wonColor;
    public Color32 activeColor;

    void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        wonColor = new Color32(225, 197, 108, 255);
        activeColor = new Color32(128, 190, 252, 255);

        // Listeners are cleared first so that a single press calls SelectSeries only once.
        playButton.onClick.RemoveAllListeners();
        playButton.onClick.AddListener(SelectSeries);

        refreshUI();
    }

    void SelectSeries()
    {
        Match.mmd.CommentrySwictchable();
        print("GOtoSeriesSettings");
        if (isSeriesCompleted)
        {
            WTCManager.instance.wtcTour.selectedSeries = WTCManager.instance.wtcTour.wtcSeries[seriesIndex];
            WTCScreensHandler.instance.GoToMatchSelectionScreen();
            return;
        }
        // This branch keys on the label set by refreshUI, and "RESUME" appears only for an
        // unlocked, active user series.
        if (seriesStatusText.text != "RESUME")
        {
            print("GOtoSeriesSettings");
            Match.mmd.yourTeam = WTCManager.instance.userTeam;
            // The opponent is read from teamBText, which holds the other side because
            // GenerateSeriesList puts the user in teamA.
            Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(teamBText.text);
            WTCManager.instance.hasSaveData = true;
            WTCManager.instance.wtcTour.isTourActive = true;
            WTCManager.instance.wtcTour.wtcSeries[seriesIndex].isLocked = false;
            WTCManager.instance.wtcTour.selectedSeries = WTCManager.instance.wtcTour.wtcSeries[seriesIndex];
            WTCScreensHandler.instance.GoToSeriesFormatSettingScreen();
        }
        else
        {
            LoadSavedSeries();
        }
    }

    public void LoadSavedSeries()
    {
        Match.mmd.yourTeam = WTCManager.instance.userTeam;
        Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(teamBText.text);
        WTCManager.instance.wtcTour.selectedSeries = WTCManager.instance.wtcTour.wtcSeries[seriesIndex];
        WTCScreensHandler.instance.GoToMatchSelectionScreen();
    }

    public void refreshUI()
    {
        // The GameObject name, set by GenerateSeriesList to "SERIES n" or "FINAL SERIES", replaces
        // whatever text the card held.
        seriesNameText.text = this.name;
        if (isSeriesUnlocked)
        {

            if (isSeriesActive && isUserSeries)
            {
                seriesStatusText.text = "RESUME";
                playButton.gameObject.SetActive(true);
                Lock.SetActive(false);
            }
            else
            {
                seriesStatusText.text = "PLAY";
                playButton.gameObject.SetActive(true);
                Lock.SetActive(false);
            }
        }
        else
        {
            seriesStatusText.text = "LOCKED";
            playButton.gameObject.SetActive(false);
            Lock.SetActive(true);
        }
        // Completion is checked last, so it overrides the lock-based status and always shows the
        // button labelled VIEW. A tie takes precedence over won or lost.
        if (isSeriesCompleted)
        {
            if (isSeriesTie)
            {
                winningTeamText.gameObject.SetActive(false);
                seriesStatusText.text = "TIE";
            }
            else
            {
                if (isSeriesWon)
                {
                    seriesStatusText.text = "WON";
                    winningTeamText.gameObject.SetActive(true);
                }
                else
                {
                    seriesStatusText.text = WTCManager.instance.userTeam.teamName + " LOST";
                    winningTeamText.gameObject.SetActive(true);
                }
            }

            playButton.gameObject.SetActive(true);
            playButton.GetComponentInChildren<Text>().text = "VIEW";

        }
    }
}
