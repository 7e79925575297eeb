/*
 * Fills one panel with an innings' figures (title, batting side, score, run rate, extras, leading
 * batsmen and bowlers, and a target line), then shows it and asks the ad system for an ad. The
 * same component serves two scene objects, which Awake tells apart only by name. The instance a
 * call comes through decides which ad spot is used and which cut scene continueButton ends.
 * shownInnings and shownScreen keep what was last shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The summary between innings (instance) and, on the object named "InningSummaryDayStatus", the
/// Test's session and day summary (dayStatusInstance). Its continue button ends the cut scene
/// that waits for it.
/// </summary>
public class InningSummary : MonoBehaviour
{
    public static InningSummary instance;
    public static InningSummary dayStatusInstance;

    public GameObject panel;
    public Text title;
    public Image flag;
    public Text teamName;
    public Text score;
    public Text runRate;
    public Text extras;
    public Text topBatsmen;
    public Text topBowlers;
    public Text message;

    /// <summary>
    /// Cleared by an autoplay bought with a video, so the innings end shows no further ad.
    /// </summary>
    public bool showVideoAdOnInningEnd = true;

    public Innings shownInnings;
    public int shownScreen;

    void Awake()
    {
        // The name must match exactly; every other object with this component takes the instance
        // slot, and the last one to wake wins.
        if (gameObject.name == "InningSummaryDayStatus")
        {
            dayStatusInstance = this;
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        panel.SetActive(false);
    }

    /// <summary>
    /// Screens 1 to 3 end a session (3 ends the day), 4 ends the innings.
    /// </summary>
    public void showInningSummary(Innings innings, int screenToShow)
    {
        shownInnings = innings;
        shownScreen = screenToShow;
        OverManagement om = innings.overManager;

        if (screenToShow == InningOverCutScene.inningOverScreen)
        {
            title.text = "INNINGS " + (innings.inningIndex + 1) + " OVER";
        }
        else if (screenToShow == InningDayCutScene.session3Screen)
        {
            // Stumps uses the day number one below what getDayInt returns, while session ends use
            // it as is; screenToShow doubles as the session number, so screen 2 reads END OF
            // SESSION 2.
            title.text = "STUMPS - DAY " + (DaySystem.getDayInt() - 1);
        }
        else
        {
            title.text = "END OF SESSION " + screenToShow + " - DAY " + DaySystem.getDayInt();
        }

        flag.sprite = innings.battingTeam.flag;
        teamName.text = innings.battingTeam.teamName;
        score.text = om.totalRuns + "/" + innings.wicketsFallen + " (" + om.oversStatusString() + ")";
        // Counts completed overs times six plus the current over's countable deliveries: 130 runs
        // off 10 overs and 3 balls is 63 balls, and 130 / 10.5 = 12.38. With no balls bowled yet
        // the rate shows as a dash instead of dividing by zero.
        int balls = om.totalOvers() * 6 + om.currentOver.getCountableDeliveries();
        runRate.text = balls > 0 ? "RUN RATE: " + (om.totalRuns / (balls / 6f)).ToString("F2") : "RUN RATE: -";
        int ex = 0;
        foreach (Over o in om.overs)
        {
            ex += o.getExtras();
        }
        extras.text = "EXTRAS: " + ex;
        topBatsmen.text = battingFigures(innings);
        topBowlers.text = bowlingFigures(innings);

        Match m = Match.mmd;
        // After the last innings there is no next one, so the target line is left empty.
        Innings next = innings.inningIndex + 1 < m.allInnings.Length ? m.allInnings[innings.inningIndex + 1] : null;
        if (screenToShow == InningOverCutScene.inningOverScreen && next != null && next.isChasing)
        {
            message.text = next.battingTeam.fullName.ToUpper() + " NEED " + m.target + " RUNS TO WIN";
        }
        else
        {
            message.text = "";
        }

        panel.SetActive(true);
        MyDebug._log("InningSummary: " + title.text + " " + teamName.text + " " + score.text);

        // The innings summary asks for its ad only while the flag holds; the day status panel
        // always asks, naming a day break on screen 3 and a session break otherwise.
        if (this == instance && showVideoAdOnInningEnd)
        {
            AdSystem.instance.atAdSpot("inningSummary", AdSystem.modeSuffix(), null);
        }
        else if (this == dayStatusInstance)
        {
            AdSystem.instance.atAdSpot(screenToShow == InningDayCutScene.session3Screen ? "DayBreak" : "SessionBreak");
        }
    }

    static string battingFigures(Innings innings)
    {
        string s = "";
        foreach (Player p in innings.battingTeam.rosterPlayers)
        {
            PlayerInningData d = p.getData(innings.inningIndex);
            if (d != null && !string.IsNullOrEmpty(d.battingStatus))
            {
                // Only players with a batting status are listed, and a not-out batsman is marked
                // with an asterisk, as in 45* (30).
                s += p.info.name + " " + d.runsScored + (d.isOut ? "" : "*") + " (" + d.ballsFaced + ")\n";
            }
        }
        return s;
    }

    static string bowlingFigures(Innings innings)
    {
        string s = "";
        foreach (Player p in innings.bowlingTeam.rosterPlayers)
        {
            PlayerInningData d = p.getData(innings.inningIndex);
            // Only bowlers with at least one valid ball are listed, as wickets-runs then overs,
            // such as 2-31 (4).
            if (d != null && d.totalValidBallsBowled > 0)
            {
                s += p.info.name + " " + d.wicketsTaken + "-" + d.runsGiven + " (" + d.oversBowled + ")\n";
            }
        }
        return s;
    }

    /// <summary>
    /// Closes the summary and lets play go on.
    /// </summary>
    public void continueButton()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        panel.SetActive(false);
        // Reset here so the next innings end shows its ad again.
        showVideoAdOnInningEnd = true;
        if (this == dayStatusInstance)
        {
            InningDayCutScene.instance.EndCutSceneFromOutside();
        }
        else
        {
            InningOverCutScene.instance.EndCutSceneFromOutside();
        }
    }
}
