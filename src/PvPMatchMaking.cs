using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finds an opponent on the game server for the saved team, then shows the fixture (both players)
/// and sets up the PvP match with both teams.
/// </summary>
public class PvPMatchMaking : MonoBehaviour
{
    public static PvPMatchMaking inst;

    public GameObject pvpMatchFixtureScreen;
    public Text userNameText;
    public Text oppoNameText;
    public Text userStarsText;
    public Text oppoStarsText;
    public Sprite oppoProfileImageFB;

    [System.NonSerialized]
    public MatchMakingInfo matchMakingInfo;
    [System.NonSerialized]
    public Team opponentTeam;

    private void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// The play button; the server refuses when there is no team or energy is short.
    /// </summary>
    public void OnPlayMatchBtn()
    {
        NoInternetHandler.NoInternetHandlerChoice(MatchMakingApiCall, OnPlayMatchBtn, () => { }, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    void MatchMakingApiCall()
    {
        LoadPvPDashBoardScreen.inst.currentScreen = screenName.MATCHMAKING;
        StartCoroutine(PvPApisHandler.instance.sendMatchMakingRequest(PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, info =>
        {
            PvpLoadingScreen.instance.Hide();
            if (info != null)
                OnMatchFound(info);
        }, error =>
        {
            if (error.isError)
            {
                PvpLoadingScreen.instance.Hide();
                LoadPvPDashBoardScreen.inst.currentScreen = screenName.NONE;
                NoInternetHandler.ErrorHandler(() => { }, "", error.errorMsg);
            }
        }));
    }

    void OnMatchFound(MatchMakingInfo info)
    {
        matchMakingInfo = info;
        PvPManager.instance.opponentProfile = info.oppProfile;
        EnergySystemHandler.instance.SetEnergy(info.energySystem);
        PvPManager.instance.gameData.metadata.energySystem = info.energySystem;

        userNameText.text = PvPManager.instance.gameData.userProfile.name;
        oppoNameText.text = info.oppProfile.name;
        if (userStarsText != null)
            userStarsText.text = PvPManager.instance.gameData.userProfile.stars.ToString();
        if (oppoStarsText != null)
            oppoStarsText.text = info.oppProfile.stars.ToString();

        PvPManager.instance.yourTeamCards = PvPManager.instance.getPlayerCardsFromKeynameFromCardCollection(PvPManager.instance.gameData.strategy.team);
        PvPManager.instance.setupYourTeam();
        setupOpponentTeam();
        if (Match.mmd != null)
        {
            Match.mmd.yourTeam = PvPManager.instance.yourTeam;
            Match.mmd.opponentTeam = opponentTeam;
            Match.mmd.isPVPMatch = true;
            setupPvPMatch(info.pvpMatch);
        }
        pvpMatchFixtureScreen.SetActive(true);
        // The fixture leads to the squads, then the stadium, then the match.
        PvpPlayerCustomization.pc.loadGameAction = loadPvPGame;
        PvpPlayerCustomization.pc.pvpshowSquadScreen();
    }

    /// <summary>
    /// The match the server set: its overs, difficulty and wickets in the multiplayer mode, a full
    /// game with one bowler bowling at most the mode's share of the overs.
    /// </summary>
    void setupPvPMatch(PvpMatch pvpMatch)
    {
        SaveMode.instance.isUserPlayingSaveMode = false;
        Match.mmd.noOfOvers = pvpMatch.noOfOvers;
        Match.mmd.difficulty = pvpMatch.difficulty;
        Match.mmd.gameMode = GameMode.multiplayer;
        Match.mmd.gameMode.difficulty = pvpMatch.difficulty;
        Match.mmd.gameMode.difficultyD = Difficulty.getDifficulty(pvpMatch.difficulty, Match.mmd.gameMode.allowedDifficulties);
        Match.mmd.gameMode.mode = Mode.FULLGAME;
        int inx = System.Array.IndexOf(Match.mmd.gameMode.allowedOvers, pvpMatch.noOfOvers);
        if (inx >= 0)
        {
            Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[inx];
            Match.mmd.gameMode.availableWickets[inx] = pvpMatch.noOfWickets;
            Match.mmd.overLimitPerBowler = Match.mmd.gameMode.maxOversPerBowler[inx];
        }
        else
        {
            Match.mmd.overLimitPerBowler = Mathf.Clamp(pvpMatch.noOfOvers / 5, 1, 10);
        }
        Match.mmd.isMultiplayerMatch = false;
        Match.mmd.matchUniqueKey = pvpMatch.matchId;
    }

    /// <summary>
    /// The squad screen's action once the stadium is chosen: the match scene opens.
    /// </summary>
    void loadPvPGame()
    {
        Match.mmd.CommentrySwictchable();
        ScreenManager.sm.LoadGameScene("GameSceneG");
    }

    void setupOpponentTeam()
    {
        string[] team = matchMakingInfo.oppStrategy.team;
        List<PlayerInfo> players = new List<PlayerInfo>();
        int captainIndex = 0;
        for (int i = 0; i < team.Length; i++)
        {
            PlayerInfo info = PvPManager.instance.getPlayerInfoFromKeyName(team[i]);
            if (info == null)
                continue;
            if (team[i] == matchMakingInfo.oppStrategy.captain)
                captainIndex = players.Count;
            players.Add(info.getCopy());
        }
        string name = matchMakingInfo.oppProfile.name;
        opponentTeam = new Team(name, name, players.ToArray(), matchMakingInfo.oppStrategy.bowlingOrder ?? new string[0], null, null, captainIndex, 0, 0, 0, 0);
    }

    /// <summary>
    /// The opponent's card for the keyname, from the cards the matchmaking reply sent.
    /// </summary>
    public Card getPlayerCardFromKeynameFromOppoCardCollection(string keyname)
    {
        for (int i = 0; i < matchMakingInfo.oppTeamCards.Count; i++)
        {
            if (matchMakingInfo.oppTeamCards[i].keyname == keyname)
                return matchMakingInfo.oppTeamCards[i];
        }
        return null;
    }
}
