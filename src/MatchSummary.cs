using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The end of the match: decides the result from the innings, names the man of the match and
/// shows both with each innings' scorecards.
/// </summary>
public class MatchSummary : MonoBehaviour
{
    public static MatchSummary ms;

    public GameObject screenPanel;
    public Text resultText;
    public Text yourTeamName, yourTeamScore;
    public Text oppTeamName, oppTeamScore;
    public Image yourFlag, oppFlag;
    public Text manOfTheMatchText;
    public Text scoreCardTitle;
    public BattingScoreCardInningData battingScoreCard;
    public BowlingScoreCardInningData bowlingScoreCard;
    /// <summary>
    /// The contest's result screen, shown at the end of a cash-league match (it posts the score).
    /// </summary>
    public GameObject eclResultScreen;

    public string currentScreen = "";
    public bool isAdImpact;
    public bool isPvpPlayAgain;

    /// <summary>
    /// "WON", "LOST", "TIE" or "DRAW", from the user's side.
    /// </summary>
    public string result = "";
    public string resultMessage = "";
    public Team winningTeam;
    public Player manOfTheMatch;
    public int scoreCardIndex;

    void Awake()
    {
        ms = this;
    }

    void Start()
    {
        screenPanel.SetActive(false);
    }

    /// <summary>
    /// Whether the match is decided once this innings is complete: its last innings is done, a
    /// Test side has lost by an innings, or a Test's days are used up.
    /// </summary>
    public static bool isMatchOver(Innings innings)
    {
        Innings[] all = Match.mmd.allInnings;
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            if (innings.endReason == "time")
            {
                return true;
            }
            if (innings.inningIndex == 2)
            {
                return all[0].overManager.totalRuns + all[2].overManager.totalRuns < all[1].overManager.totalRuns;
            }
        }
        return innings.inningIndex + 1 >= all.Length || all[innings.inningIndex + 1] == null;
    }

    static int runsOf(Team t)
    {
        int runs = 0;
        foreach (Innings i in Match.mmd.allInnings)
        {
            if (i != null && i.isStarted && i.battingTeam == t)
            {
                runs += i.overManager.totalRuns;
            }
        }
        return runs;
    }

    // A margin of 1 is singular, as GameHUD writes "Run".
    static string runsText(int n)
    {
        return n + (n == 1 ? " RUN" : " RUNS");
    }

    static string wicketsText(int n)
    {
        return n + (n == 1 ? " WICKET" : " WICKETS");
    }

    /// <summary>
    /// Sets winningTeam (null for a tie or draw), result and resultMessage.
    /// </summary>
    public void decideResult()
    {
        Match m = Match.mmd;
        Innings[] all = m.allInnings;
        winningTeam = null;
        result = "";
        string margin = "";
        Innings last = m.currentInnings;

        if (m.gameMode.mode == Mode.TEST)
        {
            Team first = all[0].battingTeam;
            Team second = all[0].bowlingTeam;
            if (last.inningIndex == 2 && last.endReason != "time" && runsOf(first) < runsOf(second))
            {
                winningTeam = second;
                margin = "AN INNINGS AND " + runsText(runsOf(second) - runsOf(first));
            }
            else if (last.inningIndex == 3 && last.endReason == "target")
            {
                winningTeam = last.battingTeam;
                margin = wicketsText(last.maxWickets() - last.wicketsFallen);
            }
            else if (last.inningIndex == 3 && last.endReason == "allOut")
            {
                int lead = runsOf(last.bowlingTeam) - runsOf(last.battingTeam);
                if (lead > 0)
                {
                    winningTeam = last.bowlingTeam;
                    margin = runsText(lead);
                }
                else
                {
                    result = "TIE";
                }
            }
            if (winningTeam == null && result != "TIE")
            {
                result = "DRAW";
            }
        }
        else
        {
            // The last innings chased the target.
            int runs = last.overManager.totalRuns;
            if (runs >= m.target)
            {
                winningTeam = last.battingTeam;
                margin = wicketsText(last.maxWickets() - last.wicketsFallen);
            }
            else if (runs == m.target - 1)
            {
                result = "TIE";
            }
            else
            {
                winningTeam = last.bowlingTeam;
                margin = runsText(m.target - 1 - runs);
            }
        }

        if (winningTeam != null)
        {
            result = winningTeam == m.yourTeam ? "WON" : "LOST";
            resultMessage = winningTeam.fullName.ToUpper() + " WON BY " + margin;
        }
        else
        {
            resultMessage = result == "TIE" ? "MATCH TIED" : "MATCH DRAWN";
        }
    }

    /// <summary>
    /// The player with the most match points (runs plus 25 a wicket) on the winning side, or on
    /// either side when nobody won.
    /// </summary>
    public Player findManOfTheMatch()
    {
        Player best = null;
        Team[] sides = winningTeam != null ? new Team[] { winningTeam } : new Team[] { Match.mmd.yourTeam, Match.mmd.opponentTeam };
        foreach (Team t in sides)
        {
            foreach (Player p in t.rosterPlayers)
            {
                if (best == null || p.momPoints > best.momPoints)
                {
                    best = p;
                }
            }
        }
        return best;
    }

    public void showMatchSummary()
    {
        Match m = Match.mmd;
        GameManager.gm.currentState = GameManager.matchOver;

        decideResult();
        manOfTheMatch = findManOfTheMatch();
        // The result moves on the mode the match belongs to; a finished match is no longer offered for resume.
        if (CustomTourManager.ctm != null && CustomTourManager.ctm.isUserPlayingCustomTour) CustomTourManager.ctm.calculateResult(CustomTourManager.ctm.selectedSeries, result == "TIE" || result == "DRAW", result == "WON");
        if (TournamentManager.instance != null && TournamentManager.instance.isTournamentModeActive) TournamentManager.instance.currentTournamentConfig.setUserMatchResult(result == "TIE", result == "WON");
        if (WTCManager.instance != null && WTCManager.instance.isUserPlayingWTCMode) WTCManager.instance.setMatchResult(result == "TIE", result == "DRAW", result == "WON");
        if (LiveSeriesData.instance != null && LiveSeriesData.instance.isUserPlayingLiveEventMode) LiveSeriesData.instance.saveLiveGameResult(LiveSeriesData.instance.selectedSeriesName, LiveSeriesData.instance.selectedMatchName, result);
        if (SplLiveSeriesData.instance != null && SplLiveSeriesData.instance.isUserPlayingSplLiveMode) SplLiveSeriesData.instance.saveLiveGameResult(SplLiveSeriesData.instance.selectedSeriesName, SplLiveSeriesData.instance.selectedMatchName, result);
        if (PvPManager.instance.isUserPlayingPvPMode) PvpResultScreen.instance.PostMatchResult(result);
        if (CashLeagueContestHandler.instance != null && CashLeagueContestHandler.instance.isECLModePlaying) eclResultScreen.SetActive(true);
        if (m.isMultiplayerMatch) postMultiplayerResult();
        SaveMode.instance.clearSavedMatch();
        SaveMode.instance.isUserPlayingSaveMode = false;
        MyDebug._log("MatchSummary: " + resultMessage + ", man of the match " + (manOfTheMatch != null ? manOfTheMatch.info.name : "-"));

        resultText.text = resultMessage;
        yourTeamName.text = m.yourTeam.teamName;
        oppTeamName.text = m.opponentTeam.teamName;
        yourTeamScore.text = teamScore(m.yourTeam);
        oppTeamScore.text = teamScore(m.opponentTeam);
        yourFlag.sprite = m.yourTeam.flag;
        oppFlag.sprite = m.opponentTeam.flag;
        manOfTheMatchText.text = manOfTheMatch != null ? "MAN OF THE MATCH: " + manOfTheMatch.info.name.ToUpper() : "";

        if (GameHUD.instance != null)
        {
            GameHUD.instance.hideGameHUD();
        }
        screenPanel.SetActive(true);
        currentScreen = "MatchSummary";
        showScoreCard(0);

        AdSystem.instance.atAdSpot("matchSummary", AdSystem.modeSuffix(), null);
        if (CommentryAudio.ca != null)
        {
            if (result == "WON")
            {
                CommentryAudio.ca.MatchOverWon();
            }
            else if (result == "LOST")
            {
                CommentryAudio.ca.MatchOverLoss();
            }
            else if (result == "TIE")
            {
                CommentryAudio.ca.MatchOverTie();
            }
        }
    }

    /// <summary>
    /// A tournament match's result goes to its leaderboard, and the match no longer counts as started (else the next dashboard
    /// visit would post it as a forfeit).
    /// </summary>
    void postMultiplayerResult()
    {
        Match m = Match.mmd;
        PostToLeaderboard post = PostToLeaderboard.getNewInstance(m, result == "WON" ? "win" : result == "LOST" ? "lose" : "tie");
        GameRPCs.instance.RPC_PostToLeaderboard(NkSessionMgr.mgr._client, post, (MpTournament tournament) => m.mpTournament = tournament,
            (error) => MyDebug._logError("MatchSummary: post error " + error.Message), null);
        PlayerPrefs.DeleteKey("MultiplayerMatchStarted.matchId");
        PlayerPrefs.DeleteKey("MultiplayerMatchStarted.tournamentId");
    }

    /// <summary>
    /// The side's innings as runs/wickets (overs), "&amp;"-joined for a Test.
    /// </summary>
    string teamScore(Team t)
    {
        string s = "";
        foreach (Innings i in Match.mmd.allInnings)
        {
            if (i != null && i.isStarted && i.battingTeam == t)
            {
                s += (s == "" ? "" : " & ") + i.overManager.totalRuns + "/" + i.wicketsFallen + " (" + i.overManager.oversStatusString() + ")";
            }
        }
        simulation.FakeData fake = Match.mmd.fakeData;
        if (s == "" && Match.mmd.gameMode.mode == Mode.CHASETARGET && fake != null)
        {
            // The side that set the chase's target: its made-up innings.
            s = fake.totalScored + "/" + fake.wickets + " (" + fake.totalOvers + ".0)";
        }
        return s == "" ? "-" : s;
    }

    public void showScoreCard(int inningIndex)
    {
        Innings inning = Match.mmd.allInnings[inningIndex];
        if (inning == null || !inning.isStarted)
        {
            return;
        }
        scoreCardIndex = inningIndex;
        scoreCardTitle.text = inning.battingTeam.teamName + " INNINGS " + (inningIndex + 1);
        battingScoreCard.show(inning, inning.battingTeam);
        bowlingScoreCard.show(inning, inning.bowlingTeam);
    }

    /// <summary>
    /// Shows the next innings' scorecard; after the last one, leaves for the main menu.
    /// </summary>
    public void nextButton()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        int next = scoreCardIndex + 1;
        if (next < Match.mmd.allInnings.Length && Match.mmd.allInnings[next] != null && Match.mmd.allInnings[next].isStarted)
        {
            showScoreCard(next);
            return;
        }
        screenPanel.SetActive(false);
        PauseMenu.pm.mainMenuBtn(false);
    }

    /// <summary>
    /// Sets the same match up again. A PvP match first goes back to the menu to pick the team
    /// (isPvpPlayAgain), and its second call there only resets; any other match reloads at once.
    /// </summary>
    public void ClickPlayAgain()
    {
        SaveMode.instance.isUserPlayingSaveMode = false;
        Match.mmd.matchUniqueKey = MyMath.getUniqueKey();
        if (PvPManager.instance.isUserPlayingPvPMode)
        {
            if (!isPvpPlayAgain)
            {
                isPvpPlayAgain = true;
                SceneManager.LoadScene("MainMenu");
            }
            return;
        }
        ScreenManager.sm.LoadGameScene("GameSceneG");
    }
}
