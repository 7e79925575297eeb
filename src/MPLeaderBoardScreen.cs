/*
 * Drives the tournament screen, which switches between a standings tab and a fixtures tab for one
 * MpTournament. show stores the tournament, registers everyUpdate with ServerTime and computes
 * timeLeft before it picks a tab, because the standings tab reads timeLeft to decide whether to
 * hide figures. timeLeft is held in milliseconds, counted down by everyUpdate, recomputed from
 * server time on resume, and its tick registration is removed by closePanel. Team names and logos
 * for both tabs are looked up per user id through the tournament's strategy data.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MPLeaderBoardScreen : MonoBehaviour {
    public static MPLeaderBoardScreen instance;

    [Header("Panels")]
    public GameObject leaderBoardPanel;

    public GameObject fixturesPanel;
    public GameObject infoGO;
    public GameObject leaderboardInfoGO;

    [Header ("Texts")]
    public Text totalPrizeText;

    public Text mainHeading;

    [Header ("LeaderBoard Items")]
    public GameObject[] allILeaderBoardItems;

    [Header ("LeaderBoard Items")]
    public GameObject[] allFixturesItems;

    [Header ("Timer Panel")]
    public TimerUI timerUI;

    [Header ("Buttons GameObject")]
    public GameObject leaderBoardActiveBtnGO;

    public GameObject leaderBoardInActiveBtnGO;
    public GameObject fixtureActiveBtnGO;
    public GameObject fixtureInActiveBtnGO;

    [Header ("Win Panel")]
    public GameObject winPanel;

    public Text yourRankText;
    public Text winningPrizeText;

    [Header ("FTUE Elements")]
    public GameObject ftueBG;

    public Transform ftueParent;
    public GameObject ftueFixtureItem;

    /// <summary>
    /// Milliseconds until the tournament's end; negative once the end has passed.
    /// </summary>
    public long timeLeft;
    private bool onlyOnce;
    private System.TimeSpan leftTimeSpan;
    public Sprite tempSprite;

    private MpTournament mpTournamentData;
    private List<MpMatch> finalMatches;

    private void Awake () {
        instance = this;
    }

    public void show (MpTournament mpTournament, int tabNumber) {
        LoadMPDashBoardScreen.instance.currentScreen = screenNames.LEADERBOARD;
        mpTournamentData = mpTournament;
        gameObject.SetActive (true);
        // Paired with deregister in closePanel.
        ServerTime.instance.registerForUpdate (everyUpdate);
        totalPrizeText.text = "TOTAL PRIZE: " + mpTournamentData.config.total_pot.ToString ();
        mainHeading.text = mpTournamentData.config.name.ToUpper ();
        // Must run before the tab is chosen, because setLeaderBoardData branches on the timeLeft
        // computed here.
        showTimer ();

        // A tabNumber other than 0 or 1 leaves both panels and tab buttons in whatever state they
        // already had.
        if (tabNumber == 0) {
            leaderBoardBtn ();
        } else if (tabNumber == 1) {
            fixtureBtn ();
        }
    }

    public void closePanel () {
        deregister ();
        gameObject.SetActive (false);
        timerUI.transform.gameObject.SetActive (false);
        LoadMPDashBoardScreen.instance.show (false);
    }

    public void leaderBoardBtn () {
        leaderBoardPanel.SetActive (true);
        fixturesPanel.SetActive (false);
        leaderBoardActiveBtnGO.SetActive (true);
        leaderBoardInActiveBtnGO.SetActive (false);
        fixtureActiveBtnGO.SetActive (false);
        fixtureInActiveBtnGO.SetActive (true);
        setLeaderBoardData ();
    }

    public void fixtureBtn () {
        leaderBoardPanel.SetActive (false);
        fixturesPanel.SetActive (true);
        leaderBoardActiveBtnGO.SetActive (false);
        leaderBoardInActiveBtnGO.SetActive (true);
        fixtureActiveBtnGO.SetActive (true);
        fixtureInActiveBtnGO.SetActive (false);
        setFixtureData ();
    }

    /// <summary>
    /// Shows one row per leaderboard entry in list order, so row i gets rank i + 1 and
    /// winning_amount[i]. allILeaderBoardItems and winning_amount must each hold at least
    /// leaderboard.Count entries. With 3 entries and 5 row objects, rows 0–2 are shown and rows 3–4
    /// are hidden.
    /// </summary>
    private void setLeaderBoardData () {
        for (int i=0; i<allILeaderBoardItems.Length; i++) {
            if (i < mpTournamentData.leaderboard.Count) {
                allILeaderBoardItems[i].SetActive (true);
            }
            else {
                allILeaderBoardItems[i].SetActive (false);
            }
        }

        // Once the end time has passed with no match played, rows keep rank, name and logo but
        // show dashes for every figure. A timeLeft of exactly zero takes the other branch.
        if (timeLeft < 0 && !mpTournamentData.isAnyMatchPlayed ()) {
            for (int i=0; i<mpTournamentData.leaderboard.Count; i++) {
                if (allILeaderBoardItems[i] != null) {
                    allILeaderBoardItems[i].GetComponent<MPLeaderBoardItem>().setData(i + 1, mpTournamentData.leaderboard[i], mpTournamentData.config.winning_amount[i],
                        getTeamName(mpTournamentData.leaderboard[i].user_id), getTeamLogo(mpTournamentData.leaderboard[i].user_id), true);
                }
            }
        }
        else {
            for (int i = 0; i < mpTournamentData.leaderboard.Count; i++) {
                if (allILeaderBoardItems[i] != null) {
                    allILeaderBoardItems[i].GetComponent<MPLeaderBoardItem>().setData(i + 1, mpTournamentData.leaderboard[i], mpTournamentData.config.winning_amount[i],
                        getTeamName(mpTournamentData.leaderboard[i].user_id), getTeamLogo(mpTournamentData.leaderboard[i].user_id), false);
                }
            }
        }


    }

    /// <summary>
    /// Orders fixtures as the current user's matches whose type is not "normal", then the user's
    /// "normal" matches, then all other users' matches, each group keeping source order. For
    /// example, [A by another user, B user's normal, C user's other type] becomes [C, B, A]. Row i
    /// is filled from finalMatches[i], so allFixturesItems needs at least as many entries as there
    /// are matches.
    /// </summary>
    private void setFixtureData () {
        finalMatches = new List<MpMatch>();
        for (int i = 0; i < mpTournamentData.matches.Count; i++) {
            if (mpTournamentData.matches[i].user_id == NkSessionMgr.mgr.userId && mpTournamentData.matches[i].match_type != "normal") {
                finalMatches.Add(mpTournamentData.matches[i]);
            }
        }
        for (int i = 0; i < mpTournamentData.matches.Count; i++) {
            if (mpTournamentData.matches[i].user_id == NkSessionMgr.mgr.userId && mpTournamentData.matches[i].match_type == "normal") {
                finalMatches.Add(mpTournamentData.matches[i]);
            }
        }
        for (int i = 0; i < mpTournamentData.matches.Count; i++) {
            if (!(mpTournamentData.matches[i].user_id == NkSessionMgr.mgr.userId)) {
                finalMatches.Add(mpTournamentData.matches[i]);
            }
        }
        
        for(int i = 0; i < allFixturesItems.Length; i++) {
            if (i < finalMatches.Count) {
                allFixturesItems[i].SetActive(true);
            }
            else {
                allFixturesItems[i].SetActive(false);
            }
        }

        for (int i = 0; i < finalMatches.Count; i++) {
            if (allFixturesItems[i] != null) {
                allFixturesItems[i].GetComponent<MPFixtureItem>().setData(i + 1, mpTournamentData, finalMatches[i],
                    getTeamName(finalMatches[i].user_id), getTeamName(finalMatches[i].ai_id), getTeamLogo(finalMatches[i].user_id), getTeamLogo(finalMatches[i].ai_id));
            }
        }

        MpMainMenuFTUE.instance.showFixture();
    }

    /// <summary>
    /// Reads finalMatches[0], so setFixtureData must already have run and found at least one match.
    /// </summary>
    public void setFtueFixtureItemData() {
        ftueFixtureItem.SetActive(true);
        ftueFixtureItem.GetComponent<MPFixtureItem>().setData(1, mpTournamentData, finalMatches[0],
                    getTeamName(finalMatches[0].user_id), getTeamName(finalMatches[0].ai_id), getTeamLogo(finalMatches[0].user_id), getTeamLogo(finalMatches[0].ai_id));
    }

    /// <summary>
    /// Rank is the current user's zero-based position in the leaderboard plus one, and the prize is
    /// winning_amount at that position. If the user is absent, both texts keep their previous
    /// values.
    /// </summary>
    private void showWinPanel () {
        winPanel.SetActive (true);
        for (int i = 0; i < mpTournamentData.leaderboard.Count; i++) {
            if (mpTournamentData.leaderboard[i].user_id == NkSessionMgr.mgr.userId) {
                yourRankText.text = (i+1).ToString ();
                winningPrizeText.text = mpTournamentData.config.winning_amount[i].ToString ();
            }
        }
    }

    public void hideWinPanel () {
        winPanel.SetActive (false);
    }

    /// <summary>
    /// Resolves a sprite from the team_logo of the strategy that getStrategy returns for this user
    /// id.
    /// </summary>
    public Sprite getTeamLogo (string user_id) {
        return LogoUtil.getLogo (mpTournamentData.getStrategy (user_id).team_logo);
    }

    private string getTeamName (string user_id) {
        return mpTournamentData.getStrategy (user_id).team_name;
    }

    /// <summary>
    /// Called from show: when time has run out, the countdown is hidden, and the win panel appears
    /// only if at least one match was played.
    /// </summary>
    private void showTimer () {
        timeLeft = getTimeLeft (mpTournamentData.ends_at, ServerTime.instance.serverTimeEpoc);
        Debug.Log ("timeLeft "+timeLeft);
        if (timeLeft < 0) {
            timerUI.transform.gameObject.SetActive (false);
            if (mpTournamentData.isAnyMatchPlayed ()) {
                showWinPanel ();
            }
        }
        else {
            timerUI.transform.gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Each call takes 1000 ms off timeLeft and converts the remainder to ticks (10,000 per
    /// millisecond) for display. Starting from 10000 ms, ten calls bring it to zero, after which
    /// the countdown is hidden.
    /// </summary>
    public void everyUpdate () {
        if (timeLeft > 0) {
            timeLeft -= 1 * 1000;
            leftTimeSpan = new System.TimeSpan (timeLeft * System.TimeSpan.TicksPerMillisecond);
            timerUI.refreshBreakTimeUI (leftTimeSpan);
        }
        else {
            timerUI.transform.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// ends_at is multiplied by 1000 before the subtraction, so it is in seconds and server_time is
    /// in milliseconds. An ends_at of 1000 with a server time of 990000 gives 10000 ms.
    /// </summary>
    private long getTimeLeft (long ends_at, long server_time) {
        long timeLeft = ends_at * 1000 - server_time;
        return timeLeft;
    }

    void OnApplicationPause (bool isPaused) {
        if (!isPaused) {
            // On resume, timeLeft is recomputed from server time rather than kept from the
            // decrements made by everyUpdate.
            timeLeft = getTimeLeft (mpTournamentData.ends_at, ServerTime.instance.serverTimeEpoc);
        }
    }

    void deregister () {
        ServerTime.instance.deRegisterForUpdate (everyUpdate);
    }

    public void fixInfoBtnOnClick () {
        infoGO.SetActive (true);
    }

    public void hideFixInfo () {
        infoGO.SetActive (false);
    }

    public void leaderInfoBtnClick () {
        leaderboardInfoGO.SetActive (true);
    }

    public void hideLeaderInfo () {
        leaderboardInfoGO.SetActive (false);
    }
}
