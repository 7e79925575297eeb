using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The end of a PvP match: posts the result to the server (keeping it as pending when it can't be
/// sent, so the next game-data load sends it), applies the server's answer (coins, stars, league)
/// and shows it.
/// </summary>
public class PvpResultScreen : MonoBehaviour
{
    public static PvpResultScreen instance;

    public GameObject resultScreen;
    public Text resultText;
    public Text coinsText;
    public Text starsText;
    public Text leagueText;

    [System.NonSerialized]
    public MatchResultResponse matchResultResponse;
    public PvPResultStatus resultStatus;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// status is "win", "lost" or "tie"; match_id is the one matchmaking gave.
    /// </summary>
    public void PostMatchResult(MatchResultRequest mrr)
    {
        PvPManager.instance.SetPendingResult(mrr);
        StartCoroutine(PvPApisHandler.instance.updateMatchResult(mrr, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, response =>
        {
            if (response != null)
            {
                PvPManager.instance.ClearPendingResult();
                ShowResult(response);
            }
        }, error =>
        {
            if (error.isError && error.errorCode >= 400 && error.errorCode < 1000)
            {
                // The server refused the result itself, so sending it again would not help.
                PvPManager.instance.ClearPendingResult();
                NoInternetHandler.ErrorHandler(GoToDashboard, "", error.errorMsg);
            }
        }));
    }

    /// <summary>
    /// The finished match's result from the user's side ("WON", "LOST" or "TIE") with the user's
    /// batting, for the match matchmaking gave.
    /// </summary>
    public void PostMatchResult(string result)
    {
        MatchResultRequest mrr = new MatchResultRequest();
        mrr.status = result == "WON" ? "win" : result == "LOST" ? "lost" : "tie";
        mrr.match_id = Match.mmd.matchUniqueKey;
        Innings batting = Match.mmd.yourTeam.battingInnings1;
        if (batting != null)
        {
            mrr.runsScored = batting.overManager.totalRuns;
            mrr.ballsFaced = batting.overManager.TotalBallsBowled;
            mrr.noOf4s = batting.overManager.getAllFours();
            mrr.noOf6s = batting.overManager.getAllSixes();
        }
        foreach (Player p in Match.mmd.yourTeam.rosterPlayers)
        {
            if (p.runsScored >= 100) mrr.noOf100s++;
            else if (p.runsScored >= 50) mrr.noOf50s++;
        }
        PostMatchResult(mrr);
    }

    void ShowResult(MatchResultResponse response)
    {
        matchResultResponse = response;
        GameData gameData = PvPManager.instance.gameData;
        gameData.metadata.wallet.coins = response.wallet.coin;
        gameData.userProfile.stars = response.stars;
        gameData.metadata.stars = response.stars;
        bool leagueChanged = response.leagueReward != null && response.leagueReward.isAvailable;
        int oldIndex = PvPManager.instance.ls.GetLeagueIndex(gameData.metadata.currentLeagueName);
        if (leagueChanged)
        {
            gameData.metadata.currentLeagueName = response.leagueReward.leagueName;
            PvPManager.instance.ls.currentLeague = PvPManager.instance.ls.getLeague(response.leagueReward.leagueName);
        }
        int newIndex = PvPManager.instance.ls.GetLeagueIndex(gameData.metadata.currentLeagueName);

        if (response.matchResult == "win")
            resultStatus = leagueChanged && newIndex > oldIndex ? PvPResultStatus.WIN_PROMOTED : PvPResultStatus.WIN;
        else if (response.matchResult == "lost")
            resultStatus = leagueChanged && newIndex < oldIndex ? PvPResultStatus.LOSE_DEMOTED : PvPResultStatus.LOSE;
        else if (response.matchResult == "tie")
            resultStatus = PvPResultStatus.TIE;
        else
            resultStatus = PvPResultStatus.NA;

        resultScreen.SetActive(true);
        resultText.text = resultStatus.ToString().Replace("_", " ");
        coinsText.text = "+" + response.matchReward.coin;
        starsText.text = (response.matchReward.stars >= 0 ? "+" : "") + response.matchReward.stars;
        leagueText.text = gameData.metadata.currentLeagueName;
    }

    /// <summary>
    /// Back to the PvP dashboard: from the match scene through the main menu, which opens it while
    /// the player is in PvP mode.
    /// </summary>
    public void GoToDashboard()
    {
        resultScreen.SetActive(false);
        if (SceneManager.GetActiveScene().name.Equals("GameSceneG"))
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (LoadPvPDashBoardScreen.inst != null)
        {
            LoadPvPDashBoardScreen.inst.pvpDashboardScreen.SetActive(true);
            LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
            LoadPvPDashBoardScreen.inst.RefreshDashboard();
        }
    }
}
