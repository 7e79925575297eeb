using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One fixture row of a tournament: the player's team against the other team's strategy played by the AI, with both scores
/// (runs and overs) and the result once the match is played. The player's own unplayed match in a running tournament has a play
/// button that starts it.
/// </summary>
public class MPFixtureItem : MonoBehaviour
{
    public MpMatch matchData;
    public MpTournament tournament;

    [Header("Texts")]
    public Text srNumberText;
    public Text userTeamText;
    public Text aiTeamText;
    public Text userScoreText;
    public Text aiScoreText;
    public Text resultText;

    [Header("Images")]
    public Image userTeamLogo;
    public Image aiTeamLogo;

    [Header("Buttons")]
    public Button playBtn;

    public void setData(int index, MpTournament tournament, MpMatch match, string userTeamName, string aiTeamName, Sprite userLogo, Sprite aiLogo)
    {
        matchData = match;
        this.tournament = tournament;
        srNumberText.text = index.ToString();
        userTeamText.text = userTeamName.ToUpper();
        aiTeamText.text = aiTeamName.ToUpper();
        userTeamLogo.sprite = userLogo;
        aiTeamLogo.sprite = aiLogo;
        if (match.result == "notplayed")
        {
            userScoreText.text = "-";
            aiScoreText.text = "-";
            resultText.text = tournament.HasTournamentFnished() ? "EXPIRED" : "NOT PLAYED";
        }
        else
        {
            userScoreText.text = match.user_runs_scored + " (" + overs(match.user_balls_delivered) + ")";
            aiScoreText.text = match.ai_runs_scored + " (" + overs(match.ai_balls_delivered) + ")";
            resultText.text = match.result == "win" ? userTeamName.ToUpper() + " WON" : match.result == "lose" ? aiTeamName.ToUpper() + " WON" : "TIED";
        }
        playBtn.gameObject.SetActive(match.result == "notplayed" && match.user_id == NkSessionMgr.mgr.userId && !tournament.HasTournamentFnished());
        playBtn.onClick.RemoveAllListeners();
        playBtn.onClick.AddListener(playMatch);
    }

    /// <summary>
    /// The play button: the player's saved team against the opponent's strategy, a full match over the room's overs at its
    /// difficulty. The match marks itself started when it begins, and posts its result when it ends (MatchSummary).
    /// </summary>
    public void playMatch()
    {
        MpMainMenuFTUE.instance.fixturePlayBtnClicked();
        DataStorage.fetchTeamAndStrategy(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, (TeamStrategy saved) =>
        {
            if (saved == null)
            {
                saved = TeamStrategy.getDefaultStrategy();
            }
            StrategyMP user = tournament.getStrategy(matchData.user_id);
            StrategyMP ai = tournament.getStrategy(matchData.ai_id);
            Config config = tournament.config;
            Match m = Match.mmd;
            SaveMode.enterMode(matchData.match_id);
            SaveMode.instance.isUserPlayingSaveMode = false;
            m.yourTeam = team(user, saved.team, saved.bowling_order);
            m.opponentTeam = team(ai, ai.team, ai.bowling_order);
            m.noOfOvers = config.no_of_overs;
            m.difficulty = config.difficulty;
            m.gameMode = GameMode.multiplayer;
            m.gameMode.difficulty = config.difficulty;
            m.gameMode.difficultyD = Difficulty.getDifficulty(config.difficulty, m.gameMode.allowedDifficulties);
            m.gameMode.mode = Mode.FULLGAME;
            m.gameMode.bowlingSequence = m.gameMode.bowlingSequenceArray[Mathf.Max(0, System.Array.IndexOf(m.gameMode.allowedOvers, config.no_of_overs))];
            m.overLimitPerBowler = config.over_limit_per_bowler;
            m.stadiumName = StadiumName.MELBOURNE;
            m.stadiumPitchCondition = PitchType.getPitch(m.gameMode.pitchTypeD);
            m.stadiumMatchCondition = MatchTime.getMatchtime(m.gameMode.matchTimeD);
            m.isNightMode = false;
            m.isMultiplayerMatch = true;
            m.mpMatch = matchData;
            m.mpTournament = tournament;
            m.matchUniqueKey = matchData.match_id;
            m.CommentrySwictchable();
            MyDebug._log("MPFixtureItem: ", m.yourTeam.teamName, " v ", m.opponentTeam.teamName, ", ", m.noOfOvers, " overs");
            ScreenManager.sm.LoadGameScene("GameSceneG");
        }, (error) => MyDebug._logError("MPFixtureItem: team fetch error " + error.Message));
    }

    /// <summary>
    /// A side of the strategy's name and logo, with copies of the XI's players (both sides may field the same ones).
    /// </summary>
    Team team(StrategyMP strategy, List<string> xi, List<string> bowlingOrder)
    {
        PlayerInfo[] players = new PlayerInfo[xi.Count];
        for (int i = 0; i < xi.Count; i++)
        {
            players[i] = AllPlayerData.allPlayerInfos[xi[i]].getCopy();
        }
        Sprite logo = LogoUtil.getLogo(strategy.team_logo);
        return new Team(strategy.team_name, strategy.team_name, players, bowlingOrder.ToArray(), logo, logo, 0, 0, 0, 0, 0);
    }

    /// <summary>
    /// Balls as overs: 14 balls are "2.2".
    /// </summary>
    private string overs(int balls)
    {
        return (balls / 6) + "." + (balls % 6);
    }
}
