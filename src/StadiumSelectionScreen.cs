using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chooses the ground, the pitch and day or night for the match, then hands on to the action
/// LoadGameMenu was given (which starts the match).
/// </summary>
public class StadiumSelectionScreen : MonoBehaviour
{
    public static StadiumSelectionScreen instance;

    public int stadiumIndex;
    public int pitchIndex;
    public int matchTimeIndex;

    public Text stadiumNameText;
    public Text pitchText;
    public Text matchTimeText;

    void Awake()
    {
        instance = this;
    }

    public void show()
    {
        gameObject.SetActive(true);
        selectStadium(stadiumIndex);
        selectPitch(pitchIndex);
        selectMatchTime(matchTimeIndex);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void selectStadium(int index)
    {
        stadiumIndex = index;
        stadiumNameText.text = StadiumName.allStadiums[index].name;
    }

    public void selectPitch(int index)
    {
        pitchIndex = index;
        pitchText.text = PitchType.allPitches[index].camelCase;
    }

    public void selectMatchTime(int index)
    {
        matchTimeIndex = index;
        matchTimeText.text = MatchTime.allPitches[index].camelCase;
    }

    /// <summary>
    /// Puts the chosen conditions into the match and runs the menu's next step.
    /// </summary>
    public void confirm()
    {
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        }
        Match.mmd.stadiumName = StadiumName.allStadiums[stadiumIndex];
        Match.mmd.stadiumPitchCondition = PitchType.allPitches[pitchIndex];
        Match.mmd.stadiumMatchCondition = MatchTime.allPitches[matchTimeIndex];
        Match.mmd.isNightMode = Match.mmd.stadiumMatchCondition.isNightMode();
        // The custom tour's series and the tournament keep the ground for their matches.
        if (CustomTourManager.ctm != null && CustomTourManager.ctm.isUserPlayingCustomTour && CustomTourManager.ctm.selectedSeries != null)
        {
            CustomTourManager.ctm.selectedSeries.selectedStadiumName = StadiumName.allStadiums[stadiumIndex];
            CustomTourManager.ctm.selectedSeries.stadiumPitchCondition = PitchType.allPitches[pitchIndex];
            CustomTourManager.ctm.selectedSeries.stadiumMatchCondition = MatchTime.allPitches[matchTimeIndex];
        }
        else if (TournamentManager.instance != null && TournamentManager.instance.isTournamentModeActive)
        {
            TournamentManager.instance.currentTournamentConfig.selectedStadiumName = StadiumName.allStadiums[stadiumIndex];
            TournamentManager.instance.currentTournamentConfig.stadiumPitchCondition = PitchType.allPitches[pitchIndex];
            TournamentManager.instance.currentTournamentConfig.stadiumMatchCondition = MatchTime.allPitches[matchTimeIndex];
        }
        hide();
        if (LoadGameMenu.instance.stadiumSelectedAction != null)
        {
            LoadGameMenu.instance.stadiumSelectedAction();
        }
    }

    /// <summary>
    /// Back to the game settings.
    /// </summary>
    public void back()
    {
        hide();
        LoadGameMenu.instance.loadGameSetting();
    }
}
